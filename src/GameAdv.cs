using UnityEngine;

/// <summary>
/// The game's Heyzap ads: the interstitial after a game, under postGameTag, and the rewarded video
/// that ends slot cooldowns, shown through heyZap with its "default" tag.
/// </summary>
public class GameAdv : MonoBehaviour
{
    public const string postGameTag = "postGame";

    public PrivevioHeyZap heyZap;
    public bool removeAdsBought;

    /// <summary>
    /// GamePayment must be initialised first, as it tells whether ads were removed.
    /// </summary>
    public void Init()
    {
        removeAdsBought = StaticVariables.instance.gamePayment.IsProductPurchased("pmt_remove_ads");
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        heyZap.fetchRewardedVideo();
    }

    public void fetchInterstitialAd(string tag)
    {
        HZInterstitialAd.fetch(tag);
    }

    /// <summary>
    /// Shown even when none is fetched: the display listener then hears of the failure.
    /// </summary>
    public void showIntestitialHeyZap(string tag)
    {
        HZInterstitialAd.show(tag);
    }

    public void showRewardedVideoHeyZap()
    {
        heyZap.showRewardedVideo();
        heyZap.fetchRewardedVideo();
    }
}

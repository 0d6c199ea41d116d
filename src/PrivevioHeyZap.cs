/*
 * Exposes Heyzap ad actions as public methods for other Unity code or UI to call, and starts the
 * SDK once in Start. Video and rewarded-video ads use the "default" tag and need a fetch before
 * they can be shown. fetchVideoAds fetches both kinds in one call.
 */
using UnityEngine;

public class PrivevioHeyZap : MonoBehaviour
{       
    // Use this for initialization
    void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showMediationSuite()
    {
        HeyzapAds.showMediationTestSuite();
    }

    public void showIntestitialAd()
    {
        HZInterstitialAd.show("default");
    }

    public void fetchVideo()
    {        
        HZVideoAd.fetch("default");
    }

    public void showVideo()
    {
        // Nothing is shown unless an earlier fetch has made a video ready, so a call right after
        // start does nothing.
        if (HZVideoAd.isAvailable("default"))
        {
            HZVideoAd.show("default");
        }
    }

    public void fetchRewardedVideo()
    {
        HZIncentivizedAd.fetch("default");
    }

    public void showRewardedVideo()
    {
        if (HZIncentivizedAd.isAvailable("default"))
        {
            HZIncentivizedAd.show("default");
        }
    }

    public void showBanner()
    {
        HZBannerAd.show(HZBannerAd.POSITION_BOTTOM);
    }

    public void hideBanner()
    {
        HZBannerAd.hide();
    }

    public void fetchVideoAds()
    {        
        fetchRewardedVideo();
        fetchVideo();
    }

    public bool ifAdQuit()
    {
        return HeyzapAds.onBackPressed();
    }
}

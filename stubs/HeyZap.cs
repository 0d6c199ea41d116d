// Stand-in for the HeyZap ads SDK: no ad network here; fetch makes a tag's ad available and show plays it through at once.
// Once started, the SDK fetches interstitials by itself: one is ready for any tag, and again after each one shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int flags)
    {
        Debug.Log("HeyZap started");
        HZInterstitialAd.fetch(HZAds.AnyTag);
    }

    public static void showMediationTestSuite()
    {
        Debug.Log("HeyZap mediation test suite");
    }

    /// <summary>
    /// No ad stays open here, so none takes the back press.
    /// </summary>
    public static bool onBackPressed()
    {
        return false;
    }
}

/// <summary>
/// The fetched ads and the listener of one kind of full-screen ad.
/// </summary>
class HZAds
{
    // Static, as the SDK's state lives as long as the process: kind + "/" + tag of each fetched ad; the listener per kind.
    static HashSet<string> available = new HashSet<string>();
    static Dictionary<string, Action<string, string>> listeners = new Dictionary<string, Action<string, string>>();
    readonly string kind;

    // The tag of an ad that the SDK fetched by itself, which serves any tag.
    public const string AnyTag = "*";

    public Action<string, string> listener
    {
        set { listeners[kind] = value; }
    }

    public HZAds(string kind)
    {
        this.kind = kind;
    }

    public void Fetch(string tag)
    {
        available.Add(kind + "/" + tag);
    }

    public bool IsAvailable(string tag)
    {
        return available.Contains(kind + "/" + tag) || available.Contains(kind + "/" + AnyTag);
    }

    /// <summary>
    /// An available ad tells "show", then (rewarded) "incentivized_result_complete", then "hide", and is
    /// used up; else the listener hears "failed". Returns whether it was shown.
    /// </summary>
    public bool Show(string tag, bool incentivized)
    {
        if (!available.Remove(kind + "/" + tag) && !available.Remove(kind + "/" + AnyTag))
        {
            Tell("failed", tag);
            return false;
        }
        Debug.Log("HeyZap " + kind + " ad shown: " + tag);
        Tell("show", tag);
        if (incentivized)
        {
            Tell("incentivized_result_complete", tag);
        }
        Tell("hide", tag);
        return true;
    }

    void Tell(string adState, string tag)
    {
        Action<string, string> listener;
        if (listeners.TryGetValue(kind, out listener) && listener != null)
        {
            listener(adState, tag);
        }
    }
}

public static class HZInterstitialAd
{
    public delegate void AdDisplayListener(string adState, string adTag);

    static readonly HZAds ads = new HZAds("interstitial");

    public static void fetch(string tag) { ads.Fetch(tag); }
    public static bool isAvailable(string tag) { return ads.IsAvailable(tag); }
    public static void show(string tag)
    {
        if (ads.Show(tag, false))
        {
            ads.Fetch(HZAds.AnyTag);
        }
    }

    public static void setDisplayListener(AdDisplayListener listener)
    {
        ads.listener = listener == null ? null : new Action<string, string>(listener);
    }
}

public static class HZVideoAd
{
    static readonly HZAds ads = new HZAds("video");

    public static void fetch(string tag) { ads.Fetch(tag); }
    public static bool isAvailable(string tag) { return ads.IsAvailable(tag); }
    public static void show(string tag) { ads.Show(tag, false); }
}

public static class HZIncentivizedAd
{
    public delegate void AdDisplayListener(string adState, string adTag);

    static readonly HZAds ads = new HZAds("rewarded video");

    public static void fetch(string tag) { ads.Fetch(tag); }
    public static bool isAvailable(string tag) { return ads.IsAvailable(tag); }
    public static void show(string tag) { ads.Show(tag, true); }

    public static void setDisplayListener(AdDisplayListener listener)
    {
        ads.listener = listener == null ? null : new Action<string, string>(listener);
    }
}

public static class HZBannerAd
{
    public const string POSITION_BOTTOM = "bottom";

    public static void show(string position)
    {
        Debug.Log("HeyZap banner shown at the " + position);
    }

    public static void hide()
    {
        Debug.Log("HeyZap banner hidden");
    }
}

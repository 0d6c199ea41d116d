/*
 * Checks ad behaviour: the test ad shown at start with the next one cached, the cap on ads in a
 * session, and that each HeyZap button logs its ad in order, with fetched video and rewarded ads
 * used up by showing them.
 */
using System;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void StartShowsTheTestAdAndCachesTheNext()
    {
        Assert.Equal(1, AdController.AdsShownThisSession);
        Assert.False(AdController.IsAdShowing);
        Assert.True(Find<TestNetwork>().AdIsReady);
    }

    [Fact]
    public void AdsStopAtTheSessionMaximum()
    {
        AdController ads = Find<AdController>();
        // Three more requests on top of the one shown at start leave the count at 3, so it stops
        // there.
        for (int i = 0; i < 3; i++)
        {
            ads.StartCoroutine(AdController.ShowAd());
            Host.Frame();
        }
        Assert.Equal(3, AdController.AdsShownThisSession);
        Assert.True(Find<TestNetwork>().AdIsReady);
    }

    [Fact]
    public void HeyZapButtonsFetchAndShowTheirAds()
    {
        string shown = Rounds.Logged(delegate
        {
            Press("AdRewarded");
            // Before AdFetchAll the rewarded ad is not available, yet the press above still logs a
            // shown line, the first one expected below.
            Assert.False(HZIncentivizedAd.isAvailable("default"));
            Press("AdFetchAll");
            Assert.True(HZVideoAd.isAvailable("default"));
            Assert.True(HZIncentivizedAd.isAvailable("default"));
            Press("AdVideo");
            Press("AdRewarded");
            Assert.False(HZVideoAd.isAvailable("default"));
            Assert.False(HZIncentivizedAd.isAvailable("default"));
            Press("AdInterstitial");
            Press("AdInterstitial");
            Press("AdBanner");
            Press("AdHideBanner");
            Press("AdTestSuite");
        });
        Assert.Equal(new[] { "HeyZap rewarded video ad shown: default", "HeyZap video ad shown: default", "HeyZap rewarded video ad shown: default",
            "HeyZap interstitial ad shown: default", "HeyZap interstitial ad shown: default",
            "HeyZap banner shown at the bottom", "HeyZap banner hidden", "HeyZap mediation test suite" },
            shown.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
    }
}

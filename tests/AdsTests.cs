using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Player;

public class AdsTests
{
    [Fact]
    public void RewardedVideoGivesFreeShinyThingsEachTime()
    {
        FirstLaunch();
        Tap("ShopButton");
        Assert.Contains("rewarded video shown", Log(() => Tap("FreeShinyButton")));
        Tap("FreeShinyButton");
        // The total is checked only after the second tap, so a reward given on the first tap alone
        // would fail this assertion.
        Assert.Equal(35, Shiny);
    }

    [Fact]
    public void BannerFollowsCanShowAds()
    {
        Assert.DoesNotContain("banner shown", Log(() => FirstLaunch()));
        Assert.Contains("banner shown", Log(() => FirstLaunch(("ad_event_count", 3))));
        Tap("SettingsButton");
        UnityPurchasing.PayNextPurchase();
        Assert.Contains("banner hidden", Log(() => Tap("RemoveAdsButton")));
    }

    [Fact]
    public void LevelEndsShowTheAdsDialogFirstThenAnInterstitialEveryOther()
    {
        FirstLaunch(("ad_event_count", 1));
        PlayLevel(1, 1);
        EndLevel(5, 5, 900);
        Assert.False(Shown("ShowAdsDialogPreFab(Clone)"));
        Tap("ReplayButton");
        EndLevel(5, 5, 900);
        Assert.True(Shown("ShowAdsDialogPreFab(Clone)"));
        Assert.Contains("interstitial shown", Log(() => Tap("ShowAdsButton")));
        Assert.False(Shown("ShowAdsDialogPreFab(Clone)"));
        // Once the dialog has been answered, each later end is logged separately, so the
        // assertions below can check that an interstitial comes on every other end.
        string[] ends = new string[3];
        for (int i = 0; i < 3; i++)
        {
            Tap("ReplayButton");
            ends[i] = Log(() => EndLevel(5, 5, 900));
        }
        Assert.Contains("interstitial shown", ends[0]);
        Assert.DoesNotContain("interstitial shown", ends[1]);
        Assert.Contains("interstitial shown", ends[2]);
    }

    [Fact]
    public void AdsDialogsRemoveAdsButtonOffersThePurchase()
    {
        FirstLaunch(("ad_event_count", 2));
        PlayLevel(1, 1);
        EndLevel(5, 5, 900);
        Assert.Contains("OnPurchaseFailed", Log(() => Tap("NoAdsButton")));
        Assert.False(Shown("ShowAdsDialogPreFab(Clone)"));
    }

    [Fact]
    public void RateDialogComesEveryEleventhEndUntilNever()
    {
        FirstLaunch(("rating_event_count", 9));
        PlayLevel(1, 1);
        EndLevel(5, 5, 900);
        Assert.False(Shown("RateThisAppDialogPreFab(Clone)"));
        Tap("ReplayButton");
        EndLevel(5, 5, 900);
        Tap("AskLaterButton");
        Assert.False(Shown("RateThisAppDialogPreFab(Clone)"));
        // The saved counter is set directly between ends, so the next end falls where the dialog
        // is due again without replaying many levels.
        PlayerPrefs.SetInt("rating_event_count", 21);
        Tap("ReplayButton");
        EndLevel(5, 5, 900);
        Tap("NeverRateButton");
        PlayerPrefs.SetInt("rating_event_count", 32);
        Tap("ReplayButton");
        EndLevel(5, 5, 900);
        // After NeverRateButton, the dialog stays away even at a count that would otherwise bring
        // it back.
        Assert.False(Shown("RateThisAppDialogPreFab(Clone)"));
    }
}

// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), the ad service: ads load at once,
// showing one logs it, and a rewarded video reports its reward when shown. AdPosition and the other
// types that src/ holds are not declared again; BannerView takes the position as an Enum for that.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("Ads: initialized " + appId); }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, Enum position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { }
        public void Show() { Debug.Log("Ads: banner shown " + adUnitId); }
        public void Hide() { Debug.Log("Ads: banner hidden " + adUnitId); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            loaded = false;
            Debug.Log("Ads: interstitial shown " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId) { this.adUnitId = adUnitId; }
        public bool IsLoaded() { return adUnitId != null; }

        public void Show()
        {
            Debug.Log("Ads: rewarded video shown " + adUnitId);
            adUnitId = null;
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}

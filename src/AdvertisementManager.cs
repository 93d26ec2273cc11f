using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the AdMob banner, interstitials and rewarded videos with the ids in AppSettings.
/// </summary>
public class AdvertisementManager : MonoBehaviour
{
    private static AdvertisementManager _instance;
    // Null while there is no AdvertisementManager.
    public static AdvertisementManager instance {
        get {
            return _instance;
        }
    }

    bool isInitialized = false;
    bool isBannerShown = false;
    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;
    Action onRewarded;

    void Awake() {
        if (_instance == null) {
            //If I am the first instance, make me the Singleton
            _instance = this;
            //Tell unity not to destroy this object when loading a new scene!
            DontDestroyOnLoad(this);
        } else if (this != _instance) {
            //Destroy if we are not the Singleton
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Starts the Mobile Ads SDK on the first call and loads an interstitial and a rewarded video.
    /// </summary>
    public void reportAppOpen() {
        if (isInitialized) { return; }
        isInitialized = true;
        MobileAds.Initialize(AppSettings.kAdmobAppId);
        requestInterstitial();
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), AppSettings.kAdmobRewardedVideo);
    }

    public void createBanner() {
        if (bannerView != null) { return; }
        bannerView = new BannerView(AppSettings.kAdmobBanner, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows or hides the banner; called every frame, it acts only when the state changes.
    /// </summary>
    public void showBanner(bool show) {
        if (bannerView == null || show == isBannerShown) { return; }
        isBannerShown = show;
        if (show) {
            bannerView.Show();
        } else {
            bannerView.Hide();
        }
    }

    public void showInterstitial() {
        if (interstitial != null && interstitial.IsLoaded()) {
            interstitial.Show();
            requestInterstitial();
        }
    }

    /// <summary>
    /// Shows a loaded rewarded video; onRewarded is called when the ad reports its reward.
    /// </summary>
    public void showRewardedInterstitial(Action onRewarded) {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded()) {
            this.onRewarded = onRewarded;
            rewardBasedVideo.Show();
        }
    }

    void requestInterstitial() {
        interstitial = new InterstitialAd(AppSettings.kAdmobInterstatial);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        Action rewarded = onRewarded;
        onRewarded = null;
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), AppSettings.kAdmobRewardedVideo);
        if (rewarded != null) {
            rewarded();
        }
    }
}

/*
 * Defines an ad loader: LoadAd starts a request, and its outcome arrives through the failure or
 * custom-template-loaded events.
 */
namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}

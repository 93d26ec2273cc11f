namespace GoogleMobileAds.Common
{
    /// <summary>
    /// These are app-wide ad settings. Initialize takes the app ID string, and muting is set apart
    /// from volume.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the Google mobile ad.
        void Initialize(string appId);

        // Sets the volume for applications.
        void SetApplicationVolume(float volume);

        // Sets the Mute state for applications.
        void SetApplicationMuted(bool muted);

        // Pauses iOS sound on background when an ad is displayed.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}

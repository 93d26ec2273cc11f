namespace GoogleMobileAds.Api
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    /// <summary>
    /// Native ad formats.
    /// </summary>
    public enum NativeAdType
    {
        /// Custom Native Templates. These ads use assets defined by the developer
        /// in the AdMob Web UI.
        CustomTemplate,
    }
}

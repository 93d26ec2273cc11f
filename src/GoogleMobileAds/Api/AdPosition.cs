namespace GoogleMobileAds.Api
{
    using System.Security.Cryptography;
    using GoogleMobileAds.Common;
    using UnityEngine;

    /// <summary>
    /// Ad positions for banner ads.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Ad position top.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Ad position bottom.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Ad position top left.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Ad position top right.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Ad position bottom left.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Ad position bottom right.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// The center.
        /// </summary>
        Center = 6
    }
}

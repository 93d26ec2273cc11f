/*
 * Lists target platforms, with None as the default zero value.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None,
        iOS,
        Android
    }
}

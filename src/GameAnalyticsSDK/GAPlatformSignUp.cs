/*
 * Lists iOS and Android; unlike GAPlatform, it has no None value.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatformSignUp
    {
        iOS,
        Android

    }
}

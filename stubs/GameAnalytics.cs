// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): each event is logged, nothing is sent.
namespace GameAnalyticsSDK
{
    using UnityEngine;

    public class GA_Progression
    {
        public enum GAProgressionStatus { GAProgressionStatusStart, GAProgressionStatusComplete, GAProgressionStatusFail }
    }

    public class GA_Resource
    {
        public enum GAResourceFlowType { GAResourceFlowTypeSource, GAResourceFlowTypeSink }
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            // Debug.Log in these stubs writes to standard output, so each event line appears among
            // the host's printed screens.
            Debug.Log("Analytics: progression " + progressionStatus + " " + progression01 + " " + progression02 + " " + score);
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("Analytics: design " + eventName);
        }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("Analytics: resource " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }
    }
}

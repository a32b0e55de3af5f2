// Stand-in for the GameAnalytics SDK (outside code): each event is written to the log as one line.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source, Sink }

    public enum GAProgressionStatus { Complete }

    public static class GameAnalytics
    {
        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GameAnalytics: resource " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Debug.Log("GameAnalytics: progression " + progressionStatus + " " + progression01 + " " + progression02 + " score " + score);
        }
    }
}

// Stand-in for the analytics SDK: a plain stand-in that logs each design event.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics: " + eventName);
        }
    }
}

// Stand-in for the GameAnalytics SDK: each call prints one line with its event and values.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Debug.Log("GameAnalytics: " + eventName);
        public static void NewDesignEvent(string eventName, float eventValue) => Debug.Log("GameAnalytics: " + eventName + " = " + eventValue);
        public static void SetCustomDimension01(string dimension) => Debug.Log("GameAnalytics: dimension01 = " + dimension);
        public static void SetCustomDimension02(string dimension) => Debug.Log("GameAnalytics: dimension02 = " + dimension);
        public static void SetCustomDimension03(string dimension) => Debug.Log("GameAnalytics: dimension03 = " + dimension);
    }
}

// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): the two components the game adds and the
// Initialize call, which is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics : MonoBehaviour
    {
        public static void Initialize() => Debug.Log("[gameanalytics] initialize");
    }
}

namespace GameAnalyticsSDK.Events
{
    public class GA_SpecialEvents : MonoBehaviour { }
}

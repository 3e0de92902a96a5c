// Stand-in for UnityEngine.Analytics (Unity Analytics): custom events are printed with their parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var list = eventData == null ? "" : string.Join(", ", eventData.Select(p => $"{p.Key}={p.Value}"));
            Debug.Log($"[unity-analytics] event {customEventName} {{{list}}}");
            return AnalyticsResult.Ok;
        }
    }
}

// Stand-in for Unity's analytics service: prints each event it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics event \"" + customEventName + "\": " + string.Join(", ", eventData.Select(d => d.Key + " = " + d.Value)));
        }
    }
}

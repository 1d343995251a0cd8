// Stand-in for the legacy Unity Analytics (UnityEngine.Analytics): an event is printed with its data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value));
            Console.WriteLine("Analytics.CustomEvent: " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}

// Stand-in for Unity Analytics (UnityEngine.Analytics): events are recorded in a list, nothing is sent. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Sent = new List<KeyValuePair<string, IDictionary<string, object>>>();
        static Analytics() => UnityHost.OnReset += Sent.Clear;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Sent.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }
    }
}

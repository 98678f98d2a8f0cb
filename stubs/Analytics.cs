// Stand-in for Unity Analytics (UnityEngine.Analytics): records each custom event and prints it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
    public static class Analytics {
        internal static readonly List<string> events = new List<string>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
            string e = customEventName + " " + string.Join(", ", eventData.Select(d => d.Key + "=" + d.Value));
            events.Add(e);
            Debug.Log("Analytics: " + e);
        }
    }
}

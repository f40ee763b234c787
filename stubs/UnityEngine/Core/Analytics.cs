// Stands in for Unity Analytics: the events the game sends are printed, nothing leaves the machine.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parts = new List<string>();
            if (eventData != null)
                foreach (var kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
            Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", parts));
        }
    }
}

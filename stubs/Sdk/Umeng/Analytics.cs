// Stand-in for the Umeng analytics SDK: records each event in a list and logs it.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng {
    public record AnalyticsEvent(string name, string label, Dictionary<string, string> attributes, int value);

    public static class Analytics {
        public static bool started;
        public static readonly List<AnalyticsEvent> events = new List<AnalyticsEvent>();

        public static void Start() {
            started = true;
            Debug.Log("Umeng.Analytics.Start");
        }

        public static void Event(string name) { Add(name, null, null, 0); }

        public static void Event(string name, string label) { Add(name, label, null, 0); }

        public static void Event(string name, Dictionary<string, string> attributes) { Add(name, null, attributes, 0); }

        public static void Event(string name, Dictionary<string, string> attributes, int value) { Add(name, null, attributes, value); }

        static void Add(string name, string label, Dictionary<string, string> attributes, int value) {
            // The attributes are copied, since callers may reuse their dictionary.
            var e = new AnalyticsEvent(name, label, attributes == null ? null : new Dictionary<string, string>(attributes), value);
            events.Add(e);
            Debug.Log("Umeng event " + name + " label=" + label + " value=" + value
                + (attributes == null ? "" : " {" + string.Join(", ", attributes) + "}"));
        }
    }
}

// Stand-in for the Unity engine's analytics service (UnityEngine.Analytics.Analytics): records custom events in Events, sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public class RecordedEvent
		{
			public string name;
			public Dictionary<string, object> data;
		}

		public static readonly List<RecordedEvent> Events = new List<RecordedEvent>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add(new RecordedEvent { name = customEventName, data = new Dictionary<string, object>(eventData ?? new Dictionary<string, object>()) });
			return AnalyticsResult.Ok;
		}
	}
}

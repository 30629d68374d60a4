// Stand-in for UnityEngine.Analytics' Analytics and AnalyticsResult (Unity's API, plain .NET implementation: events are recorded and logged, nothing is sent).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok = 0,
		NotInitialized = 1,
		AnalyticsDisabled = 2,
		TooManyItems = 3,
		SizeLimitReached = 4,
		TooManyRequests = 5,
		InvalidData = 6,
		UnsupportedPlatform = 7
	}

	/// <summary>One recorded custom event (host-facing, not Unity API).</summary>
	public sealed class RecordedAnalyticsEvent
	{
		public string name;
		public Dictionary<string, object> data;
	}

	public static class Analytics
	{
		/// <summary>Host-facing (not Unity API): every custom event sent, oldest first, with a copy of its data taken when sent.</summary>
		public static readonly List<RecordedAnalyticsEvent> RecordedEvents = new List<RecordedAnalyticsEvent>();

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, null);
		}

		/// <summary>Records the event with a copy of its data and logs it.</summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			if (string.IsNullOrEmpty(customEventName))
				return AnalyticsResult.InvalidData;
			Dictionary<string, object> copy = new Dictionary<string, object>();
			StringBuilder line = new StringBuilder("[Analytics] CustomEvent " + customEventName);
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> pair in eventData)
				{
					copy[pair.Key] = pair.Value;
					line.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
				}
			}
			RecordedAnalyticsEvent recorded = new RecordedAnalyticsEvent();
			recorded.name = customEventName;
			recorded.data = copy;
			RecordedEvents.Add(recorded);
			Debug.Log(line.ToString());
			return AnalyticsResult.Ok;
		}
	}

	public static class AnalyticsSessionInfo
	{
		static string anonymousUserId;

		/// <summary>An anonymous random id (32 hex digits), made once per run of the player.</summary>
		public static string userId
		{
			get
			{
				if (anonymousUserId == null)
					anonymousUserId = System.Guid.NewGuid().ToString("N");
				return anonymousUserId;
			}
		}
	}
}

/*
 * Holds one Facebook event: its name, an optional value to sum and optional parameters. Both
 * optional values default to null, and the parameterless constructor leaves every property null.
 */
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class FacebookEvent : ITrackingEvent
	{
		public string EventName { get; protected set; }
		public float? ValueToSum { get; protected set; }
		public Dictionary<string, object> Parameters { get; protected set; }

		public FacebookEvent ()
		{
		}
		
		public FacebookEvent(string eventName, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			EventName = eventName;
			ValueToSum = valueToSum;
			Parameters = parameters;
		}
	}
}

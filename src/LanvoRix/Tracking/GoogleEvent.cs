/*
 * Holds the category, action, label and value that GoogleTracker logs. Trackers pass an empty
 * instance to Convert only to name the service they want.
 */
namespace LanvoRix.Tracking
{
	public class GoogleEvent : ITrackingEvent
	{
		public string Category { get; protected set; }
		public string Action { get; protected set; }
		public string Label { get; protected set; }
		public long Value { get; protected set; }

		public GoogleEvent ()
		{
		}

		public GoogleEvent (string category, string action, string label, long value)
		{
			Category = category;
			Action = action;
			Label = label;
			Value = value;
		}
	}
}

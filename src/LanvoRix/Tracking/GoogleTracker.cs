/*
 * Sends game events to Google Analytics. Track passes an empty GoogleEvent so each game event can
 * pick its Google form, then logs the single result and every listed one, skipping nulls.
 */
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class GoogleTracker : Singleton<GoogleTracker>, ITracker
	{
		public GoogleTracker ()
		{
		}

		public void Track (IGameEvent gameEvent)
		{
			ITrackingEvent trackingEvent = gameEvent.Convert(new GoogleEvent());
			if (trackingEvent != null)
				SendEvent((GoogleEvent) trackingEvent);

			List<ITrackingEvent> events = gameEvent.ConvertToMany(new GoogleEvent());
			if (events != null) {
				foreach (var e in events) {
					SendEvent((GoogleEvent) e);
				}
			}
		}

		private void SendEvent(GoogleEvent e)
		{
			GoogleAnalytics.LogEvent(e.Category, e.Action, e.Label, e.Value);
		}
	}
}

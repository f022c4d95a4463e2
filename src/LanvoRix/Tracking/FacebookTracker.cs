/*
 * Sends game events to Facebook as app events. Track asks the event for one Facebook event and for
 * a list of them, and logs each result that is not null.
 */
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class FacebookTracker : Singleton<FacebookTracker>, ITracker
	{
		public FacebookTracker ()
		{
		}

		public void Track (IGameEvent gameEvent)
		{
			ITrackingEvent trackingEvent = gameEvent.Convert(new FacebookEvent());
			if (trackingEvent != null)
				SendEvent((FacebookEvent) trackingEvent);

			List<ITrackingEvent> events = gameEvent.ConvertToMany(new FacebookEvent());
			if (events != null) {
				foreach (var e in events) {
					SendEvent((FacebookEvent) e);
				}
			}
		}

		private void SendEvent(FacebookEvent e)
		{
			FB.LogAppEvent(e.EventName, e.ValueToSum, e.Parameters);
		}
	}
}

/*
 * Reports game events to Tapjoy as completed actions. Track hands Convert and ConvertToMany an
 * empty TapjoyEvent, then marks the action id of each non-null result complete.
 */
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class TapjoyTracker : Singleton<TapjoyTracker>, ITracker
	{
		public TapjoyTracker ()
		{
		}

		public void Track (IGameEvent gameEvent)
		{
			ITrackingEvent trackingEvent = gameEvent.Convert(new TapjoyEvent());
			if (trackingEvent != null)
				SendEvent((TapjoyEvent) trackingEvent);

			List<ITrackingEvent> events = gameEvent.ConvertToMany(new TapjoyEvent());
			if (events != null) {
				foreach (var e in events) {
					SendEvent((TapjoyEvent) e);
				}
			}
		}

		private void SendEvent(TapjoyEvent e)
		{
			Tapjoy.ActionComplete(e.ActionId);
		}
	}
}

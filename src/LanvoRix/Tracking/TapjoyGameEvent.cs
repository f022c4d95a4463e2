/*
 * A game event that carries a Tapjoy action id. The Google and Facebook trackers get null from
 * both of its conversions, so they send nothing for it.
 */
using System;
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class TapjoyGameEvent : IGameEvent
	{
		public string ActionId { get; protected set; }

		public TapjoyGameEvent (string actionId)
		{
			ActionId = actionId;
		}

		public ITrackingEvent Convert (ITrackingEvent type)
		{
			// Maps only to Tapjoy, as a completed action.
			if (type is TapjoyEvent)
				return new TapjoyEvent(ActionId);

			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

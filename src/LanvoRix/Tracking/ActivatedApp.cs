/*
 * Answers a FacebookEvent probe with the event "fb_mobile_activate_app" and every other probe with
 * null; ConvertToMany returns null.
 */
using System;
using System.Collections.Generic;
using LanvoRix.Tracking;

namespace LanvoRix.Tracking
{
	public class ActivatedApp : IGameEvent
	{
		public ActivatedApp ()
		{

		}
		
		public ITrackingEvent Convert(ITrackingEvent type)
		{
			if (type is FacebookEvent)
				return new FacebookEvent("fb_mobile_activate_app");
			
			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

/*
 * Maps to no tracking event: both conversions return null for every probe.
 */
using System;
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class FirstRun : IGameEvent
	{
		public FirstRun ()
		{
		}

		public ITrackingEvent Convert (ITrackingEvent type)
		{
			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

using System;
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class ScreenView : IGameEvent
	{
		public string Screen { get; protected set; }

		public ScreenView (string screen)
		{
			Screen = screen;
		}

		public ITrackingEvent Convert (ITrackingEvent type)
		{
			// Sent to Google only, under the category "Screen" with the screen's name as the action.
			if(type is GoogleEvent)
				return new GoogleEvent("Screen", Screen, string.Empty, 0);

			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

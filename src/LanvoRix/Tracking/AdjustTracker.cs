/*
 * Sends game events to Adjust. Each event is asked through Convert and ConvertToMany, each call
 * given a fresh AdjustEvent as a probe, and every non-null result is sent.
 */
using System;
using System.Collections.Generic;
using LanvoRix.Tracking;

namespace LanvoRix.Tracking
{

public class AdjustTracker : Singleton<AdjustTracker>, ITracker {

	public AdjustTracker ()
	{
	}

	public void Track (IGameEvent gameEvent)
	{
		if (gameEvent.Convert(new AdjustEvent()) != null)
			SendEvent((AdjustEvent) gameEvent.Convert(new AdjustEvent()));
		
		if (gameEvent.ConvertToMany(new AdjustEvent()) != null) {
			List<ITrackingEvent> events = gameEvent.ConvertToMany(new AdjustEvent());
		
			foreach (var trackingEvent in events) {
				SendEvent((AdjustEvent) trackingEvent);
			}
		}
	}

		private void SendEvent(AdjustEvent e)
		{			
			if(e.Price < 0) {
				Adjust.trackEvent(e.EventKey, e.Parameters);
				
			} else {
				// Revenue is the price times 100 times 0.7, so a price of 0.99 sends 69.3.
				double price = Convert.ToDouble(e.Price*100*0.7M);
				Adjust.trackRevenue(price);
			} 
		}
	}
}

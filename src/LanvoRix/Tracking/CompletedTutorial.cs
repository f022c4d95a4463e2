/*
 * Facebook probes get a completion event with fb_success "0" when Quit is set and "1" otherwise.
 * Tapjoy probes get the action id from TapjoySettings only when Quit is false, and other probes
 * get null.
 */
using System;
using System.Collections.Generic;
using LanvoRix.Ads;
using LanvoRix.Tracking;

namespace LanvoRix.Tracking
{
	public class CompletedTutorial : IGameEvent
	{
		public bool Quit { get; protected set; }
		
		public CompletedTutorial (bool quit)
		{
			Quit = quit;
		}
		
		public ITrackingEvent Convert(ITrackingEvent type)
		{
			if (type is FacebookEvent)
				return new FacebookEvent("fb_mobile_tutorial_completion", null, new Dictionary<string, object>{{"fb_success", Quit ? "0" : "1"}});
			
			if (type is TapjoyEvent && !Quit)
				return new TapjoyEvent(TapjoySettings.Instance.TapjoyTutorialCompletedActionID);
			
			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

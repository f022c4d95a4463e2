using System;
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class UnlockedAchievement : IGameEvent
	{
		public string Name { get; protected set; }

		public UnlockedAchievement (string name)
		{
			Name = name;
		}

		public ITrackingEvent Convert (ITrackingEvent type)
		{
			// Maps only to a Facebook event, with the achievement's name as its description.
			if (type is FacebookEvent)
				return new FacebookEvent("fb_mobile_achievement_unlocked", null, new Dictionary<string, object>{{"fb_description", Name}});

			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

/*
 * Wraps one tracking event fixed at construction and returns it for a matching probe. That event
 * is either an AdjustEvent carrying userId and userKey parameters or a GoogleConversion built from
 * the two given ids.
 */
using System;
using System.Collections.Generic;
using IXBERO.Core.Utilities;

namespace LanvoRix.Tracking
{
	public class EdwinServerEvent : IGameEvent
	{
		protected ITrackingEvent _event;
				
		public EdwinServerEvent(long userId, string userKey, string eventToken)
		{
			Dictionary<string, string> UrlParameters = new Dictionary<string, string>();
						
			// A user id of 42 gives "id:42".
			UrlParameters["userId"] = String.Format("id:{0}", userId);
			UrlParameters["userKey"] = userKey;

			_event = new AdjustEvent(eventToken, UrlParameters);
		}
		
		public EdwinServerEvent(string adwordsId, string adwordsLabel)
		{
			_event = new GoogleConversion(adwordsId, adwordsLabel, "1.0", true);
		}

		public ITrackingEvent Convert(ITrackingEvent type)
		{
			// The stored event is returned when the probe's type is assignable from it, so an
			// AdjustEvent probe gets the Adjust event and a FacebookEvent probe gets null.
			if(_event != null && type != null && type.GetType().GetCompatibleTypeInfo().IsAssignableFrom(_event.GetType().GetCompatibleTypeInfo()))
				return _event;
			
			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

using System;
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class PlusGold : IGameEvent
	{

		public string Action { get; protected set; }
		public string Data { get; protected set; }
		public int Amount { get; protected set; }
		
		public PlusGold (string action, int amount, string data)
		{
			Action = action;
			Data = data;
			Amount = amount;
		}

		public ITrackingEvent Convert (ITrackingEvent type)
		{
			// Sent to Google only, under the category "Gold plus", with Amount as the value.
			if(type is GoogleEvent)
				return new GoogleEvent("Gold plus", Action, Data, Amount);
			
			return null;
		}

		public List<ITrackingEvent> ConvertToMany (ITrackingEvent type)
		{
			return null;
		}
	}
}

/*
 * Describes one Adjust event, either a named event with string parameters or a revenue amount. The
 * named-event constructor sets Price to −1, which AdjustTracker treats as not revenue.
 */
using System.Collections.Generic;

namespace LanvoRix.Tracking
{
	public class AdjustEvent : ITrackingEvent
	{
		public string EventKey { get; protected set; }
		public Dictionary<string, string> Parameters {get; protected set;}
		public decimal Price { get; protected set; }
		
		public AdjustEvent ()
		{
		}
		
		public AdjustEvent (string eventKey, Dictionary<string, string> parameters): this(-1.0M)
		{
			EventKey = eventKey;
			Parameters = parameters;
		}
		
		public AdjustEvent (decimal price)
		{
			Price = price;
		}
	}
}

using LanvoRix.Tracking;

/// <summary>
/// A Tapjoy completed action, named by its action id.
/// </summary>
public class TapjoyEvent : ITrackingEvent
{
	public string ActionId { get; protected set; }

	public TapjoyEvent()
	{
	}

	public TapjoyEvent(string actionId)
	{
		ActionId = actionId;
	}
}

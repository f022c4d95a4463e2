namespace LanvoRix.Tracking
{
	/// <summary>
	/// An event in the form one tracking service takes; game events are converted to these.
	/// </summary>
	public interface ITrackingEvent
	{
	}
}

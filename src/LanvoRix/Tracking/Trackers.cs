namespace LanvoRix.Tracking
{
	/// <summary>
	/// Hands each game event to every tracker; each sends what the event converts to for it.
	/// </summary>
	public class Trackers : Singleton<Trackers>, ITracker
	{
		public Trackers ()
		{
		}

		public void Track (IGameEvent gameEvent)
		{
			Singleton<AdjustTracker>.Instance.Track(gameEvent);
			Singleton<GoogleTracker>.Instance.Track(gameEvent);
			Singleton<FacebookTracker>.Instance.Track(gameEvent);
			Singleton<TapjoyTracker>.Instance.Track(gameEvent);
		}
	}
}

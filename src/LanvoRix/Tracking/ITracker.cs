/*
 * Accepts a game event to track through one Track method.
 */
namespace LanvoRix.Tracking
{
	public interface ITracker
	{
		void Track(IGameEvent gameEvent);
	}
}

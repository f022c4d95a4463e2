/*
 * Receives a single parameterless notice that an interesting event occurred.
 */
namespace LanvoRix
{
	public interface IRatingRequestManager
	{
		void NotifyInterestingEvent();
	}
}

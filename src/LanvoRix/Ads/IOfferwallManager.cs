/*
 * Offerwall provider callbacks for appearing, disappearing, failing, and earned rewards given as
 * strings.
 */
namespace LanvoRix.Ads
{
	public interface IOfferwallManager
	{
		void OnOfferwallWillAppear(IOfferwallProvider provider);
		void OnOfferwallDidDisappear(IOfferwallProvider provider);
		void OnOfferwallFailed(IOfferwallProvider provider);
		void OnOfferwallRewardEarned(IOfferwallProvider provider, string reward);
	}
}

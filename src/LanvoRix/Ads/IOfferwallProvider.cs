/*
 * Offerwall source with availability, reward currency, sale-mode display and manager registration.
 */
namespace LanvoRix.Ads
{
	public interface IOfferwallProvider
	{
		bool IsOfferwallAvailable();
		string OfferwallRewardCurrency();
		bool PullRequestAfterOfferwall();
		void ShowOfferwall(bool sale);
		void SetOfferwallManager(IOfferwallManager manager);
	}
}

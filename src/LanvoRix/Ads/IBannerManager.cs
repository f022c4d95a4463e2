/*
 * Receives shown or failed notices from a banner provider.
 */
namespace LanvoRix.Ads
{
	public interface IBannerManager
	{
		void OnBannerShown(IBannerProvider provider);
		void OnBannerFailed(IBannerProvider provider);
	}
}

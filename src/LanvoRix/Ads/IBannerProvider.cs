/*
 * Banner source: availability check, show with a bottom margin, hide, and manager registration.
 */
namespace LanvoRix.Ads
{
	public interface IBannerProvider
	{
		bool IsBannerAvailable();
		void ShowBanner(int bottomMargin);
		void HideBanner();
		void SetBannerManager(IBannerManager manager);
	}
}

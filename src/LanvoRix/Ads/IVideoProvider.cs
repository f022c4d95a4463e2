/*
 * Video source with weight, availability, reward currency, show, and manager registration.
 */
namespace LanvoRix.Ads
{
	public interface IVideoProvider
	{
		int VideoWeight();
		bool IsVideoAvailable();
		string VideoRewardCurrency();
		void ShowVideo();
		void SetVideoManager(IVideoManager manager);
	}
}

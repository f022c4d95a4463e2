/*
 * Callbacks from an interstitial provider for appearing, disappearing, receiving and failed
 * requests.
 */
namespace LanvoRix.Ads
{
	public interface IInterstitialManager
	{
		void OnInterstitialWillAppear(IInterstitialProvider provider);
		void OnInterstitialDidDisappear(IInterstitialProvider provider);
		void OnInterstitialReceived(IInterstitialProvider provider);
		void OnInterstitialRequestFailed(IInterstitialProvider provider);
	}
}

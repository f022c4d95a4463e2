/*
 * Shows level-up interstitials. The constructor registers this manager with the ad network, which
 * then reports each interstitial as it appears and disappears. Those callbacks keep the _showing
 * flag that OnLevelUp checks before it asks for another.
 */
namespace LanvoRix.Ads
{
	/// <summary>
	/// Shows an interstitial at level-ups when the ad network has one ready and none is showing.
	/// </summary>
	public class DefaultInterstitialManager : Singleton<DefaultInterstitialManager>, IInterstitialManager
	{
		private IInterstitialProvider _provider;
		private bool _showing;

		public DefaultInterstitialManager()
		{
			_provider = AdNetwork.Instance;
			_provider.SetInterstitialManager(this);
		}

		public void OnLevelUp(int level, bool payer)
		{
			// A payer asks for LevelUpPayer and everyone else for LevelUp, and availability and
			// readiness are checked for that type only.
			InterstitialType type = payer ? InterstitialType.LevelUpPayer : InterstitialType.LevelUp;
			if (!_showing && _provider.AvailableForInterstitialType(type) && _provider.IsInterstitialReady(type))
			{
				_provider.ShowInterstitial(type);
			}
		}

		public void OnInterstitialWillAppear(IInterstitialProvider provider)
		{
			_showing = true;
		}

		public void OnInterstitialDidDisappear(IInterstitialProvider provider)
		{
			_showing = false;
		}

		public void OnInterstitialReceived(IInterstitialProvider provider)
		{
		}

		public void OnInterstitialRequestFailed(IInterstitialProvider provider)
		{
		}
	}
}

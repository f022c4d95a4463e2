using System.Globalization;
using IXBERO.Core;

namespace LanvoRix.Ads
{
	/// <summary>
	/// Opens the ad network's offerwall; what the player earns there is earned in the
	/// network's reward currency (gold).
	/// </summary>
	public class DefaultOfferwallManager : Singleton<DefaultOfferwallManager>, IOfferwallManager
	{
		private IOfferwallProvider _provider;

		public DefaultOfferwallManager()
		{
			_provider = AdNetwork.Instance;
			_provider.SetOfferwallManager(this);
		}

		public void ShowOfferwall(bool sale)
		{
			if (_provider.IsOfferwallAvailable())
			{
				_provider.ShowOfferwall(sale);
			}
		}

		public void OnOfferwallWillAppear(IOfferwallProvider provider)
		{
		}

		public void OnOfferwallDidDisappear(IOfferwallProvider provider)
		{
		}

		public void OnOfferwallFailed(IOfferwallProvider provider)
		{
		}

		/// <summary>
		/// reward is the amount earned, e.g. "10".
		/// </summary>
		public void OnOfferwallRewardEarned(IOfferwallProvider provider, string reward)
		{
			decimal amount = decimal.Parse(reward, CultureInfo.InvariantCulture);
			GameState.InstanceAs<CIGGameState>().EarnCurrencies(new Currencies(provider.OfferwallRewardCurrency(), amount));
		}
	}
}

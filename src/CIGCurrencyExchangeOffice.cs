using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// A building whose tap shows the currency deals it offers.
/// </summary>
public class CIGCurrencyExchangeOffice : CIGBuilding {

	public class ExchangeDeal {
		/// <summary>
		/// What the player gives and what he gets for it.
		/// </summary>
		public Currencies give;
		public Currencies get;

		public ExchangeDeal(Currencies give, Currencies get) {
			this.give = give;
			this.get = get;
		}
	}

	/// <summary>
	/// The gold of each deal; the cash it buys follows CIGVariables.GoldToCashRatio.
	/// </summary>
	public int[] dealGold = { 1, 5, 25 };

	public ExchangeDeal[] Deals {
		get {
			decimal ratio = SingletonMonobehaviour<CIGVariables>.Instance.GoldToCashRatio;
			ExchangeDeal[] deals = new ExchangeDeal[dealGold.Length];
			for (int i = 0; i < deals.Length; i++) {
				deals[i] = new ExchangeDeal(new Currencies("Gold", dealGold[i]), new Currencies("Cash", dealGold[i] * ratio));
			}
			return deals;
		}
	}

	protected override void OpenPopup() {
		SingletonMonobehaviour<PopupManager>.Instance.RequestPopup<CurrencyExchangeOfficePopupState>(popup => {
			popup.LoadDeals(Deals);
		}, true);
	}
}

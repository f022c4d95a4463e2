/*
 * Passes exchange deals straight to the view for display; the state holds no other logic.
 */
using UnityEngine;
using IXBERO.Core;
using LanvoRix;

public class CurrencyExchangeOfficePopupState : PopupBaseState {

	public CurrencyExchangeOfficePopupState() : base() {
	}

	public void LoadDeals(CIGCurrencyExchangeOffice.ExchangeDeal[] deals)
	{
		((CurrencyExchangeOfficePopupView)View).DisplayDeals(deals);
	}
}

/*
 * Shows the deals as a pool of labels under a List object. Labels are added as deals need them and
 * spare ones are hidden, so a later call with fewer deals reuses the same rows.
 */
using System.Collections.Generic;
using UnityEngine;
using IXBERO.Core;

/// <summary>
/// The exchange office's deals, a line each: what is given for what is got.
/// </summary>
public class CurrencyExchangeOfficePopupView : View {
	readonly List<UILabel> rows = new List<UILabel>();
	GameObject list;

	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("exchange_office_title")).gameObject.AddComponent<UILocalize>().key = "exchange_office_title";
		// The list object is parented under root, so the rows open and close with the view.
		list = new GameObject("List");
		list.transform.SetParent(root.transform);
		AddButton("ClosePopup", null);
	}

	public void DisplayDeals(CIGCurrencyExchangeOffice.ExchangeDeal[] deals) {
		// Rows only grow: with 3 deals after an earlier 5, rows 3 and 4 stay and are hidden by the
		// loop below.
		while (rows.Count < deals.Length) {
			rows.Add(AddLabel("Deal" + rows.Count, string.Empty, list));
		}
		for (int i = 0; i < rows.Count; i++) {
			rows[i].gameObject.SetActive(i < deals.Length);
			if (i < deals.Length) {
				rows[i].text = string.Format(Localization.Get("exchange_deal"), CIGUtilities.LocalizedString(deals[i].give), CIGUtilities.LocalizedString(deals[i].get));
			}
		}
	}
}

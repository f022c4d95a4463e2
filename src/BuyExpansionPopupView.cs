/*
 * Shows an expansion block's price twice, once in cash and once in gold, on two buy buttons.
 */
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// An expansion block's price, payable in cash or in gold.
/// </summary>
public class BuyExpansionPopupView : View {
	UILabel cashPrice, goldPrice;

	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("buy_expansion_title")).gameObject.AddComponent<UILocalize>().key = "buy_expansion_title";
		// Host's "click BuyWith Cash" finds this button by name and calls BuyWith with "Cash".
		cashPrice = AddButton("BuyWith Cash", string.Empty).transform.Find("Label").GetComponent<UILabel>();
		goldPrice = AddButton("BuyWith Gold", string.Empty).transform.Find("Label").GetComponent<UILabel>();
		AddButton("ClosePopup", null);
	}

	public void SetPrice(Currencies price) {
		cashPrice.text = CIGUtilities.LocalizedString(new Currencies("Cash", price.GetValue("Cash")));
		goldPrice.text = CIGUtilities.LocalizedString(new Currencies("Gold", price.GetValue("Gold")));
	}
}

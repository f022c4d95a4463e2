using UnityEngine;
using IXBERO.Core;

/// <summary>
/// The account form (the start passes name and password to TryCreate); while the server works the
/// button is off and a line says so.
/// </summary>
public class SSPCreatePopupView : View {
	UIButton button;
	GameObject busy;

	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("ssp_create_title")).gameObject.AddComponent<UILocalize>().key = "ssp_create_title";
		button = AddButton("TryCreate", null);
		busy = AddLabel("Busy", Localization.Get("ssp_busy")).gameObject;
		busy.SetActive(false);
		AddButton("ClosePopup", null);
	}

	public void QuanoTroIsBusy(bool busy) {
		button.isEnabled = !busy;
		this.busy.SetActive(busy);
	}
}

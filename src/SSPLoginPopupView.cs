using UnityEngine;
using IXBERO.Core;

/// <summary>
/// The account form (the start passes name and password to TryLogin); while the server works the
/// button is off and a line says so.
/// </summary>
public class SSPLoginPopupView : View {
	UIButton button;
	GameObject busy;

	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("ssp_login_title")).gameObject.AddComponent<UILocalize>().key = "ssp_login_title";
		button = AddButton("TryLogin", null);
		busy = AddLabel("Busy", Localization.Get("ssp_busy")).gameObject;
		busy.SetActive(false);
		AddButton("ClosePopup", null);
	}

	public void QuanoTroIsBusy(bool busy) {
		button.isEnabled = !busy;
		this.busy.SetActive(busy);
	}
}

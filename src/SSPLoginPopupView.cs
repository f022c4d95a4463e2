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
		AddButton("OpenCreatePopup", Localization.Get("ssp_create_title"));
		AddButton("ClosePopup", null);
	}

	/// <summary>
	/// The form's link to a new account: this popup closes, then the create popup opens.
	/// </summary>
	public void OpenCreatePopup() {
		GetComponent<SSPLoginPopupState>().ClosePopup(() => SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<SSPCreatePopupState>(null));
	}

	public void QuanoTroIsBusy(bool busy) {
		button.isEnabled = !busy;
		this.busy.SetActive(busy);
	}
}

using IXBERO.Core;

/// <summary>
/// The time speed-up popup: its title only.
/// </summary>
public class SpeedupPopupView : View {
	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("speedup_popup_title")).gameObject.AddComponent<UILocalize>().key = "speedup_popup_title";
		AddButton("ClosePopup", null);
	}
}

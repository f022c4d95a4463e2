using IXBERO.Core;

/// <summary>
/// The social popup: its title only.
/// </summary>
public class SocialPopupView : View {
	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("social_popup_title")).gameObject.AddComponent<UILocalize>().key = "social_popup_title";
		AddButton("ClosePopup", null);
	}
}

using IXBERO.Core;

/// <summary>
/// The other games popup: a title; its items go into the grid that the scene gives the state.
/// </summary>
public class OtherGamesPopupView : View {
	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("other_games_title")).gameObject.AddComponent<UILocalize>().key = "other_games_title";
		AddButton("ClosePopup", null);
	}
}

using UnityEngine;
using IXBERO.Core;

/// <summary>
/// Settings: the version line, the toggles (their captions set by SettingsPopupState, the
/// Christmas one by its icon's alpha) and the language, new-game and other-games buttons.
/// </summary>
public class SettingsPopupView : View {
	public UILabel VersionLabel;
	public UIButton MusicButton;
	public UIButton EffectsButton;
	public UIButton NotificationsButton;
	public UIButton ChristmasButton;

	UILabel title, languageLabel;

	protected override void MakeWidgets() {
		title = AddLabel("Title", string.Empty);
		VersionLabel = AddLabel("Version", string.Empty);
		MusicButton = AddToggle("ToggleMusic", "option_music_on");
		EffectsButton = AddToggle("ToggleSoundEffects", "option_sfx_on");
		NotificationsButton = AddToggle("ToggleNotifications", "option_push_notifications_on");
		ChristmasButton = AddToggle("ToggleChristmas", "option_christmas");
		AddSprite("Icon", "christmas", ChristmasButton.gameObject);
		languageLabel = AddButton("OpenLanguages", string.Empty).transform.Find("Label").GetComponent<UILabel>();
		AddButton("OpenOtherGames", null);
		AddButton("NewGame", null);
		AddButton("ClosePopup", null);
	}

	/// <summary>
	/// The caption keeps its key in a UILocalize, so a change of language redraws it.
	/// </summary>
	UIButton AddToggle(string name, string key) {
		UIButton button = AddButton(name, Localization.Get(key));
		button.transform.Find("Label").gameObject.AddComponent<UILocalize>().key = key;
		return button;
	}

	public void SetLanguage(Language language) {
		title.text = Localization.Get("settings");
		languageLabel.text = language.Name;
	}
}

/*
 * Drives the settings popup from the CIGSettings singleton. On entry it refreshes the version
 * label, the music, sound, notification and Christmas button states, and the shown language. Each
 * toggle flips one setting and redraws only its own button. Other actions switch the popup state
 * machine to the language or other-games popup. The new-game action closes this popup and asks for
 * a confirmation popup; accepting it marks a new game and loads the loading screen scene.
 */
using IXBERO.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsPopupState : PopupBaseState {

	CityIsland island;


	public override void Init() {
		base.Init();

		// The island is looked up by scene path. On failure only a warning is logged and island
		// stays null.
		GameObject islandObj = GameObject.Find("/Island");
		if (islandObj != null) {
			island = islandObj.GetComponent<CityIsland>();
			if (island == null) {
				Debug.LogWarning(string.Format("{0} has no CityIsland", islandObj.name));
			}
		} else {
			Debug.LogWarning(string.Format("/Island not found"));
		}
	}

	/// <summary>
	/// Every refresh below casts View to SettingsPopupView and reads its widgets.
	/// </summary>
	public override void Enter(State oldState, bool openView)
	{
		base.Enter(oldState, openView);
		ShowVersionInfo();
		CheckMusicButton();
		CheckSoundEffectsButton();
		CheckNotificationsButton();
		CheckChristmasButton();
		// UpdateLanguage calls ShowVersionInfo again, so the version label is written twice on
		// entry.
		UpdateLanguage(CIGSettings.Instance.Language);
	}

	public void ToggleMusic() {
		// Each toggle writes back the negated setting, then relabels its button from the new
		// value.
		CIGSettings.Instance.MusicEnabled = !CIGSettings.Instance.MusicEnabled;
		CheckMusicButton();
	}

	public void ToggleSoundEffects() {
		CIGSettings.Instance.SoundEffectsEnabled = !CIGSettings.Instance.SoundEffectsEnabled;
		CheckSoundEffectsButton();
	}

	public void ToggleNotifications() {
		CIGSettings.Instance.NotificationsEnabled = !CIGSettings.Instance.NotificationsEnabled;
		CheckNotificationsButton();
	}

	public void ToggleChristmas() {
		CIGSettings.Instance.ChristmasSettingEnabled = !CIGSettings.Instance.ChristmasSettingEnabled;
		CheckChristmasButton();
	}

	public void OpenLanguages() {
		// This switches the state machine to another popup state instead of calling ClosePopup.
		_fsm.SwitchState<LanguagePopupState>();
	}

	/// <summary>
	/// Reached only as the confirm action of the generic popup requested in NewGame.
	/// </summary>
	void NewGameConfirmed() {
		CIGLoadingScreen.MarkNewGame();
		SceneManager.LoadScene("LoadingScreen");
    }

	public void NewGame() {
		ClosePopup(() => {
			// This popup closes first, and the confirmation is requested in the close callback.
			// Its cancel action is null.
			SingletonMonobehaviour<PopupManager>.Instance.RequestFirstGenericPopup("option_demolish", Localization.Get("option_start_new_game"), 
			                                                          Localization.Get("option_start_new_game_confirm"), Localization.Get("ok"), 
			                                                          Localization.Get("cancel"), NewGameConfirmed, null, null);
		});
	}

	public void OpenOtherGames() {
		_fsm.SwitchState<OtherGamesPopupState>();
	}

	/// <summary>
	/// Passes the language to the view, then rewrites the version label, whose format string is
	/// localized.
	/// </summary>
	public void UpdateLanguage(Language language) {
		((SettingsPopupView)View).SetLanguage(language);
		ShowVersionInfo();
	}

	void ShowVersionInfo() {
		UILabel label = ((SettingsPopupView)View).VersionLabel;
		// The localized game_version string is used as a format with the version string as its
		// first argument.
		label.text = string.Format(Localization.Get("game_version"), CityIsland.VersionString);
	}

	void CheckMusicButton() {
		string txt = CIGSettings.Instance.MusicEnabled ? "option_music_on" : "option_music_off";
		SetButtonText(((SettingsPopupView)View).MusicButton, txt);
	}

	void CheckSoundEffectsButton() {
		string txt = CIGSettings.Instance.SoundEffectsEnabled ? "option_sfx_on" : "option_sfx_off";
		SetButtonText(((SettingsPopupView)View).EffectsButton, txt);
	}

	void CheckChristmasButton() {
		// The Christmas button has no text state. Instead, its child named Icon is drawn at half
		// alpha while the setting is off.
		UISprite img = ((SettingsPopupView)View).ChristmasButton.transform.FindChild("Icon").GetComponent<UISprite>();
		img.alpha = CIGSettings.Instance.ChristmasSettingEnabled ? 1f : 0.5f;
	}

	void CheckNotificationsButton() {
		string txt = CIGSettings.Instance.NotificationsEnabled ? "option_push_notifications_on" : "option_push_notifications_off";
		SetButtonText(((SettingsPopupView)View).NotificationsButton, txt);
	}

	/// <summary>
	/// Throws ArgumentException for a null button and InvalidOperationException when no child
	/// UILabel exists.
	/// </summary>
	void SetButtonText(UIButton button, string text, bool localize = true) {

		if (button == null) {
			throw new System.ArgumentException("Button is null.", "button");
		}

		// NOTE: This only returns the first label found.
		UILabel label = button.GetComponentInChildren<UILabel>();
		if (label == null) {
			throw new System.InvalidOperationException("Button does not have a label.");
		}

		// With localize set, text is a key. The label gets its translation, and any UILocalize on
		// the label gets the key, so a later relocalization shows the same entry.
		if (localize) {
			label.text = Localization.Get(text);

			UILocalize locObject = label.GetComponent<UILocalize>();
			if (locObject != null) {
				locObject.key = text;
			}

		} else {
			// Without localize, text is shown as given and any UILocalize key is left unchanged.
			label.text = text;
		}




	}

}

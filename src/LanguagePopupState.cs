using IXBERO.Core;

/// <summary>
/// Lists the languages of the localization file; choosing one returns to the settings.
/// </summary>
public class LanguagePopupState : PopupBaseState {

	public override void Enter(State oldState) {
		base.Enter(oldState);
		((LanguagePopupView)View).SetLanguages(Localization.knownLanguages, Localization.language);
	}

	public void SelectLanguage(string name) {
		CIGSettings.Instance.Language = new Language(name);
		_fsm.SwitchState<SettingsPopupState>();
	}
}

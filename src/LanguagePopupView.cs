/*
 * Keeps a button per language, named SelectLanguage followed by the language name. Buttons are
 * found again by name on later calls, and only the current language's Selected sprite is active.
 */
using UnityEngine;
using IXBERO.Core;

/// <summary>
/// A button per language; the current one carries a "selected" mark.
/// </summary>
public class LanguagePopupView : View {
	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("language_popup_title")).gameObject.AddComponent<UILocalize>().key = "language_popup_title";
		AddButton("ClosePopup", null);
	}

	public void SetLanguages(string[] names, string current) {
		foreach (string name in names) {
			// Looking the button up by name means repeated calls reuse buttons instead of adding
			// duplicates.
			Transform button = root.transform.Find("SelectLanguage " + name);
			if (button == null) {
				button = AddButton("SelectLanguage " + name, null).transform;
				AddSprite("Selected", "selected", button.gameObject);
			}
			button.Find("Selected").gameObject.SetActive(name == current);
		}
	}
}

using System;

using UnityEngine;

/// <summary>
/// The player's options; they live as long as the program.
/// </summary>
public class CIGSettings {

	static CIGSettings instance;

	bool christmasSettingEnabled = true;

	public static CIGSettings Instance {
		get {
			if (instance == null) {
				instance = new CIGSettings();
			}
			return instance;
		}
	}

	public event EventHandler ChristmasSettingChanged;

	public bool MusicEnabled { get; set; } = true;
	public bool SoundEffectsEnabled { get; set; } = true;
	public bool NotificationsEnabled { get; set; } = true;

	public bool ChristmasSettingEnabled {
		get { return christmasSettingEnabled; }
		set {
			christmasSettingEnabled = value;
			if (ChristmasSettingChanged == null) {
				return;
			}
			foreach (EventHandler handler in ChristmasSettingChanged.GetInvocationList()) {
				// A listener of an earlier scene is gone; it is dropped instead of called.
				if (handler.Target is UnityEngine.Object && (UnityEngine.Object)handler.Target == null) {
					ChristmasSettingChanged -= handler;
				} else {
					handler(this, EventArgs.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Christmas decorations show in December while the option is on.
	/// </summary>
	public bool IsChristmas {
		get { return christmasSettingEnabled && DateTime.Now.Month == 12; }
	}

	/// <summary>
	/// Setting it switches Localization, then sends UpdateLanguage(Language) to the HUD and the popups.
	/// </summary>
	public Language Language {
		get { return new Language(Localization.language); }
		set {
			Localization.language = value.Name;
			foreach (string root in new string[] { "/HUD", "/Popups" }) {
				GameObject go = GameObject.Find(root);
				if (go != null) {
					go.BroadcastMessage("UpdateLanguage", Language, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

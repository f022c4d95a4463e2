using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// One achievement: its progress to the next tier and that tier's reward; the video and invite
/// achievements have their own button.
/// </summary>
public class AchievementPopupView : View {
	UILabel title, progress, reward;
	GameObject videoButton, inviteButton;

	protected override void MakeWidgets() {
		title = AddLabel("Title", string.Empty);
		progress = AddLabel("Progress", string.Empty);
		reward = AddLabel("Reward", string.Empty);
		videoButton = AddButton("PlayVideo", null).gameObject;
		inviteButton = AddButton("InviteFriends", null).gameObject;
		AddButton("ClosePopup", null);
	}

	/// <summary>
	/// "Value / next tier's value", or the value alone once every tier is reached.
	/// </summary>
	public static string Progress(AchievementDefinition achievement) {
		if (achievement.Level < achievement.Levels.Count) {
			return string.Format("{0} / {1}", achievement.Value, achievement.GetLevel(achievement.Level).Value);
		}
		return achievement.Value.ToString();
	}

	public void UpdateValues(AchievementDefinition definition) {
		title.text = definition.Title;
		progress.text = Progress(definition);
		bool next = definition.Level < definition.Levels.Count;
		reward.gameObject.SetActive(next);
		if (next) {
			reward.text = string.Format(Localization.Get("achievement_next_reward"), CIGUtilities.LocalizedString(definition.GetLevel(definition.Level).Reward));
		}
		videoButton.SetActive(definition.Key == CIGEnums.AchievementType.WatchVideoAds.ToString());
		inviteButton.SetActive(definition.Key == CIGEnums.AchievementType.InviteFriends.ToString());
	}
}

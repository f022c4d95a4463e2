using IXBERO.Core;
using LanvoRix;

/// <summary>
/// An achievement tier just reached and the reward earned for it.
/// </summary>
public class ReceiveRewardPopupView : View {
	UILabel title, tier, reward;

	protected override void MakeWidgets() {
		AddLabel("Header", Localization.Get("reward_title")).gameObject.AddComponent<UILocalize>().key = "reward_title";
		title = AddLabel("Title", string.Empty);
		tier = AddLabel("Tier", string.Empty);
		reward = AddLabel("Reward", string.Empty);
		AddButton("ClosePopup", null);
	}

	/// <summary>
	/// The achievement's Level is the index of the tier reached.
	/// </summary>
	public void UpdateValues(CIGAchievementManager.UnlockedAchievement achievement) {
		AchievementLevel level = achievement.Definition.GetLevel(achievement.Level);
		title.text = achievement.Definition.Title;
		tier.text = string.Format("{0}: {1}", achievement.Definition.TitleSingular, level.Value);
		SetCurrencyReward(level.Reward);
	}

	public void SetCurrencyReward(Currencies currencies) {
		reward.text = string.Format(Localization.Get("you_have_received"), CIGUtilities.LocalizedString(currencies));
	}
}

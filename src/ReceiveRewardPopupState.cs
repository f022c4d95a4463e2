/*
 * Keeps the unlocked achievement for the reward popup and passes it, or a currency reward, into
 * the popup's view.
 */
using UnityEngine;
using IXBERO.Core;

public class ReceiveRewardPopupState : PopupBaseState
{
	private CIGAchievementManager.UnlockedAchievement achievement;

	public ReceiveRewardPopupState()
	{
	}

	public CIGAchievementManager.UnlockedAchievement Achievement {
		get { return achievement; }
		// The field is set even for null, but only a non-null value updates the view.
		set {
			achievement = value; 
			if (value != null) {
				((ReceiveRewardPopupView)View).UpdateValues(value);
			} else {
				Debug.LogWarning("AchievementDefinition is null");
			}
		}
	}

	public void SetCurrencyReward(LanvoRix.Currencies currencies) {
		((ReceiveRewardPopupView)View).SetCurrencyReward(currencies);
    }
}

using CIGEnums;
using IXBERO.Core;
using LanvoRix;
using UnityEngine;

/// <summary>
/// Tells the player what the city needs most: the first advice, in AdviceType order, that the city's
/// figures call for.
/// </summary>
public class CIGCityAdvisor : SingletonMonobehaviour<CIGCityAdvisor> {

	/// <summary>
	/// Buying land is advised from this level on, while none has been bought.
	/// </summary>
	const int BuyLandFromLevel = 5;

	public void Show() {
		AdviceType advice = CurrentAdvice();
		SingletonMonobehaviour<PopupManager>.Instance.ShowInfoPopup(Localization.Get("city_advisor"), Localization.Get("advice_" + advice));
	}

	AdviceType CurrentAdvice() {
		GameObject island = GameObject.Find("/Island");
		CIGGameState state = island.GetComponent<CIGGameState>();
		CIGExpansions expansions = island.GetComponent<CIGExpansions>();
		AchievementManager achievements = island.GetComponent<AchievementManager>();

		if (state.Power < state.PowerNeeded) {
			return AdviceType.GeneratePower;
		}
		if (state.Happiness < state.Housing) {
			return AdviceType.BuildDecorations;
		}
		if (state.Level >= BuyLandFromLevel && expansions.HaveExpansionsLeft
				&& achievements.AchievementsByKey[AchievementType.Expansions.ToString()].Value == 0) {
			return AdviceType.BuyLand;
		}
		if (state.Jobs < state.Population) {
			return AdviceType.CreateJobs;
		}
		if (state.Housing < state.Jobs) {
			return AdviceType.BuildHouses;
		}
		if (state.Population < state.Housing) {
			return AdviceType.AttractPeople;
		}
		return AdviceType.ContinueBuilding;
	}
}

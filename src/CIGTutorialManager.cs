using IXBERO.Core;
using LanvoRix;
using LanvoRix.Tracking;
using UnityEngine;

public enum CIGTutorialState {
	BuildFarm,
	BuildHouse,
	BuildPark,
	BuildPower,
	Finished
}

/// <summary>
/// The tutorial on /Island: each step asks for a building of one shop category and moves on once a
/// building of that category has finished its construction during the step.
/// </summary>
public class CIGTutorialManager : MonoBehaviour {

	public CIGTutorialState state = CIGTutorialState.BuildFarm;

	public bool IsFinished {
		get { return state == CIGTutorialState.Finished; }
	}

	public void QuitTutorial() {
		if (IsFinished) {
			return;
		}
		state = CIGTutorialState.Finished;
		LanvoRix.Singleton<Trackers>.Instance.Track(new CompletedTutorial(true));
	}

	/// <summary>
	/// How many buildings of the step's category stood when the step began; -1 before it is counted.
	/// </summary>
	int builtAtStepStart = -1;

	void Update() {
		if (IsFinished) {
			return;
		}

		CIGEnums.ShopType category = StepCategory(state);
		int built = 0;
		foreach (CIGBuilding building in GetComponentsInChildren<CIGBuilding>(false)) {
			if (building.state == BuildingState.Normal && building.shopType == category) {
				built++;
			}
		}

		if (builtAtStepStart < 0 || built < builtAtStepStart) {
			builtAtStepStart = built;
		} else if (built > builtAtStepStart) {
			state++;
			builtAtStepStart = -1;
			if (IsFinished) {
				LanvoRix.Singleton<Trackers>.Instance.Track(new CompletedTutorial(false));
			}
		}
	}

	static CIGEnums.ShopType StepCategory(CIGTutorialState step) {
		switch (step) {
		case CIGTutorialState.BuildFarm:
			return CIGEnums.ShopType.shop_commercial;
		case CIGTutorialState.BuildHouse:
			return CIGEnums.ShopType.shop_residential;
		case CIGTutorialState.BuildPark:
			return CIGEnums.ShopType.shop_decorations;
		default:
			return CIGEnums.ShopType.shop_power;
		}
	}
}

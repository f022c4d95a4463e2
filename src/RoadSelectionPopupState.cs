/*
 * Offers four kinds of path piece to build. Each click closes the popup and starts road building
 * on the island with the matching prefab. The island component is found once in Init by its scene
 * path.
 */
using UnityEngine;

public class RoadSelectionPopupState : PopupBaseState {

	public GameObject roadPrefab;
	public GameObject walkwayPrefab;
	public GameObject riverPrefab;
	public GameObject railPrefab;

	CityIsland Island;


	public override void Init() {
		base.Init();

		// The click handlers rely on Island being set here. If it isn't, only a warning is logged.
		GameObject island = GameObject.Find("/Island");
		if (island != null) {
			Island = island.GetComponent<CityIsland>();
			if (Island == null) {
				Debug.LogWarning(string.Format("{0} has no CityIsland", island.name));
			}
		} else {
			Debug.LogWarning(string.Format("/Island not found"));
		}
	}

	public void RoadClicked() {
		// Building starts from the callback given to ClosePopup, not directly in the click.
		ClosePopup(() => {
			Island.StartBuildingRoad(roadPrefab);
		});
	}

	public void WalkwayClicked() {
		ClosePopup(() => {
			Island.StartBuildingRoad(walkwayPrefab);
		});
	}

	public void RiverClicked() {
		ClosePopup(() => {
			Island.StartBuildingRoad(riverPrefab);
		});
	}

	public void RailClicked() {
		ClosePopup(() => {
			Island.StartBuildingRoad(railPrefab);
		});
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buildings placed on the island: its children holding a CIGBuilding, a preview not counted.
/// </summary>
public class IsometricGrid {
	Transform island;

	public IsometricGrid(Transform island) {
		this.island = island;
	}

	public List<CIGBuilding> Buildings {
		get {
			List<CIGBuilding> buildings = new List<CIGBuilding>();
			for (int i = 0; i < island.childCount; i++) {
				CIGBuilding building = island.GetChild(i).GetComponent<CIGBuilding>();
				if (building != null && building.state != LanvoRix.BuildingState.Preview) {
					buildings.Add(building);
				}
			}
			return buildings;
		}
	}
}

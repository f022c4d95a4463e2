using UnityEngine;
using LanvoRix;

/// <summary>
/// A building that must be activated by its first upgrade.
/// </summary>
public class ActivatableBuilding : MonoBehaviour {

	public bool Activated {
		get {
			UpgradableBuilding upgradable = GetComponent<UpgradableBuilding>();
			return upgradable != null && upgradable.level > 1;
		}
	}
}

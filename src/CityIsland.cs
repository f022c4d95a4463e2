using UnityEngine;
using IXBERO.Core;
using LanvoRix;
using LanvoRix.Tracking;

/// <summary>
/// Placement on the island (on /Island), through the HUD's confirm state: a new building or road piece
/// is placed as a preview, a building is moved, or tapped buildings are demolished, until OK or Cancel.
/// </summary>
public class CityIsland : MonoBehaviour {
	public const string Version = "1.0.0";

	/// <summary>
	/// The building being placed or moved, else null.
	/// </summary>
	CIGBuilding placing;
	bool destroying;

	public static string VersionString {
		get { return Version; }
	}

	public static CityIsland Current(Component context) {
		return FindObjectOfType<CityIsland>();
	}

	/// <summary>
	/// Nothing in the project starts a time speed-up.
	/// </summary>
	public bool IsTimeSpeedupActive {
		get { return false; }
	}

	public bool IsPlacing {
		get { return placing != null; }
	}

	public bool IsDestroying {
		get { return destroying; }
	}

	/// <summary>
	/// A preview of the prefab on the island; OK spends its price and starts the construction, Cancel
	/// removes it, Flip mirrors it.
	/// </summary>
	public void StartBuilding(GameObject prefab) {
		Place(prefab, "hint_place_building");
	}

	public void StartBuildingRoad(GameObject prefab) {
		Place(prefab, "hint_place_road");
	}

	void Place(GameObject prefab, string hintKey) {
		GameObject go = Instantiate(prefab);
		go.transform.SetParent(transform);
		int count = GetComponent<IsometricIsland>().grid.Buildings.Count;
		go.transform.localPosition = new Vector3(2f * (count % 10), 2f * (count / 10), 0f);
		CIGBuilding building = go.GetComponent<CIGBuilding>();
		building.prefab = prefab;
		building.state = BuildingState.Preview;
		go.SetActive(true);
		placing = building;

		HUDConfirmState confirm = OpenConfirm(hintKey, true);
		confirm.OKEvent += () => {
			placing = null;
			Currencies price = building.PurchasePrice;
			if (!GetComponent<CIGGameState>().SpendCurrencies(price, false, null)) {
				Destroy(go);
				return true;
			}
			if (price.GetValue("Gold") > 0) {
				Singleton<Trackers>.Instance.Track(new MinGold("Building", (int)price.GetValue("Gold"), building.CachedName));
			}
			building.StartConstruction();
			return true;
		};
		confirm.CancelEvent += () => {
			placing = null;
			Destroy(go);
			return true;
		};
		confirm.FlipEvent += () => Flip(go);
	}

	/// <summary>
	/// OK keeps the new place, Cancel puts the building back as it was.
	/// </summary>
	public void StartMoving(GameObject building) {
		CIGBuilding moved = building.GetComponent<CIGBuilding>();
		BuildingState oldState = moved.state;
		Vector3 oldPosition = building.transform.localPosition;
		Vector3 oldScale = building.transform.localScale;
		moved.state = BuildingState.Moving;
		placing = moved;

		HUDConfirmState confirm = OpenConfirm("hint_move_building", true);
		confirm.OKEvent += () => {
			placing = null;
			moved.state = oldState;
			return true;
		};
		confirm.CancelEvent += () => {
			placing = null;
			moved.state = oldState;
			building.transform.localPosition = oldPosition;
			building.transform.localScale = oldScale;
			return true;
		};
		confirm.FlipEvent += () => Flip(building);
	}

	/// <summary>
	/// While the confirm state lasts, a tapped building starts demolishing (CIGBuilding.OnClick); OK or
	/// Cancel ends it.
	/// </summary>
	public void StartDestroying() {
		destroying = true;
		HUDConfirmState confirm = OpenConfirm("hint_destroy", false);
		confirm.OKEvent += StopDestroying;
		confirm.CancelEvent += StopDestroying;
	}

	bool StopDestroying() {
		destroying = false;
		return true;
	}

	/// <summary>
	/// Mirrors the building; the confirm state stays.
	/// </summary>
	bool Flip(GameObject go) {
		Vector3 scale = go.transform.localScale;
		scale.x = -scale.x;
		go.transform.localScale = scale;
		return false;
	}

	HUDConfirmState OpenConfirm(string hintKey, bool flip) {
		FindObjectOfType<HUDState>().OpenConfirmView();
		HUDConfirmState confirm = FindObjectOfType<HUDConfirmState>();
		if (flip) {
			confirm.ShowFlipButton();
		}
		confirm.SetHintText(Localization.Get(hintKey));
		return confirm;
	}
}

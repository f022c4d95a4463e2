using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// A placed building: its name, picture and info text, the move, upgrade and demolish buttons and,
/// while something runs that may be sped up, the speed-up buttons.
/// </summary>
public class BuildingPopupView : View {
	UILabel title, info;
	UI2DSprite picture;
	GameObject upgradeButton;
	GameObject[] speedupButtons;

	protected override void MakeWidgets() {
		title = AddLabel("Title", string.Empty);
		picture = new GameObject("Picture").AddComponent<UI2DSprite>();
		picture.transform.SetParent(root.transform);
		info = AddLabel("Info", string.Empty);
		AddButton("RelocateBuilding", null);
		upgradeButton = AddButton("UpgradeBuilding", null).gameObject;
		AddButton("DestroyBuilding", null);
		speedupButtons = new GameObject[] {
			AddButton("SpeedupGold", null).gameObject,
			AddButton("SpeedupCash", null).gameObject,
			AddButton("SpeedupVideo", null).gameObject
		};
		AddButton("ClosePopup", null);
	}

	public void UpdateInfo(CIGBuilding building) {
		title.text = building.LocalName;
		upgradeButton.SetActive(building.GetComponent<UpgradableBuilding>() != null);
	}

	public void SetSprite(Sprite sprite) {
		picture.sprite2D = sprite;
	}

	public void SetInfo(string info) {
		this.info.text = info;
	}

	public void SetSpeedupState(bool canSpeedup) {
		foreach (GameObject button in speedupButtons) {
			button.SetActive(canSpeedup);
		}
	}
}

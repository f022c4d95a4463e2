using System;
using System.Collections.Generic;
using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// A building of the game: its prefab fields are set by the scene. Its figures count for the city
/// while it stands (Normal or Moving) and grow with its upgrade level.
/// </summary>
public class CIGBuilding : LanvoRix.Building {
	public string localizationKey;
	public int unlockLevel = 1;
	/// <summary>
	/// A cash price of 0 makes the building cost gold (MaxFacilitiesConstructionGold).
	/// </summary>
	public decimal cashPrice;
	public decimal goldPrice;
	public int baseHappinessValue;
	public int housing;
	public int jobs;
	public int profitPerHour;
	public int powerMade;
	public int powerNeeded;
	public int xp;
	public CIGEnums.ShopType shopType = CIGEnums.ShopType.shop_residential;
	public bool buildable = true;

	/// <summary>
	/// The prefab a placed building was made from (set by CityIsland); a prefab is its own.
	/// </summary>
	public GameObject prefab;

	public GameObject Prefab {
		get { return prefab != null ? prefab : gameObject; }
	}

	public string CachedName {
		get { return Prefab.name; }
	}

	public string LocalizationKey {
		get { return localizationKey; }
	}

	public string LocalName {
		get { return Localization.Get(localizationKey); }
	}

	public bool IsBuildable() {
		return buildable;
	}

	public bool IsUnlocked {
		get { return PlayerLevel >= unlockLevel; }
	}

	public Currencies PurchasePrice {
		get {
			return cashPrice > 0 ? new Currencies("Cash", cashPrice) : new Currencies("Gold", MaxFacilitiesConstructionGold);
		}
	}

	protected virtual decimal MaxFacilitiesConstructionGold {
		get { return goldPrice; }
	}

	public bool IsUpgrading {
		get {
			UpgradableBuilding upgradable = GetComponent<UpgradableBuilding>();
			return upgradable != null && upgradable.IsUpgrading;
		}
	}

	public bool IsConstructed {
		get { return state == BuildingState.Normal || state == BuildingState.Moving; }
	}

	public int Housing { get { return Scaled(housing, Variables.UpgradeResidentialMultiplier); } }
	public int Jobs { get { return Scaled(jobs, Variables.UpgradeResidentialMultiplier); } }
	public int ProfitPerHour { get { return Scaled(profitPerHour, Variables.UpgradeResidentialMultiplier); } }
	public int Happiness { get { return Scaled(baseHappinessValue, Variables.UpgradeEnvironmentalMultiplier); } }
	public int Power { get { return Scaled(powerMade, Variables.UpgradeCostFactorPowerBuilding); } }
	public int PowerNeeded { get { return powerNeeded; } }

	/// <summary>
	/// Level 1 keeps the prefab value; level n scales it by the table's entry n - 2.
	/// </summary>
	public int Scaled(int baseValue, Func<int, float> table, int level) {
		return level < 2 ? baseValue : Mathf.RoundToInt(baseValue * table(level - 2));
	}

	int Scaled(int baseValue, Func<int, float> table) {
		UpgradableBuilding upgradable = GetComponent<UpgradableBuilding>();
		return Scaled(baseValue, table, upgradable != null ? upgradable.level : 1);
	}

	static CIGVariables Variables {
		get { return SingletonMonobehaviour<CIGVariables>.Instance; }
	}

	static int PlayerLevel {
		get {
			CIGGameState gameState = SingletonMonobehaviour<GameState>.InstanceIfAvailable as CIGGameState;
			return gameState != null ? gameState.Level : 1;
		}
	}

	/// <summary>
	/// While constructing, demolishing or upgrading: the time left (refreshed, can be sped up); else the
	/// building's figures.
	/// </summary>
	public virtual string InfoText(out bool requireRefresh, out bool canSpeedup) {
		requireRefresh = canSpeedup = true;
		if (state == BuildingState.Constructing) {
			return string.Format(Localization.Get("construction_time_left"), ConstructionTimeLeft.TimeLeftString());
		}
		if (state == BuildingState.Demolishing) {
			return string.Format(Localization.Get("demolish_time_left"), DemolishTimeLeft.TimeLeftString());
		}
		if (IsUpgrading) {
			return string.Format(Localization.Get("upgrade_time_left"), GetComponent<UpgradableBuilding>().UpgradeTimeLeft.TimeLeftString());
		}
		requireRefresh = canSpeedup = false;
		List<string> lines = new List<string>();
		AddLine(lines, "housing_points", Housing);
		AddLine(lines, "jobs_points", Jobs);
		AddLine(lines, "profit_per_hour", ProfitPerHour);
		AddLine(lines, "power_made", Power);
		AddLine(lines, "power_needed", PowerNeeded);
		AddLine(lines, "happiness_points", Happiness);
		return string.Join("\n", lines.ToArray());
	}

	static void AddLine(List<string> lines, string key, int value) {
		if (value != 0) {
			lines.Add(string.Format(Localization.Get(key), Formatter.Instance.GameCurrency(value)));
		}
	}

	public override void StartConstruction() {
		base.StartConstruction();
		SetRendererEnabled(!IsometricIsland.Current(this).builder.tilesHidden);
	}

	/// <summary>
	/// Updates the city's figures, earns the XP and adds one to the Buildings achievement (a road piece,
	/// not buildable from the shop, does not count).
	/// </summary>
	public override void FinishConstruction() {
		base.FinishConstruction();
		IsometricIsland island = IsometricIsland.Current(this);
		CIGGameState gameState = island.gameState;
		gameState.SetValue("Built " + CachedName, true);
		gameState.UpdateCityFigures();
		gameState.EarnCurrencies(new Currencies("XP", xp));
		CIGAchievementManager achievements = island.GetComponent<CIGAchievementManager>();
		if (achievements != null && IsBuildable()) {
			achievements.Buildings.Add(1);
		}
	}

	public override void StartDemolishing() {
		base.StartDemolishing();
		IsometricIsland.Current(this).gameState.UpdateCityFigures();
	}

	public void SetRendererEnabled(bool enabled) {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null) {
			spriteRenderer.enabled = enabled;
		}
	}

	/// <summary>
	/// A tap opens the building's popup, or demolishes it while the island is destroying. Taps on a
	/// building being placed or moved, or during a placement, do nothing.
	/// </summary>
	protected virtual void OnClick() {
		CityIsland city = CityIsland.Current(this);
		if (city.IsDestroying) {
			if (state == BuildingState.Normal) {
				StartDemolishing();
			}
		} else if (!city.IsPlacing && state != BuildingState.Preview && state != BuildingState.Moving) {
			OpenPopup();
		}
	}

	protected virtual void OpenPopup() {
		SingletonMonobehaviour<PopupManager>.Instance.RequestPopup<BuildingPopupState>(popup => {
			popup.Building = this;
		}, true);
	}

	/// <summary>
	/// The host's drag moves a building that is being placed or moved.
	/// </summary>
	protected virtual void OnDrag(Vector2 delta) {
		if (state == BuildingState.Preview || state == BuildingState.Moving) {
			Vector3 position = transform.localPosition;
			position.x += delta.x;
			position.y += delta.y;
			transform.localPosition = position;
		}
	}
}

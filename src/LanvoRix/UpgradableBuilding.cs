using System;
using UnityEngine;
using IXBERO.Core;

namespace LanvoRix
{
	/// <summary>
	/// Beside a CIGBuilding: its level, raised by an upgrade that costs cash and takes a time. The
	/// building's figures grow with the level (CIGBuilding.Scaled); a child label shows the level.
	/// </summary>
	public class UpgradableBuilding : MonoBehaviour
	{
		public int level = 1;
		public int maxLevel = 10;

		private static bool _levelIconsHidden;

		private bool _upgrading;
		private float _upgradeEnd;
		private UILabel _levelLabel;

		public static bool LevelIconsHidden { get { return _levelIconsHidden; } }

		public static void SetLevelIconsHidden(bool hidden, IsometricGrid grid)
		{
			_levelIconsHidden = hidden;
			foreach (CIGBuilding building in grid.Buildings) {
				UpgradableBuilding upgradable = building.GetComponent<UpgradableBuilding>();
				if (upgradable != null) {
					upgradable.ShowLevel();
				}
			}
		}

		public bool IsUpgrading { get { return _upgrading; } }

		public double UpgradeTimeLeft
		{
			get { return _upgrading ? Math.Max(0.0, _upgradeEnd - Time.time) : 0.0; }
		}

		/// <summary>
		/// Each level takes the construction time once more, divided by the levelling speed factor.
		/// </summary>
		public float UpgradeDuration
		{
			get { return (float)(Building.constructionDuration * level / Variables.FactorForUpLevellingSpeed); }
		}

		/// <summary>
		/// Cash for the figures the next level adds, at the CIGVariables rates: per citizen (housing and
		/// jobs), per happiness point, the commercial ROI hours of the added profit, and for a power
		/// building its price times the power cost factor. A building that gains nothing costs its price.
		/// </summary>
		public Currencies UpgradeCost
		{
			get {
				CIGBuilding b = Building;
				CIGVariables v = Variables;
				int next = level + 1;
				decimal price = b.cashPrice > 0 ? b.cashPrice : b.PurchasePrice.GetValue("Gold") * v.GoldToCashRatio * (decimal)v.UpgradeCostFactorGoldBuildings;
				decimal cost = (decimal)v.UpgradeCostPerCitizen * (Gain(b.housing, v.UpgradeResidentialMultiplier, next) + Gain(b.jobs, v.UpgradeResidentialMultiplier, next))
					+ (decimal)v.UpgradeCostPerHappiness * Gain(b.baseHappinessValue, v.UpgradeEnvironmentalMultiplier, next)
					+ (decimal)v.UpgradeCommercialROI(level - 1) * Gain(b.profitPerHour, v.UpgradeResidentialMultiplier, next);
				if (b.powerMade > 0) {
					cost += price * (decimal)v.UpgradeCostFactorPowerBuilding(level - 1);
				}
				return new Currencies("Cash", Math.Round(cost > 0 ? cost : price));
			}
		}

		/// <summary>
		/// Starts the upgrade and spends its cost. False when it cannot start (see ReasonWhyCantUpgrade) or
		/// the cash is short (the game state shows that itself).
		/// </summary>
		public bool StartUpgrade()
		{
			string title;
			if (_upgrading || Building.state != BuildingState.Normal || ReasonWhyCantUpgrade(out title) != string.Empty) {
				return false;
			}
			return GameState.SpendCurrencies(UpgradeCost, false, (bool success, Currencies spent) => {
				if (success) {
					_upgrading = true;
					_upgradeEnd = Time.time + UpgradeDuration;
				}
			});
		}

		/// <summary>
		/// Why the level cannot rise: at the max level, or the building's level would pass the player's.
		/// Empty when nothing need be said.
		/// </summary>
		public string ReasonWhyCantUpgrade(out string title)
		{
			if (level >= maxLevel) {
				title = Localization.Get("upgrade_not_possible");
				return Localization.Get("upgrade_max_level");
			}
			if (level >= GameState.Level) {
				title = Localization.Get("upgrade_not_possible");
				return string.Format(Localization.Get("upgrade_player_level"), level + 1);
			}
			title = string.Empty;
			return string.Empty;
		}

		public void FinishUpgrade()
		{
			_upgrading = false;
			level++;
			ShowLevel();
			IsometricIsland island = IsometricIsland.Current(this);
			island.gameState.UpdateCityFigures();
			CIGAchievementManager achievements = island.GetComponent<CIGAchievementManager>();
			if (achievements != null) {
				achievements.Upgrades.Add(1);
			}
		}

		private void Awake()
		{
			Transform label = transform.Find("LevelLabel");
			if (label == null) {
				GameObject go = new GameObject("LevelLabel");
				go.transform.SetParent(transform);
				label = go.transform;
			}
			_levelLabel = label.GetComponent<UILabel>();
			if (_levelLabel == null) {
				_levelLabel = label.gameObject.AddComponent<UILabel>();
			}
			ShowLevel();
		}

		private void Update()
		{
			if (_upgrading && Time.time >= _upgradeEnd) {
				FinishUpgrade();
			}
		}

		private void ShowLevel()
		{
			if (_levelLabel != null) {
				_levelLabel.text = level.ToString();
				_levelLabel.gameObject.SetActive(!_levelIconsHidden);
			}
		}

		private int Gain(int baseValue, Func<int, float> table, int next)
		{
			return Building.Scaled(baseValue, table, next) - Building.Scaled(baseValue, table, level);
		}

		private CIGBuilding Building { get { return GetComponent<CIGBuilding>(); } }

		private static CIGVariables Variables { get { return SingletonMonobehaviour<CIGVariables>.Instance; } }

		private static CIGGameState GameState { get { return SingletonMonobehaviour<IXBERO.Core.GameState>.InstanceAs<CIGGameState>(); } }
	}
}

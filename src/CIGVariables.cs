/*
 * Supplies fixed economy tuning values, such as cash and gold costs, conversion ratios and
 * per-level upgrade factors, through one shared singleton instance. Most members return constants.
 * The speedup factor is read at each call from an API property of the web service singleton.
 * Level-based lookups wrap around their tables.
 */
using UnityEngine;
using IXBERO.Core;
using System;

public class CIGVariables : SingletonMonobehaviour<CIGVariables>
{
	/// <summary>
	/// Each upgrade table has 13 entries; lookups take level modulo that length, so level 13 reads
	/// index 0 again (7.5f here).
	/// </summary>
	private static float[] UPGRADE_COMMERCIAL_ROI = { 7.5f, 8.25f, 9.38f, 11.06f, 13.59f, 17.39f, 23.09f, 31.63f, 44.44f, 63.67f, 92.5f, 135.75f, 200.62f };
	private static float[] UPGRADE_RESIDENTIAL_MULTIPLIER = { 1.5f, 2.25f, 3.38f, 5.06f, 7.59f, 11.39f, 17.09f, 25.63f, 38.44f, 57.67f, 86.5f, 129.75f, 194.62f };
	private static float[] UPGRADE_ENVIRONMENTAL_MULTIPLIER = { 1.3f, 1.69f, 2.20f, 2.86f, 3.71f, 4.83f, 6.27f, 8.16f, 10.60f, 13.79f, 17.92f, 23.30f, 30.29f };
	private static float[] UPGRADE_POWER_BUILDING = { 1.1f, 1.2f, 1.3f, 1.45f, 1.6f, 1.75f, 1.9f, 2.1f, 2.3f, 2.5f, 2.7f, 2.8f, 3f };

	public decimal FactorForExpansionCostsCash
	{
		get
		{
			return 1.25M;
		}
	}

	public bool AllowDifferentTimewarpSettings
	{
		get
		{
			return true;
		}
	}

	public decimal ConstructionCostGoldPenalty
	{
		get
		{
			return 2M;
		}
	}

	public decimal GoldToCashRatio
	{
		get
		{
			return 20000M;
		}
	}

	/// <summary>
	/// Zero cash costs zero gold; any other amount costs at least 1. For example, 30000 / 20000 =
	/// 1.5 floors to 1, and 5000 gives 0.25, which floors to 0 and is raised to 1.
	/// </summary>
	public decimal TranslateCashToGold(decimal cash)
	{
		if (cash == 0)
			return 0;
		else
			return Math.Max(1, Math.Floor(cash / GoldToCashRatio));
	}

	public decimal CitizenCostCash
	{
		get
		{
			return 1000M;
		}
	}

	public decimal HappinessCostCash
	{
		get
		{
			return 750M;
		}
	}

	public double FactorForUpLevellingSpeed
	{
		get
		{
			return 1.0;
		}
	}

	/// <summary>
	/// Only the exact strings "50%" and "150%" change the factor; null, empty or any other value
	/// yields 1.0.
	/// </summary>
	public float FactorForSpeedupCostCash()
	{
		var SpeedUp = SingletonMonobehaviour<CIGWebService>.Instance.GetApiProperty("succf");
		if (string.IsNullOrEmpty(SpeedUp))
		{
			return 1.0f;
		}

		if (SpeedUp == "50%")
		{
			return 0.5f;
		}

		if (SpeedUp == "150%")
		{
			return 1.5f;
		}

		return 1.0f;
	}

	public float UpgradeCommercialROI(int level)
	{
		return UPGRADE_COMMERCIAL_ROI[level % UPGRADE_COMMERCIAL_ROI.Length];
	}
	
	public float UpgradeResidentialMultiplier(int level)
	{
		return UPGRADE_RESIDENTIAL_MULTIPLIER[level % UPGRADE_RESIDENTIAL_MULTIPLIER.Length];
	}
	
	public float UpgradeEnvironmentalMultiplier(int level)
	{
		return UPGRADE_ENVIRONMENTAL_MULTIPLIER[level % UPGRADE_ENVIRONMENTAL_MULTIPLIER.Length];
	}

	public float UpgradeCostFactorPowerBuilding(int level)
	{
		return UPGRADE_POWER_BUILDING[level % UPGRADE_POWER_BUILDING.Length];
	}

	public float UpgradeCostFactorGoldBuildings
	{
		get
		{
			return 0.55f;
		}
	}

	public float UpgradeCostPerCitizen
	{
		get
		{
			return 1000.0f;
		}
	}

	public float UpgradeCostPerHappiness
	{
		get
		{
			return 1000.0f;
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// The game state of the island (on /Island): typed views of its keys (Level, Balance, Housing, Jobs,
/// Population, Employees, Happiness, Power, PowerNeeded, MinutesPlayed), the level table, earning and
/// spending, and the city's figures from its constructed buildings.
/// </summary>
public class CIGGameState : GameState {
	public const decimal StartCash = 30000M;
	public const decimal StartGold = 20M;

	/// <summary>
	/// XP needed to reach level 1, 2, ...; every fifth level rewards gold, the others cash.
	/// </summary>
	static readonly long[] LevelXP = { 0, 10, 30, 60, 100, 150, 220, 300, 400, 520, 660, 820, 1000, 1200, 1450, 1750, 2100, 2500, 3000, 3600 };

	List<CIGLevel> levels;
	float secondsPlayed;

	public int Level { get { return GetValue("Level", 1); } }

	public Currencies Balance {
		get { return GetValue("Balance", new Currencies("Cash", StartCash) + new Currencies("Gold", StartGold)); }
	}

	public int Housing { get { return GetValue("Housing", 0); } }
	public int Jobs { get { return GetValue("Jobs", 0); } }
	public int Population { get { return GetValue("Population", 0); } }
	public int Employees { get { return GetValue("Employees", 0); } }
	public int Happiness { get { return GetValue("Happiness", 0); } }
	public int Power { get { return GetValue("Power", 0); } }
	public int PowerNeeded { get { return GetValue("PowerNeeded", 0); } }
	public long TotalMinutesPlayed { get { return GetValue("MinutesPlayed", 0L); } }

	public List<CIGLevel> Levels {
		get {
			if (levels == null) {
				levels = new List<CIGLevel>();
				for (int i = 0; i < LevelXP.Length; i++) {
					int level = i + 1;
					levels.Add(new CIGLevel(LevelXP[i], level % 5 == 0 ? new Currencies("Gold", level / 5) : new Currencies("Cash", 1000 * level)));
				}
			}
			return levels;
		}
	}

	/// <summary>
	/// The part of the way from this level's XP to the next level's, 0 to 1 (1 at the last level).
	/// </summary>
	public float LevelProgress {
		get {
			int level = Level;
			if (level >= Levels.Count) {
				return 1f;
			}
			decimal from = Levels[level - 1].XP;
			decimal to = Levels[level].XP;
			return (float)((Balance.GetValue("XP") - from) / (to - from));
		}
	}

	public Currencies CalculateProfitPerHour() {
		int profit = 0;
		foreach (CIGBuilding building in GetComponent<IsometricIsland>().grid.Buildings) {
			if (building.IsConstructed) {
				profit += building.ProfitPerHour;
			}
		}
		return new Currencies("Cash", profit);
	}

	/// <summary>
	/// XP past the next level's need raises the level (one at a time), earns that level's reward and
	/// requests the level-up popup.
	/// </summary>
	public void EarnCurrencies(Currencies currencies) {
		SetValue("Balance", Balance + currencies);
		int level = Level;
		while (level < Levels.Count && Balance.GetValue("XP") >= Levels[level].XP) {
			level++;
			SetValue("Level", level);
			SetValue("Balance", Balance + Levels[level - 1].Reward);
			int reached = level;
			SingletonMonobehaviour<PopupManager>.Instance.RequestPopup<LevelUpPopupState>(popup => {
				popup.UpdateElements(reached);
			}, false);
		}
	}

	/// <summary>
	/// Spends the cost when the balance covers it; when allowed, gold covers missing cash at
	/// CIGVariables.TranslateCashToGold. When short, the callback gets (false, null), an info popup says
	/// what is missing, and the answer is false.
	/// </summary>
	public bool SpendCurrencies(Currencies cost, bool enableGoldAsAlternativeForCash, Action<bool, Currencies> callback) {
		Currencies balance = Balance;
		Currencies spent = cost;
		decimal missingCash = cost.GetValue("Cash") - balance.GetValue("Cash");
		if (enableGoldAsAlternativeForCash && missingCash > 0) {
			decimal gold = SingletonMonobehaviour<CIGVariables>.Instance.TranslateCashToGold(missingCash);
			spent = cost - new Currencies("Cash", missingCash) + new Currencies("Gold", gold);
		}
		if (!(balance >= spent)) {
			Currencies missing = new Currencies();
			foreach (string key in spent.Keys) {
				if (spent.GetValue(key) > balance.GetValue(key)) {
					missing = missing + new Currencies(key, spent.GetValue(key) - balance.GetValue(key));
				}
			}
			if (callback != null) {
				callback(false, null);
			}
			SingletonMonobehaviour<PopupManager>.Instance.ShowInfoPopup(Localization.Get("not_enough_currency"),
				string.Format(Localization.Get("not_enough_currency_body"), CIGUtilities.LocalizedString(missing)));
			return false;
		}
		SetValue("Balance", balance - spent);
		if (callback != null) {
			callback(true, spent);
		}
		return true;
	}

	/// <summary>
	/// The city's figures from the constructed buildings: Population = Housing, Employees =
	/// min(Population, Jobs). Rises of Population and Employees add to their achievements.
	/// </summary>
	public void UpdateCityFigures() {
		int housing = 0, jobs = 0, happiness = 0, power = 0, powerNeeded = 0;
		foreach (CIGBuilding building in GetComponent<IsometricIsland>().grid.Buildings) {
			if (building.IsConstructed) {
				housing += building.Housing;
				jobs += building.Jobs;
				happiness += building.Happiness;
				power += building.Power;
				powerNeeded += building.PowerNeeded;
			}
		}
		int oldPopulation = Population;
		int oldEmployees = Employees;
		SetValue("Housing", housing);
		SetValue("Jobs", jobs);
		SetValue("Population", housing);
		SetValue("Employees", Math.Min(housing, jobs));
		SetValue("Happiness", happiness);
		SetValue("PowerNeeded", powerNeeded);
		SetValue("Power", power);

		CIGAchievementManager achievements = GetComponent<CIGAchievementManager>();
		if (achievements != null) {
			if (Population > oldPopulation) {
				achievements.Population.Add(Population - oldPopulation);
			}
			if (Employees > oldEmployees) {
				achievements.Employees.Add(Employees - oldEmployees);
			}
		}
	}

	/// <summary>
	/// Counts the minutes of play; each adds to the MinutesPlayed achievement.
	/// </summary>
	void Update() {
		secondsPlayed += Time.deltaTime;
		while (secondsPlayed >= 60f) {
			secondsPlayed -= 60f;
			SetValue("MinutesPlayed", TotalMinutesPlayed + 1);
			CIGAchievementManager achievements = GetComponent<CIGAchievementManager>();
			if (achievements != null) {
				achievements.MinutesPlayed.Add(1);
			}
		}
	}
}

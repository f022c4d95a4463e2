/*
 * Drives the island scene through the actions a player would trigger (Click, Tap, Drag, Wait) and
 * checks the building states, balances, achievements and popups that result. Preview opens the
 * shop, buys a tile and returns the one building left in Preview state. Build confirms that
 * preview, waits out its construction and checks that it reached Normal, and most tests start from
 * one of these two. Expected balances are computed from CIGGameState.StartCash and StartGold, so
 * each test relies on the fixture starting at those figures. Prefab finds a building template by
 * name, so its price and texts can be checked without placing it.
 */
using System.Linq;

using UnityEngine;

using IXBERO.Core;
using LanvoRix;

using Xunit;

/// <summary>
/// The island and its buildings: placing, building, the building popup, expansions, level-ups, roads,
/// the exchange office and the economy rules (jobs J1, J4, J6, J7, J8, J10, J13, J18, J27).
/// </summary>
public class IslandTests : SceneFixture
{
	/// <summary>
	/// Looked up on every access, so it always reflects the manager the current scene holds.
	/// </summary>
	CIGAchievementManager Achievements { get { return Find<CIGAchievementManager>(); } }

	CIGBuilding Prefab(string name)
	{
		// Single throws when no template or more than one template has the name, so a renamed or
		// duplicated prefab fails the test at once.
		return SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings.Single(b => b.name == name);
	}

	/// <summary>
	/// Buys the shop tab's tile at index: the preview stands on the island, the HUD asks to confirm.
	/// </summary>
	CIGBuilding Preview(CIGEnums.ShopType tab, int index)
	{
		// Clears any popup left open, such as a level-up popup, so the HUD is on top and the shop
		// button can be clicked.
		CloseAllPopups();
		Click("OpenShopPopup");
		Click("OpenShop", tab);
		Click("ClickItem", index);
		Click("BuyBuilding");
		OnTop<HUDConfirmState>();
		// Only active children are searched, and Single needs exactly one building in Preview
		// state, so a second unconfirmed preview would make it throw.
		return Find<CityIsland>().GetComponentsInChildren<CIGBuilding>(false).Single(b => b.state == BuildingState.Preview);
	}

	CIGBuilding Build(CIGEnums.ShopType tab, int index)
	{
		CIGBuilding building = Preview(tab, index);
		Click("OKClicked");
		// The house shows 10s of construction left in the building popup, so 11 seconds lets it
		// finish.
		Wait(11f);
		// Finishing a building can raise the player's level, as the first house does, so the
		// level-up popup is closed before returning.
		CloseAllPopups();
		Assert.Equal(BuildingState.Normal, building.state);
		return building;
	}

	// J6, J1
	[Fact]
	public void BoughtHouseIsPlacedBuiltAndCountedOnTheHud()
	{
		CIGBuilding house = Preview(CIGEnums.ShopType.shop_residential, 0);
		Vector3 start = house.transform.localPosition;
		Drag("House", 3f, 4f);
		// The local position must shift by exactly the drag amounts, 3 on x and 4 on y.
		Assert.Equal(start.x + 3f, house.transform.localPosition.x);
		Assert.Equal(start.y + 4f, house.transform.localPosition.y);

		Click("OKClicked");
		OnTop<HUDState>();
		Assert.Equal(BuildingState.Constructing, house.state);
		// The house's 1000 cash is taken when placement is confirmed, while population stays 0
		// until construction ends.
		Assert.Equal(CIGGameState.StartCash - 1000, Balance("Cash"));
		Assert.Equal(0, Game.Population);

		Wait(11f);
		Assert.Equal(BuildingState.Normal, house.state);
		// The finished house adds 20 population and 5 power demand, counts as the first building
		// and lifts the player to level 2, whose popup is then on top.
		Assert.Equal(20, Game.Population);
		Assert.Equal(5, Game.PowerNeeded);
		Assert.Equal(1, Achievements.Buildings.Value);
		Assert.Equal(2, Game.Level);
		OnTop<LevelUpPopupState>();
		Assert.Contains("20 / 20", Screen());
		Assert.Contains(string.Format("{0} 2 (", Localization.Get("level")), Screen());
	}

	// J4
	[Fact]
	public void FlipMirrorsAndStaysCancelRemovesThePreviewAndPutsAMovedBuildingBack()
	{
		CIGBuilding preview = Preview(CIGEnums.ShopType.shop_residential, 0);
		Click("FlipClicked");
		OnTop<HUDConfirmState>();
		// Flipping mirrors the preview by setting its x scale to -1 and leaves the confirm HUD in
		// place.
		Assert.Equal(-1f, preview.transform.localScale.x);
		Click("CancelClicked");
		OnTop<HUDState>();
		// Unity's overloaded == treats a destroyed object as null, so this checks that the preview
		// was destroyed; Assert.Null would not see that.
		Assert.True(preview == null);
		Assert.Empty(Find<IsometricIsland>().grid.Buildings);
		// Nothing is charged for a preview until OK, so cancelling leaves the starting cash
		// untouched.
		Assert.Equal(CIGGameState.StartCash, Balance("Cash"));

		CIGBuilding house = Build(CIGEnums.ShopType.shop_residential, 0);
		Vector3 place = house.transform.localPosition;
		Tap("House");
		Click("RelocateBuilding");
		OnTop<HUDConfirmState>();
		Assert.Equal(BuildingState.Moving, house.state);
		Drag("House", 5f, 0f);
		Click("CancelClicked");
		// Cancelling a move puts the building back at the position it had before the drag and
		// returns it to Normal.
		Assert.Equal(place.x, house.transform.localPosition.x);
		Assert.Equal(BuildingState.Normal, house.state);

		Tap("House");
		Click("RelocateBuilding");
		Drag("House", 5f, 0f);
		Click("OKClicked");
		OnTop<HUDState>();
		Assert.Equal(place.x + 5f, house.transform.localPosition.x);
		Assert.Equal(BuildingState.Normal, house.state);
		// Moving a finished building leaves the population at 20, so the house is not counted
		// twice.
		Assert.Equal(20, Game.Population);
	}

	// J4: a placement the balance does not cover is dropped and the HUD says why
	[Fact]
	public void PlacementShortOfCashIsDroppedWithAnInfoPopup()
	{
		CIGBuilding house = Preview(CIGEnums.ShopType.shop_residential, 0);
		// Leaves 500 cash, half of the house's 1000 price; the popup body names the 500 that is
		// missing (1000 - 500).
		Game.SpendCurrencies(new Currencies("Cash", CIGGameState.StartCash - 500), false, null);
		Click("OKClicked");
		// A confirmed placement that the balance cannot pay for destroys the preview instead of
		// keeping it.
		Assert.True(house == null);
		OnTop<GenericPopupState>();
		Assert.Contains(Localization.Get("not_enough_currency"), Screen());
		Assert.Contains(string.Format(Localization.Get("not_enough_currency_body"), "500 " + Localization.Get("cash")), Screen());
		Assert.Equal(500m, Balance("Cash"));
	}

	// J7
	[Fact]
	public void BuildingPopupSpeedsUpAndDemolishes()
	{
		CIGBuilding house = Preview(CIGEnums.ShopType.shop_residential, 0);
		Click("OKClicked");
		Tap("House");
		OnTop<BuildingPopupState>();
		Assert.Contains(string.Format(Localization.Get("construction_time_left"), "10s"), Screen());
		// Ten seconds of construction cost 1 gold, in line with the gold speedup theory below.
		Click("SpeedupGold");
		Assert.Equal(BuildingState.Normal, house.state);
		Assert.Equal(CIGGameState.StartGold - 1, Balance("Gold"));
		CloseAllPopups();

		Tap("House");
		Assert.Contains(string.Format(Localization.Get("housing_points"), 20), Screen());
		Click("DestroyBuilding");
		OnTop<GenericPopupState>();
		// Demolition only starts after the generic popup's green button, and the population drops
		// to 0 as soon as it does.
		Click("GreenButton");
		Assert.Equal(BuildingState.Demolishing, house.state);
		Assert.Equal(0, Game.Population);

		decimal cash = Balance("Cash");
		Tap("House");
		Click("SpeedupCash");
		// Speeding up the demolition with cash costs 750, the lowest cash price; once done, the
		// house is gone and the grid is empty.
		Assert.Equal(cash - 750, Balance("Cash"));
		Assert.True(house == null);
		Assert.Empty(Find<IsometricIsland>().grid.Buildings);
	}

	// J7: StartDestroying, then a tapped building is demolished without a popup
	[Fact]
	public void WhileDestroyingATappedBuildingIsDemolished()
	{
		CIGBuilding house = Build(CIGEnums.ShopType.shop_residential, 0);
		Click("StartDestroying");
		OnTop<HUDConfirmState>();
		// In destroying mode a tap starts demolition at once, with no building popup.
		Tap("House");
		Assert.Null(Host.Popup());
		Assert.Equal(BuildingState.Demolishing, house.state);
		Click("OKClicked");
		// OK ends the mode, and the demolition is over within 6 seconds.
		Wait(6f);
		Assert.True(house == null);
		// After the mode ends, taps act normally again, and the expansion sign opens its purchase
		// popup.
		Tap("ExpansionSign0");
		OnTop<BuyExpansionPopupState>();
	}

	// J7: the upgrade raises the figures; it waits for the player's level and the cash
	[Fact]
	public void UpgradeRaisesTheFiguresAndSaysWhyItCannotStart()
	{
		Build(CIGEnums.ShopType.shop_residential, 0);
		CIGBuilding apartments = Build(CIGEnums.ShopType.shop_residential, 1);
		// Building the house and the apartments takes the player to level 3.
		Assert.Equal(3, Game.Level);
		UpgradableBuilding upgradable = apartments.GetComponent<UpgradableBuilding>();
		Assert.False(apartments.GetComponent<ActivatableBuilding>().Activated);
		Assert.Equal(30000m, upgradable.UpgradeCost.GetValue("Cash"));
		// Tops the balance up to exactly the 30000 upgrade cost, so the upgrade leaves 0 cash and
		// the next one fails for lack of cash.
		Game.EarnCurrencies(new Currencies("Cash", 30000m - Balance("Cash")));

		Tap("Apartments");
		Click("UpgradeBuilding");
		Assert.True(upgradable.IsUpgrading);
		Assert.Equal(0m, Balance("Cash"));
		Tap("Apartments");
		Click("SpeedupGold");
		Assert.Equal(2, upgradable.level);
		Assert.True(apartments.GetComponent<ActivatableBuilding>().Activated);
		// Before the upgrade the house's 20 and the apartments' 60 make 80. Level 2 replaces the
		// 60 with 90, which gives 110.
		Assert.Equal(80 - 60 + 90, Game.Population);
		Assert.Equal(1, Achievements.Upgrades.Value);
		CloseAllPopups();

		Tap("Apartments");
		Click("UpgradeBuilding");
		// With 0 cash the upgrade does not start, and the not-enough-currency popup explains why.
		Assert.False(upgradable.IsUpgrading);
		OnTop<GenericPopupState>();
		Assert.Contains(Localization.Get("not_enough_currency"), Screen());
		CloseAllPopups();

		// Setting level 3 by hand makes the next upgrade need player level 4, which is above the
		// player's 3, so the popup names level 4.
		upgradable.level = 3;
		Tap("Apartments");
		Click("UpgradeBuilding");
		OnTop<GenericPopupState>();
		Assert.Contains(string.Format(Localization.Get("upgrade_player_level"), 4), Screen());
	}

	// J8
	[Fact]
	public void ExpansionsAreBoughtWithCashOrGoldAtARisingPrice()
	{
		Tap("ExpansionSign");
		OnTop<BuyExpansionPopupState>();
		Assert.Contains("15,000", Screen());
		// Click passes back the result of the invoked action, here whether the purchase went
		// through.
		Assert.Equal(true, Click("BuyWith", "Cash"));
		Assert.Equal(CIGGameState.StartCash - 15000, Balance("Cash"));
		Assert.Equal(1, Achievements.Expansions.Value);

		CIGExpansions.ExpansionBlock next = Host.Find("ExpansionSign").GetComponent<CIGExpansions.ExpansionBlock>();
		Assert.Equal("ExpansionSign1", next.name);
		// Each purchase raises the price by a quarter: 15000 × 1.25 = 18750, then 18750 × 1.25 =
		// 23437.5, which is checked as 23438. The gold price stays at 1.
		Assert.Equal(18750m, next.CalculatePrice().GetValue("Cash"));
		Assert.Equal(1m, next.CalculatePrice().GetValue("Gold"));
		Tap("ExpansionSign");
		// The cash left after the first purchase does not cover 18750, so BuyWith returns false,
		// the block stays locked and a popup explains why.
		Assert.Equal(false, Click("BuyWith", "Cash"));
		Assert.False(next.Unlocked);
		OnTop<GenericPopupState>();
		CloseAllPopups();

		Tap("ExpansionSign");
		Assert.Equal(true, Click("BuyWith", "Gold"));
		Assert.True(next.Unlocked);
		Assert.Equal(CIGGameState.StartGold - 1, Balance("Gold"));
		Assert.Equal(2, Achievements.Expansions.Value);
		Assert.Equal(23438m, Host.Find("ExpansionSign").GetComponent<CIGExpansions.ExpansionBlock>().CalculatePrice().GetValue("Cash"));
	}

	// J10
	[Fact]
	public void EachLevelReachedEarnsItsRewardAndShowsItsPopup()
	{
		// 60 XP lifts the player from level 1 straight to 4. Each level passed pays its reward of
		// 2000, 3000 and 4000 cash, and progress is back to 0 at the threshold.
		Game.EarnCurrencies(new Currencies("XP", 60));
		Assert.Equal(4, Game.Level);
		Assert.Equal(CIGGameState.StartCash + 2000 + 3000 + 4000, Balance("Cash"));
		Assert.Equal(0f, Game.LevelProgress);

		// Each level queues its own popup, in order: level 2 with apartments and shop, level 3
		// with the school, level 4 with its cash reward.
		OnTop<LevelUpPopupState>();
		Assert.Contains(Localization.Get("building_apartments"), Screen());
		Assert.Contains(Localization.Get("building_shop"), Screen());
		Click("ClosePopup");
		Assert.Contains(Localization.Get("building_school"), Screen());
		Click("ClosePopup");
		Assert.Contains("4,000 " + Localization.Get("cash") + "!", Screen());
		Click("ClosePopup");

		// LevelProgress is the share of the current level already covered. The further 25 XP
		// reaches the next level, which pays 1 gold and shows the villa.
		Game.EarnCurrencies(new Currencies("XP", 65));
		Assert.Equal(0.5f, Game.LevelProgress);
		Game.EarnCurrencies(new Currencies("XP", 25));
		Assert.Equal(CIGGameState.StartGold + 1, Balance("Gold"));
		Assert.Contains(Localization.Get("building_villa"), Screen());
	}

	// J13
	[Fact]
	public void RoadPieceIsPlacedOnOkAndIsNoBuildingForTheAchievement()
	{
		Click("OpenRoadSelectionPopup");
		OnTop<RoadSelectionPopupState>();
		Click("RoadClicked");
		OnTop<HUDConfirmState>();
		Click("OKClicked");
		// A road piece costs 20 cash and is finished within 2 seconds, and it does not count
		// toward the buildings achievement.
		Assert.Equal(CIGGameState.StartCash - 20, Balance("Cash"));
		Wait(2f);
		Assert.Equal(BuildingState.Normal, Host.Find("Road(Clone)").GetComponent<CIGBuilding>().state);
		Assert.Equal(0, Achievements.Buildings.Value);
	}

	// J18
	[Fact]
	public void ExchangeOfficeShowsItsDeals()
	{
		Build(CIGEnums.ShopType.shop_community, 0);
		Tap("ExchangeOffice");
		OnTop<CurrencyExchangeOfficePopupState>();
		// The office's deal offers 5 diamonds for 100,000 cash, with the number written with a
		// thousands separator.
		Assert.Contains(string.Format(Localization.Get("exchange_deal"), "5 " + Localization.Get("diamonds"), "100,000 " + Localization.Get("cash")), Screen());
	}

	// J27
	[Theory]
	[InlineData(61.5f, 1)]
	[InlineData(15 * 60f + 0.5f, 1)]
	[InlineData(50 * 60f + 0.5f, 2)]
	[InlineData(120 * 60f + 0.5f, 3)]
	public void GoldSpeedupCostsOneGoldPerFullFiftyMinutesPlusOne(float seconds, int gold)
	{
		// Each case sits just past a boundary. 61.5 s and 15 min cost 1, just over 50 min costs 2,
		// and just over 120 min costs 3: two full 50-minute spans plus one.
		CIGBuilding house = Preview(CIGEnums.ShopType.shop_residential, 0);
		// The duration is set on the preview before OK, so the building is constructed with it.
		house.constructionDuration = seconds;
		Click("OKClicked");
		Tap("House");
		Click("SpeedupGold");
		Assert.Equal(CIGGameState.StartGold - gold, Balance("Gold"));
		Assert.Equal(BuildingState.Normal, house.state);
	}

	// J27: a tenth of the hourly profit (at least 10000) for the time left, at least one minute and 750
	[Theory]
	[InlineData(30f, 750)]
	[InlineData(3600f + 0.1f, 1000)]
	[InlineData(4 * 3600f + 0.1f, 4000)]
	public void CashSpeedupCostsATenthOfTheHourlyProfit(float seconds, int cash)
	{
		// Worked cases at a 10000 hourly profit, a tenth of which is 1000 per hour. 30 s counts as
		// one minute and hits the 750 floor; 1 hour costs 1000; 4 hours cost 4000.
		CIGBuilding house = Preview(CIGEnums.ShopType.shop_residential, 0);
		house.constructionDuration = seconds;
		house.xp = 0;
		Click("OKClicked");
		Tap("House");
		decimal before = Balance("Cash");
		Click("SpeedupCash");
		// Rounded because the decimal cost difference may carry a fraction.
		Assert.Equal(cash, (int)System.Math.Round(before - Balance("Cash")));
	}

	// J27
	[Fact]
	public void DecorationAndPowerTextsAndGoldPrices()
	{
		CIGBuilding park = Preview(CIGEnums.ShopType.shop_decorations, 0);
		Click("OKClicked");
		bool refresh, speedup;
		// While the park is under construction, its info text ends with the happiness line and
		// both out flags are true.
		Assert.EndsWith("\n" + string.Format(Localization.Get("happiness_points"), 20), park.InfoText(out refresh, out speedup));
		Assert.True(refresh && speedup);
		Wait(11f);
		// Once the park is built, the text is the happiness line alone, and the city's happiness
		// rises to 20.
		Assert.Equal(string.Format(Localization.Get("happiness_points"), 20), park.InfoText(out refresh, out speedup));
		Assert.Equal(20, Game.Happiness);

		// 4 gold plus at least 1 for its happiness (50 * 750 cash is 1 gold)
		Assert.Equal(5m, Prefab("Statue").PurchasePrice.GetValue("Gold"));
		CIGBuilding hydro = Prefab("HydroStation");
		// A prefab's info text is its description followed by the power it makes, here 150.
		Assert.Equal(Localization.Get("hydrostation_description") + "\n" + string.Format(Localization.Get("power_made"), 150),
			hydro.InfoText(out refresh, out speedup));
	}
}

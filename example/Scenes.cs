/*
 * Builds the game's objects for each scene name when SceneManager loads that scene. Host finds the
 * Game scene's parts by the root names "/HUD", "/Popups" and "/Island", so those names must stay
 * as they are. Each state machine gets one child object per state, holding both the state and its
 * view. Building and road prefabs are made inactive and handed to the components that place them.
 */
using System;
using System.Reflection;

using UnityEngine;
using UnityEngine.SceneManagement;

using IXBERO.Core;
using LanvoRix;
using CrossSelling;
using CrossSelling.UI.GameList;

/// <summary>
/// The game's two scenes as the engine's scene files hold them: the objects, their components and the
/// fields the scene sets, registered with the engine stand-in's SceneManager.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Program first loads "LoadingScreen" by this name, so each name must match the string
		// given to SceneManager.LoadScene.
		SceneManager.Register("LoadingScreen", LoadingScreen);
		SceneManager.Register("Game", Game);
	}

	static void LoadingScreen()
	{
		new GameObject("LoadingScreen", typeof(CIGLoadingScreen));
	}

	static void Game()
	{
		// These components share the one /Island object, so GetComponent on /Island finds each of
		// them, as CIGCityAdvisor and Host.AppendIsland rely on.
		new GameObject("Island", typeof(CIGGameState), typeof(IsometricIsland), typeof(CityIsland), typeof(CIGExpansions),
			typeof(CIGTutorialManager), typeof(CIGSaleManager), typeof(CIGAchievementManager));

		GameObject hud = new GameObject("HUD", typeof(FiniteStateMachine));
		// Host.LoadScene keeps running frames until this machine has a current state, so the start
		// state decides when loading counts as done.
		hud.GetComponent<FiniteStateMachine>().startState = Child<HUDState>(hud, typeof(HUDView));
		Child<HUDConfirmState>(hud, typeof(HUDConfirmView));

		// Host.Popup reports this machine's current state only while its view is open;
		// PopupManager sits on the same object.
		GameObject popups = new GameObject("Popups", typeof(PopupManager), typeof(FiniteStateMachine));
		Child<AchievementPopupState>(popups, typeof(AchievementPopupView));
		Child<AchievementsListPopupState>(popups, typeof(AchievementsListPopupView));
		Child<BuildingPopupState>(popups, typeof(BuildingPopupView));
		Child<BuyBuildingPopupState>(popups, typeof(BuyBuildingPopupView));
		Child<BuyExpansionPopupState>(popups, typeof(BuyExpansionPopupView));
		Child<CurrencyExchangeOfficePopupState>(popups, typeof(CurrencyExchangeOfficePopupView));
		Child<GenericPopupState>(popups, typeof(GenericPopupView));
		Child<LanguagePopupState>(popups, typeof(LanguagePopupView));
		Child<LeaderboardsPopupState>(popups, typeof(LeaderboardsPopupView));
		Child<LevelUpPopupState>(popups, typeof(LevelUpPopupView));
		Child<ReceiveRewardPopupState>(popups, typeof(ReceiveRewardPopupView));
		Child<SettingsPopupState>(popups, typeof(SettingsPopupView));
		Child<ShopPopupState>(popups, typeof(ShopPopupView));
		Child<SocialPopupState>(popups, typeof(SocialPopupView));
		Child<SpeedupPopupState>(popups, typeof(SpeedupPopupView));
		Child<SSPCreatePopupState>(popups, typeof(SSPCreatePopupView));
		Child<SSPLoginPopupState>(popups, typeof(SSPLoginPopupView));
		OtherGames(Child<OtherGamesPopupState>(popups, typeof(OtherGamesPopupView)));

		// The road-selection popup takes a prefab per kind of road, each with its own cash price:
		// a road costs 20 and a rail 100.
		RoadSelectionPopupState roads = Child<RoadSelectionPopupState>(popups, typeof(RoadSelectionPopupView));
		roads.roadPrefab = Road("Road", 20);
		roads.walkwayPrefab = Road("Walkway", 10);
		roads.riverPrefab = Road("River", 50);
		roads.railPrefab = Road("Rail", 100);

		new GameObject("CrossSellManager", typeof(CrossSellManager));
		new GameObject("CIGQuanoTroServices", typeof(CIGQuanoTroServices));
		Buildings(new GameObject("CIGGameStats", typeof(CIGGameStats)).GetComponent<CIGGameStats>());
	}

	/// <summary>
	/// A state object under the machine, named after the state, with its view beside it.
	/// </summary>
	static T Child<T>(GameObject machine, Type view) where T : State
	{
		// The object is named after the state type, for example "ShopPopupState", and carries the
		// state and the view together.
		GameObject go = new GameObject(typeof(T).Name, typeof(T), view);
		// Parenting under the machine object puts every state of a machine below that machine's
		// root.
		go.transform.SetParent(machine.transform);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// The list's grid lies in the popup's object; the item prefab is a label.
	/// </summary>
	static void OtherGames(OtherGamesPopupState popup)
	{
		GameObject grid = new GameObject("Grid", typeof(UIGrid));
		grid.transform.SetParent(popup.transform);
		// The item stays inactive as a prefab, and Host.Find and Host.Screen skip inactive
		// objects.
		GameObject item = new GameObject("OtherGameItem", typeof(UILabel), typeof(OtherGameItem));
		item.GetComponent<OtherGameItem>().label = item.GetComponent<UILabel>();
		item.SetActive(false);
		// These field names must match private fields declared on OtherGamesPopupState itself.
		Set(popup, "OtherGameItemPrefab", item);
		Set(popup, "Grid", grid.GetComponent<UIGrid>());
	}

	/// <summary>
	/// A serialized private field, as the scene file fills it.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		// GetField on the runtime type finds only fields of that type, not private fields of its
		// base classes; an unknown name returns null, so SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void Buildings(CIGGameStats stats)
	{
		// name, shop, unlock level, cash (0: gold), housing, jobs, profit, power made, power needed, happiness, XP
		stats.AllBuildings.Add(Prefab<CIGBuilding>("House", CIGEnums.ShopType.shop_residential, 1, 1000, 20, 0, 0, 0, 5, 0, 10));
		// A cash price of 0, as the Statue has, makes CIGBuilding.PurchasePrice ask for gold
		// instead of cash.
		stats.AllBuildings.Add(Prefab<CIGBuilding>("Apartments", CIGEnums.ShopType.shop_residential, 2, 4000, 60, 0, 0, 0, 15, 0, 30));
		stats.AllBuildings.Add(Prefab<CIGBuilding>("Villa", CIGEnums.ShopType.shop_residential, 5, 12000, 40, 0, 0, 0, 10, 5, 60));
		stats.AllBuildings.Add(Prefab<CIGBuilding>("Farm", CIGEnums.ShopType.shop_commercial, 1, 1500, 0, 15, 200, 0, 5, 0, 10));
		stats.AllBuildings.Add(Prefab<CIGBuilding>("Shop", CIGEnums.ShopType.shop_commercial, 2, 2500, 0, 25, 400, 0, 10, 0, 20));
		stats.AllBuildings.Add(Prefab<CIGBuilding>("School", CIGEnums.ShopType.shop_community, 3, 3000, 0, 10, 0, 0, 10, 20, 25));
		stats.AllBuildings.Add(Prefab<CIGCurrencyExchangeOffice>("ExchangeOffice", CIGEnums.ShopType.shop_community, 1, 2000, 0, 5, 0, 0, 5, 0, 15));
		stats.AllBuildings.Add(Prefab<CIGDecoration>("Park", CIGEnums.ShopType.shop_decorations, 1, 500, 0, 0, 0, 0, 0, 20, 5));
		stats.AllBuildings.Add(Prefab<CIGDecoration>("Statue", CIGEnums.ShopType.shop_decorations, 2, 0, 0, 0, 0, 0, 0, 50, 10));
		stats.AllBuildings.Add(Prefab<CIGBuilding>("PowerPlant", CIGEnums.ShopType.shop_power, 1, 3000, 0, 10, 0, 60, 0, 0, 20));
		stats.AllBuildings.Add(Prefab<CIGHydroStation>("HydroStation", CIGEnums.ShopType.shop_power, 2, 8000, 0, 5, 0, 150, 0, 0, 40));

		// The apartments can be upgraded and are activated by their first upgrade; the shop has a popup image.
		CIGBuilding apartments = stats.AllBuildings.Find(b => b.name == "Apartments");
		// Find matches by object name, the first argument to Prefab. With UpgradableBuilding
		// attached, Housing scales with the upgrade level, and Activated turns true once the level
		// passes 1.
		apartments.gameObject.AddComponent<UpgradableBuilding>();
		apartments.gameObject.AddComponent<ActivatableBuilding>();
		CIGBuilding shop = stats.AllBuildings.Find(b => b.name == "Shop");
		shop.gameObject.AddComponent<PopupImage>().sprite = new Sprite("Shop_popup", 300, 200);
	}

	static GameObject Road(string name, int cash)
	{
		// Shop type custom_list with buildable false gives the road a 1 s build, and its
		// completion adds nothing to the Buildings achievement.
		return Prefab<CIGBuilding>(name, CIGEnums.ShopType.custom_list, 1, cash, 0, 0, 0, 0, 0, 0, 0, false).gameObject;
	}

	/// <summary>
	/// An inactive building prefab with its sprite and collider.
	/// </summary>
	static T Prefab<T>(string name, CIGEnums.ShopType shop, int unlockLevel, int cash, int housing, int jobs, int profit,
		int powerMade, int powerNeeded, int happiness, int xp, bool buildable = true) where T : CIGBuilding
	{
		GameObject go = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider), typeof(T));
		// Inactive prefabs stay at the scene root without showing, and Host.Find skips them.
		go.SetActive(false);
		go.GetComponent<SpriteRenderer>().sprite = new Sprite(name, 128, 128);
		T building = go.GetComponent<T>();
		// The key is the lowercased name, so "HydroStation" becomes "building_hydrostation".
		building.localizationKey = "building_" + name.ToLowerInvariant();
		building.shopType = shop;
		building.unlockLevel = unlockLevel;
		building.cashPrice = cash;
		building.housing = housing;
		building.jobs = jobs;
		building.profitPerHour = profit;
		building.powerMade = powerMade;
		building.powerNeeded = powerNeeded;
		building.baseHappinessValue = happiness;
		building.xp = xp;
		building.buildable = buildable;
		// Shop buildings take 10 s to build and roads 1 s; demolishing takes 5 s for either.
		building.constructionDuration = buildable ? 10f : 1f;
		building.demolishDuration = 5f;
		return building;
	}
}

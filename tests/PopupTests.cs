/*
 * Tests the HUD buttons, shop tabs, store and diamond purchases, settings, the popup queue and the
 * city advisor. It invokes named actions and reads Screen(), where list lines are indented by two
 * spaces and buttons appear as bracketed action names. Build buys and completes a building without
 * checking it; Advice opens the advisor, reads its text, closes it and maps the text back to an
 * advice name. Tests that change shared state (settings, language, the registered IAP service) put
 * it back in finally blocks, so later tests start from the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

using IXBERO.Core;
using LanvoRix;

using Xunit;

public class PopupTests : SceneFixture
{
	/// <summary>
	/// Fetched from the singleton on each access rather than stored.
	/// </summary>
	PopupManager Popups { get { return SingletonMonobehaviour<PopupManager>.Instance; } }

	/// <summary>
	/// Buys the shop tab's tile at index, places it and waits until it is built.
	/// </summary>
	void Build(CIGEnums.ShopType tab, int index)
	{
		CloseAllPopups();
		Click("OpenShopPopup");
		Click("OpenShop", tab);
		Click("ClickItem", index);
		Click("BuyBuilding");
		// No OnTop check here, so a wrong step only shows up in the assertions of the calling
		// test.
		Click("OKClicked");
		Wait(11f);
		CloseAllPopups();
	}

	string Advice()
	{
		Click("OpenCityAdvisorPopup");
		OnTop<GenericPopupState>();
		string screen = Screen();
		// The green button closes the advice before the lookup, so the HUD is back on top when
		// Advice returns.
		Click("GreenButton");
		// The first advice in enum order whose localized text is on screen wins; null means none
		// matched.
		foreach (CIGEnums.AdviceType advice in Enum.GetValues(typeof(CIGEnums.AdviceType)))
		{
			if (screen.Contains(Localization.Get("advice_" + advice)))
			{
				return advice.ToString();
			}
		}
		return null;
	}

	// J2
	[Fact]
	public void HudButtonsOpenTheirPopupsAndSetTheirFlags()
	{
		Click("OpenShopPopup");
		OnTop<ShopPopupState>();
		// The shop opens on the commercial tab, whose title appears as an indented line.
		Assert.Contains("  " + Localization.Get("shop_commercial") + "\n", Screen());
		Click("ClosePopup");

		// Each entry names the action, its arguments and the popup type expected on top; the loop
		// closes each popup and checks that the HUD is back on top.
		var buttons = new (string method, object[] args, Type popup)[] {
			("OpenCurrencyPopup", new object[0], typeof(ShopPopupState)),
			("OpenCurrencyPopupAndSnapToDiamondPacks", new object[0], typeof(ShopPopupState)),
			("OpenRewardsPopup", new object[0], typeof(AchievementsListPopupState)),
			("OpenLeaderboardsPopup", new object[0], typeof(LeaderboardsPopupState)),
			("OpenSocialPopup", new object[0], typeof(SocialPopupState)),
			("OpenSettingsPopup", new object[0], typeof(SettingsPopupState)),
			("OpenRoadSelectionPopup", new object[0], typeof(RoadSelectionPopupState)),
			("OpenSalePopup", new object[0], typeof(ShopPopupState)),
			("OpenAchievementPopup", new object[] { "Buildings" }, typeof(AchievementPopupState)),
			("SpeedUpTime", new object[0], typeof(SpeedupPopupState)),
			("OpenCityAdvisorPopup", new object[0], typeof(GenericPopupState)),
		};
		foreach (var button in buttons)
		{
			Click(button.method, button.args);
			// The failure message names the popup that actually opened.
			Assert.True(button.popup == Top.GetType(), button.method + " opened " + Top.GetType().Name);
			if (button.method == "OpenSalePopup")
			{
				Assert.Contains("  " + Localization.Get("shop_currencies") + "\n", Screen());
			}
			Click("ClosePopup");
			Assert.IsType<HUDState>(Top);
		}

		// Opening the time warp, social and advisor popups sets stored flags, which are read here
		// with false as the default.
		Assert.True(Game.GetValue("timewarpClicked", false));
		Assert.True(Game.GetValue("socialPopupOpened", false));
		Assert.True(Game.GetValue("cityAdvisorOpened", false));
	}

	// J3
	[Fact]
	public void HudTogglesLinksTutorialAndEscape()
	{
		IsometricIsland island = Find<IsometricIsland>();
		Click("ToggleBuildingsHidden");
		Assert.True(island.builder.tilesHidden);
		Click("ToggleBuildingsHidden");
		Assert.False(island.builder.tilesHidden);

		bool levelIconsHidden = UpgradableBuilding.LevelIconsHidden;
		Click("ToggleUpgradeLevelView");
		// The flag is static and lasts across tests, so it is compared with its starting value
		// rather than a fixed one.
		Assert.NotEqual(levelIconsHidden, UpgradableBuilding.LevelIconsHidden);
		Click("ToggleUpgradeLevelView");
		Assert.Equal(levelIconsHidden, UpgradableBuilding.LevelIconsHidden);

		// Opening a link is only logged to the console, so the output is captured, and the finally
		// block restores it even if the click throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Click("OpenFacebook");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("[OpenURL] https://", output.ToString());

		CIGTutorialManager tutorial = Find<CIGTutorialManager>();
		Click("QuitTutorial");
		Click("RedButton");
		// The red button declines, so the tutorial keeps running and its quit button stays on
		// screen; the green button ends it.
		Assert.False(tutorial.IsFinished);
		Assert.Contains("[QuitTutorial]", Screen());
		Click("QuitTutorial");
		Click("GreenButton");
		Assert.True(tutorial.IsFinished);
		Assert.DoesNotContain("[QuitTutorial]", Screen());

		Player.PressKey(KeyCode.Escape);
		// The key press is only handled in a frame, so one frame runs before the quit request is
		// checked.
		Host.Frame();
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void TutorialFollowsTheBuildingsOfItsStep()
	{
		CIGTutorialManager tutorial = Find<CIGTutorialManager>();
		Build(CIGEnums.ShopType.shop_residential, 0);
		// Finishing the first house moves the tutorial to BuildFarm, and the first commercial tile
		// moves it on to BuildHouse.
		Assert.Equal(CIGTutorialState.BuildFarm, tutorial.state);
		Build(CIGEnums.ShopType.shop_commercial, 0);
		Assert.Equal(CIGTutorialState.BuildHouse, tutorial.state);

		Click("OpenShopPopup");
		// With the tutorial at BuildHouse, the shop opens on the residential tab.
		Assert.Contains("  " + Localization.Get("shop_residential") + "\n", Screen());
	}

	// J5
	[Fact]
	public void ShopTabsShowTilesAndABuildingTileOpensTheBuyPopup()
	{
		Click("OpenShopPopup");
		Click("OpenShop", "shop_residential");
		string screen = Screen();
		Assert.Contains(Localization.Get("building_house"), screen);
		Assert.Contains(Localization.Get("level") + " 2", screen);
		Assert.DoesNotContain(Localization.Get("building_farm"), screen);

		// Apartments (level 2) are locked: the tile has no button to press.
		Assert.DoesNotContain("[ClickItem 1]", screen);

		Click("ClickItem", 0);
		OnTop<BuyBuildingPopupState>();
		// The buy popup reads the building from a static field, which the tile's click sets.
		Assert.Equal("House", BuyBuildingPopupState.BuildingToBuy.name);

		Click("ClosePopup");
		Click("OpenCurrencyPopup");
		screen = Screen();
		Assert.Contains("  " + Localization.Get("free_gold") + "\n", screen);
		// The currency popup lists free gold, the store products with their prices and the diamond
		// packs; GoToDiamondPacks leaves out the free gold entry.
		Assert.Contains("  " + StoreProduct.All[0].FormattedPrice + "\n", screen);
		Assert.Contains("  " + CIGDiamondPack.All[0].Title + "\n", screen);

		Click("GoToDiamondPacks");
		screen = Screen();
		Assert.DoesNotContain("  " + Localization.Get("free_gold") + "\n", screen);
		Assert.Contains("  " + CIGDiamondPack.All[0].Title + "\n", screen);
	}

	[Fact]
	public void StoreProductsAreGrantedOnlyWhenPaid()
	{
		// The first purchase is expected to fail until Pays is set; the finally block registers a
		// fresh StoreBilling, so later tests do not see this one.
		StoreBilling billing = new StoreBilling();
		ServiceLocator.Register<IIAP>(billing);
		try
		{
			Click("OpenCurrencyPopup");
			int cashPack = StoreProduct.All.FindIndex(p => p.Sku == "cash_pack_1");
			decimal cash = Balance("Cash");

			Click("ClickItem", cashPack);
			Assert.Equal(cash, Balance("Cash"));
			OnTop<GenericPopupState>();
			Assert.Contains(Localization.Get("purchase_failed"), Screen());
			Click("GreenButton");

			billing.Pays = true;
			Click("OpenCurrencyPopup");
			Click("ClickItem", cashPack);
			// The paid cash pack adds 1,000,000, and the shop stays open after a successful
			// purchase.
			Assert.Equal(cash + 1000000, Balance("Cash"));
			OnTop<ShopPopupState>();

			// During a gold sale the pack holds twice its amount.
			StoreProduct goldPack = StoreProduct.All.Find(p => p.Sku == "gold_pack_1");
			decimal gold = Balance("Gold");
			Click("ClickItem", StoreProduct.All.IndexOf(goldPack));
			Assert.Equal(gold + (goldPack.IsSale() ? 30 : 15), Balance("Gold"));
		}
		finally
		{
			ServiceLocator.Register<IIAP>(new StoreBilling());
		}
	}

	[Fact]
	public void DiamondPacksTradeCashForGoldWhenTheCashSuffices()
	{
		Click("OpenCurrencyPopup");
		// Diamond packs follow the store products in the item indexes, and index
		// StoreProduct.All.Count belongs to another tile, so the first pack is one further on.
		int first = StoreProduct.All.Count + 1;
		decimal cash = Balance("Cash");
		decimal gold = Balance("Gold");

		Click("ClickItem", first);
		// The first pack trades 20000 cash for 1 gold.
		Assert.Equal(cash - 20000, Balance("Cash"));
		Assert.Equal(gold + 1, Balance("Gold"));

		// 100,000 cash for five: short, nothing changes; the message waits for the shop to close.
		Click("ClickItem", first + 1);
		Assert.Equal(cash - 20000, Balance("Cash"));
		Assert.Equal(gold + 1, Balance("Gold"));
		OnTop<ShopPopupState>();
		Click("ClosePopup");
		OnTop<GenericPopupState>();
	}

	// J11
	[Fact]
	public void SettingsTogglesChangeTheirButtons()
	{
		Click("OpenSettingsPopup");
		Assert.Contains(string.Format(Localization.Get("game_version"), CityIsland.VersionString), Screen());
		try
		{
			Assert.Contains(Localization.Get("option_music_on"), Screen());
			Click("ToggleMusic");
			Assert.Contains(Localization.Get("option_music_off"), Screen());
			Assert.False(CIGSettings.Instance.MusicEnabled);

			Click("ToggleSoundEffects");
			Assert.Contains(Localization.Get("option_sfx_off"), Screen());
			Click("ToggleNotifications");
			Assert.Contains(Localization.Get("option_push_notifications_off"), Screen());

			int changes = 0;
			// The handler counts ChristmasSettingChanged events and is removed right after the
			// click, so it does not outlive the test; one toggle must raise exactly one event.
			EventHandler counter = (sender, args) => changes++;
			CIGSettings.Instance.ChristmasSettingChanged += counter;
			Click("ToggleChristmas");
			CIGSettings.Instance.ChristmasSettingChanged -= counter;
			Assert.Equal(1, changes);
			Assert.False(CIGSettings.Instance.ChristmasSettingEnabled);
			Assert.False(CIGSettings.Instance.IsChristmas);
			Assert.Contains("christmas (dimmed)", Screen());
		}
		finally
		{
			// Puts every setting back to enabled, whether or not the assertions passed.
			CIGSettings.Instance.MusicEnabled = true;
			CIGSettings.Instance.SoundEffectsEnabled = true;
			CIGSettings.Instance.NotificationsEnabled = true;
			CIGSettings.Instance.ChristmasSettingEnabled = true;
		}
	}

	[Fact]
	public void NewGameAsksAndRestartsFromTheStartingFigures()
	{
		decimal startingCash = Balance("Cash");
		Game.EarnCurrencies(new Currencies("Cash", 500));

		Click("OpenSettingsPopup");
		Click("NewGame");
		Click("RedButton");
		// The red button cancels the new game, so the 500 earned is still there.
		Assert.Equal(startingCash + 500, Balance("Cash"));

		CIGGameState oldGame = Game;
		Click("OpenSettingsPopup");
		Click("NewGame");
		Click("GreenButton");
		// Starting a new game replaces the scene, so up to 10 frames run until a HUD exists and
		// Game is a different object.
		for (int i = 0; i < 10 && (Host.HUD() == null || Game == oldGame); i++)
		{
			Host.Frame();
		}
		Assert.NotSame(oldGame, Game);
		// The new game starts again from the starting cash, without the 500 earned.
		Assert.Equal(startingCash, Balance("Cash"));
		OnTop<HUDState>();

		// A listener of the old scene is dropped, not called.
		CIGSettings.Instance.ChristmasSettingEnabled = true;
	}

	// J12
	[Fact]
	public void ChosenLanguageTranslatesHudAndSettings()
	{
		try
		{
			Click("OpenSettingsPopup");
			Click("OpenLanguages");
			OnTop<LanguagePopupState>();
			// The language list shows one button per language, named by the language.
			Assert.Contains("[SelectLanguage Deutsch]", Screen());

			Click("SelectLanguage", "Deutsch");
			OnTop<SettingsPopupState>();
			Assert.Equal("Deutsch", CIGSettings.Instance.Language.Name);
			string screen = Screen();
			// After choosing German, the settings and the HUD show German texts and no English
			// cash label.
			Assert.Contains("Musik: an", screen);
			Assert.Contains("Geld: ", screen);
			Assert.DoesNotContain("Cash: ", screen);
		}
		finally
		{
			// English is restored even if an assertion fails, so other tests read English texts.
			CIGSettings.Instance.Language = new Language("English");
		}
	}

	// J16
	[Fact]
	public void GenericPopupRunsTheChosenActionThenTheCloseAction()
	{
		List<string> ran = new List<string>();
		// Each request queues a generic popup whose green, red and close actions record their
		// names in ran.
		Action<string> request = text => Popups.RequestFirstGenericPopup(null, "title", text, "yes", "no",
			() => ran.Add("green"), () => ran.Add("red"), () => ran.Add("close"));

		request("one");
		Assert.Contains("  one\n", Screen());
		Click("GreenButton");
		request("two");
		Click("RedButton");
		request("three");
		Click("ClosePopup");
		// Green and red each run their own action and then the close action, while the close
		// button runs only the close action.
		Assert.Equal(new[] { "green", "close", "red", "close", "close" }, ran);
		OnTop<HUDState>();
	}

	[Fact]
	public void QueuedPopupsWaitTheirTurn()
	{
		List<string> opened = new List<string>();
		Click("OpenSettingsPopup");
		// While the settings popup is open both requests wait: RequestFirstPopup goes to the front
		// of the queue and RequestPopup to the back, so speedup opens before social.
		Popups.RequestPopup<SocialPopupState>(s => opened.Add("social"), false);
		Popups.RequestFirstPopup<SpeedupPopupState>(s => opened.Add("speedup"));
		Assert.Empty(opened);

		Click("ClosePopup");
		OnTop<SpeedupPopupState>();

		// SuppressQueue keeps the queued social popup shut while every popup closes.
		Popups.SuppressQueue = true;
		Popups.CloseRecursive();
		Assert.Null(Host.Popup());
		// PopupsMayOpen false still holds it back after suppression ends; allowing popups again
		// opens it.
		Popups.PopupsMayOpen = false;
		Popups.SuppressQueue = false;
		Assert.Null(Host.Popup());
		Popups.PopupsMayOpen = true;
		OnTop<SocialPopupState>();
		Assert.Equal(new[] { "speedup", "social" }, opened);
	}

	// J17
	[Fact]
	public void OtherGamesListsEachOtherGameOnce()
	{
		List<CrossSelling.CrossSellItem> items = ServiceLocator.Find<CrossSelling.CrossSellManager>().Items;
		// One item for each game in the enum except CityIsland itself.
		Assert.Equal(Enum.GetValues(typeof(CIGEnums.ObneVexGame)).Length - 1, items.Count);
		Assert.DoesNotContain(items, item => item.Game == CIGEnums.ObneVexGame.CityIsland);

		// A second visit shows the list again, not twice.
		for (int visit = 0; visit < 2; visit++)
		{
			Click("OpenSettingsPopup");
			Click("OpenOtherGames");
			OnTop<OtherGamesPopupState>();
			// Assert.Single counts exact line matches, so a title listed twice on the second visit
			// fails the test.
			string[] lines = Screen().Split('\n');
			foreach (CrossSelling.CrossSellItem item in items)
			{
				Assert.Single(lines, "  " + item.Title);
			}
			Click("ClosePopup");
		}
	}

	// J19
	[Fact]
	public void AdvisorGivesTheFirstAdviceTheFiguresCallFor()
	{
		Assert.Equal("ContinueBuilding", Advice());
		Assert.True(Game.GetValue("cityAdvisorOpened", false));

		Build(CIGEnums.ShopType.shop_residential, 0);
		// After a house the advice turns to power, and after a power building it turns to
		// decorations.
		Assert.Equal("GeneratePower", Advice());

		Build(CIGEnums.ShopType.shop_power, 0);
		Assert.Equal("BuildDecorations", Advice());
	}
}

/*
 * Tests sales driven by server properties, the server's cash speedup factor and event tracking.
 * Each test sets the server properties first and then builds its own SceneFixture, so the new
 * scene starts from them. Tracker output is read from the console, which Tracked redirects while
 * an action runs. Dispose restores the console and clears the server properties, so the next test
 * starts without them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using LanvoRix;
using LanvoRix.Ads;
using LanvoRix.Tracking;

using Xunit;

public class SaleTrackingTests : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	public void Dispose()
	{
		Console.SetOut(console);
		GameServer.SetProperties(null);
	}

	static void Serve(string sale, string expires)
	{
		// The sale kinds are passed as the "sale" value; "sale_expires" is added only when an
		// expiry is given.
		Dictionary<string, string> properties = new Dictionary<string, string> { { "sale", sale } };
		if (expires != null)
		{
			properties["sale_expires"] = expires;
		}
		GameServer.SetProperties(properties);
	}

	static string In(TimeSpan time)
	{
		// A UTC timestamp offset by the given span; a negative span gives a time already past.
		return DateTime.UtcNow.Add(time).ToString("yyyy-MM-ddTHH:mm:ssZ");
	}

	/// <summary>
	/// The tracker lines logged while the action ran.
	/// </summary>
	List<string> Tracked(Action action)
	{
		// Clearing the builder means each call returns only the lines logged by its own action.
		log.GetStringBuilder().Clear();
		Console.SetOut(log);
		action();
		Console.SetOut(console);
		string[] trackers = { "[Adjust]", "[Google]", "[Facebook]", "[Tapjoy]" };
		// Keeps lines that start with one of the four tracker tags, with trailing whitespace such
		// as '\r' trimmed.
		return log.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => trackers.Any(l.StartsWith)).ToList();
	}

	[Fact]
	public void SaleShowsItsBadgeAndCountdownAndFollowsTheServer()
	{
		// 5.01 hours, so the countdown still reads 5h 00m once the scene is up.
		Serve("gold", In(TimeSpan.FromHours(5.01)));
		SceneFixture game = new SceneFixture();
		Assert.Contains("  sale_gold\n  5h 00m\n", game.Screen());

		Serve("gold,cash", null);
		// After 61 seconds of game time the manager has taken up the new properties: two sale
		// kinds show as sale_private with no countdown.
		game.Wait(61f);
		Assert.Contains("  sale_private\n", game.Screen());
		Assert.DoesNotContain("5h 00m", game.Screen());
	}

	[Fact]
	public void SaleEndsWhenItExpires()
	{
		Serve("cash", In(TimeSpan.FromSeconds(3)));
		SceneFixture game = new SceneFixture();
		CIGSaleManager sales = game.Find<CIGSaleManager>();
		List<CIGSaleManager.Sale> changes = new List<CIGSaleManager.Sale>();
		sales.SaleChanged += (oldSale, newSale) => changes.Add(newSale);
		Assert.True(sales.CurrentSale.Cash);

		// Expiry is checked against the wall clock, so the test really sleeps past it, then runs a
		// game second so the manager notices.
		Thread.Sleep(3100);
		game.Wait(1.1f);

		Assert.False(Assert.Single(changes).HasSale);
		Assert.DoesNotContain("sale_cash", game.Screen());
	}

	[Fact]
	public void ExpiredSaleOnTheServerIsNoSale()
	{
		Serve("expansions", In(TimeSpan.FromMinutes(-1)));
		SceneFixture game = new SceneFixture();

		CIGSaleManager.Sale sale = game.Find<CIGSaleManager>().CurrentSale;
		Assert.False(sale.HasSale || sale.Expansions);
		// With no sale, the expiration is DateTime.MaxValue.
		Assert.Equal(DateTime.MaxValue, sale.Expiration);
	}

	[Theory]
	[InlineData("50%", 2000)]
	[InlineData("150%", 6000)]
	[InlineData("75%", 4000)]
	public void ServersSpeedupFactorScalesTheCashSpeedup(string factor, int cash)
	{
		// "succf" is a percentage applied to the cash speedup: the 4-hour case costs 4000
		// unscaled, so 50% gives 2000 and 150% gives 6000.
		GameServer.SetProperties(new Dictionary<string, string> { { "succf", factor } });
		SceneFixture game = new SceneFixture();
		game.Click("OpenShopPopup");
		game.Click("OpenShop", CIGEnums.ShopType.shop_residential);
		game.Click("ClickItem", 0);
		game.Click("BuyBuilding");
		// In a fresh scene the unconfirmed preview is the building found.
		CIGBuilding house = game.Find<CIGBuilding>();
		house.constructionDuration = 4 * 3600f + 0.1f;
		house.xp = 0;
		game.Click("OKClicked");
		game.Tap("House");
		decimal before = game.Balance("Cash");

		game.Click("SpeedupCash");

		Assert.Equal(cash, (int)Math.Round(before - game.Balance("Cash")));
	}

	[Fact]
	public void GameEventsAreTrackedOnceByEachTrackerTheyConvertTo()
	{
		SceneFixture game = new SceneFixture();
		CIGAchievementManager achievements = game.Find<CIGAchievementManager>();

		// The time warp button produces a single tracker line.
		Assert.Equal(new[] { "[Google] event Screen Timewarp  0" }, Tracked(() => game.Click("SpeedUpTime")));
		game.Click("ClosePopup");
		Assert.Equal(new[] { "[Google] event Gold plus Reward " + achievements.Buildings.TitleSingular + ": 1 0" },
			Tracked(() => achievements.Buildings.Add(5)));
		game.Click("ClosePopup");
		List<string> video = Tracked(() => Singleton<DefaultVideoManager>.Instance.ShowVideo());
		Assert.Equal(2, video.Count);
		Assert.StartsWith("[Facebook] event fb_mobile_achievement_unlocked  fb_description=Watch ", video[0]);
		Assert.StartsWith("[Google] event Gold plus Reward ", video[1]);
	}

	[Fact]
	public void EmployeeTiersOf50To150TellTapjoyOnce()
	{
		SceneFixture game = new SceneFixture();
		CIGAchievementManager achievements = game.Find<CIGAchievementManager>();

		// Adding 120 and then 280 employees passes the 50, 100 and 150 tiers, and each tier is
		// reported exactly once.
		List<string> tapjoy = Tracked(() => achievements.Employees.Add(120)).Where(l => l.StartsWith("[Tapjoy]")).ToList();
		tapjoy.AddRange(Tracked(() => achievements.Employees.Add(280)).Where(l => l.StartsWith("[Tapjoy]")));

		Assert.Equal(new[] { "[Tapjoy] action employees_50", "[Tapjoy] action employees_100", "[Tapjoy] action employees_150" }, tapjoy);
	}

	[Fact]
	public void EachTrackerGetsOnlyItsOwnKindOfEvent()
	{
		Trackers trackers = Singleton<Trackers>.Instance;

		// A tutorial completion reaches two trackers with a success flag; a
		// CompletedTutorial(true) reaches only one, with the flag at 0; FirstRun reaches none.
		Assert.Equal(new[] { "[Facebook] event fb_mobile_tutorial_completion  fb_success=1", "[Tapjoy] action tutorial_completed" },
			Tracked(() => trackers.Track(new CompletedTutorial(false))));
		Assert.Equal(new[] { "[Facebook] event fb_mobile_tutorial_completion  fb_success=0" },
			Tracked(() => trackers.Track(new CompletedTutorial(true))));
		Assert.Equal(new[] { "[Adjust] event tok userId=id:7,userKey=key" },
			Tracked(() => trackers.Track(new EdwinServerEvent(7, "key", "tok"))));
		Assert.Equal(new[] { "[Google] event Gold min Expansion #3 12" },
			Tracked(() => trackers.Track(new MinGold("Expansion", 12, "#3"))));
		Assert.Empty(Tracked(() => trackers.Track(new FirstRun())));
	}
}

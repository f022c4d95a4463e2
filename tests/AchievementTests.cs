/*
 * Checks the achievement rules through the running scene. Each test raises an achievement's
 * counter, plays a video or sets the played minutes, then advances frames through the host. It
 * then reads three results: the ReceiveRewardPopupState on top, the KeySmall balance in the game
 * state, and the rendered screen text. Reward popups queue, so each Click("ClosePopup") brings up
 * the next one.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LanvoRix;
using LanvoRix.Ads;

using Xunit;

public class AchievementTests : SceneFixture
{
	/// <summary>
	/// Looked up again on every access rather than held in a field.
	/// </summary>
	CIGAchievementManager Achievements { get { return Find<CIGAchievementManager>(); } }

	decimal Keys(string key)
	{
		// The balance is a decimal, so the integer expectations below are compared as decimals.
		return Find<CIGGameState>().Balance.GetValue(key);
	}

	/// <summary>
	/// Fails the test unless the top state is a reward popup, then returns the unlocked achievement
	/// that popup shows.
	/// </summary>
	CIGAchievementManager.UnlockedAchievement RewardOnTop()
	{
		ReceiveRewardPopupState popup = Top as ReceiveRewardPopupState;
		Assert.NotNull(popup);
		return popup.Achievement;
	}

	[Fact]
	public void TierEarnsItsRewardAndTheListAndVideoFollow()
	{
		Achievements.Buildings.Add(5);
		// The reward and its popup only appear after a frame: adding 5 buildings reaches the first
		// tier, shown as "Buildings: 5", and pays one KeySmall.
		Host.Frame();

		Assert.Equal(1, Keys("KeySmall"));
		Assert.Same(Achievements.Buildings, RewardOnTop().Definition);
		Assert.Contains(Achievements.Buildings.TitleSingular + ": 5", Screen());
		Click("ClosePopup");

		Achievements.Population.Add(35);
		Click("OpenRewardsPopup");
		// The expected order puts the achievement nearest its next tier first: 35 of 50 people
		// goes ahead of 5 of 10 buildings, and 9 of 10 buildings goes back ahead of 35 of 50. The
		// open list is expected to redraw without being reopened.
		List<AchievementDefinition> sorted = Achievements.SortedAchievements;
		Assert.Same(Achievements.Population, sorted[0]);
		Assert.Contains(Achievements.Population.Title + ": 35 / 50", Screen());
		Achievements.Buildings.Add(4);
		Assert.Same(Achievements.Buildings, Achievements.SortedAchievements[0]);
		Assert.Contains(Achievements.Buildings.Title + ": 9 / 10", Screen());
		Click("ClosePopup");

		// Opening the single-achievement popup for WatchVideoAds and playing a video there
		// completes that achievement, so the balance goes from 1 to 2.
		Click("OpenAchievementPopup", "WatchVideoAds");
		Click("PlayVideo");
		Assert.Same(Achievements.WatchVideoAds, RewardOnTop().Definition);
		Assert.Equal(2, Keys("KeySmall"));
	}

	[Fact]
	public void TiersReachedInOneFrameEachGetTheirOwnPopup()
	{
		// 150 inhabitants who all work pass 50, 100 and 150 of both achievements at once.
		Achievements.Population.Add(150);
		Achievements.Employees.Add(150);
		Host.Frame();

		// Six tiers (three levels of two achievements) pay six keys in one frame. The popups come
		// in the asserted order, one per tier, each closed in turn until no reward popup remains.
		Assert.Equal(6, Keys("KeySmall"));
		List<string> shown = new List<string>();
		for (int i = 0; i < 6; i++)
		{
			CIGAchievementManager.UnlockedAchievement reward = RewardOnTop();
			shown.Add(reward.Definition.Key + " " + reward.Definition.GetLevel(reward.Level).Value);
			Click("ClosePopup");
		}
		Assert.Equal(new[] { "Population 50", "Population 100", "Population 150", "Employees 50", "Employees 100", "Employees 150" }, shown);
		Assert.IsNotType<ReceiveRewardPopupState>(Top);
	}

	[Fact]
	public void EveryFullVideoCountsAndASkippedOneDoesNot()
	{
		DefaultVideoManager videos = Singleton<DefaultVideoManager>.Instance;
		// The false flag marks a video that was not watched to the end; it pays nothing.
		videos.OnVideoCompleted(AdNetwork.Instance, false, "Gold");
		Host.Frame();
		Assert.Equal(0, Keys("KeySmall"));

		videos.ShowVideo();
		videos.ShowVideo();
		Host.Frame();

		// Two full videos leave the level at 0 but still pay two keys and queue two separate
		// WatchVideoAds popups.
		Assert.Equal(0, Achievements.WatchVideoAds.Level);
		Assert.Equal(2, Keys("KeySmall"));
		Assert.Same(Achievements.WatchVideoAds, RewardOnTop().Definition);
		Click("ClosePopup");
		Assert.Same(Achievements.WatchVideoAds, RewardOnTop().Definition);
		Click("ClosePopup");
		Assert.IsNotType<ReceiveRewardPopupState>(Top);
	}

	[Fact]
	public void VideoAchievementRestsTenMinutesAfterAVideo()
	{
		Singleton<DefaultVideoManager>.Instance.ShowVideo();
		Click("ClosePopup");

		Assert.False(Achievements.IsActiveAchievement(Achievements.WatchVideoAds));
		Assert.DoesNotContain("OpenAchievementPopup WatchVideoAds", Screen());
		// The rest lasts 600 s in total: at 598 s no video reward is possible yet. The 2 s more
		// plus a frame make the achievement active again and put its button back on screen.
		Player.Tick(598f);
		Assert.False(Singleton<VideoRewards2Manager>.Instance.CanGetVideoRewardNow());
		Player.Tick(2f);
		Host.Frame();
		Assert.True(Achievements.IsActiveAchievement(Achievements.WatchVideoAds));
		Assert.Contains("OpenAchievementPopup WatchVideoAds", Screen());
	}

	[Fact]
	public void CitizenGiftsAreActiveInTheFirstFiveMinutesOfEachHourAfterTheFirst()
	{
		CIGGameState gameState = Find<CIGGameState>();
		List<IEnumerable<AchievementDefinition>> changes = new List<IEnumerable<AchievementDefinition>>();
		// Changes are collected from the event. The first wait lets the start-up notification
		// pass, so the list then holds only the changes caused below.
		Achievements.AchievementsActiveChanged += changes.Add;
		Host.Wait(1.1f);
		changes.Clear();

		var active = new List<long>();
		// 65 is active and 66 is not, so each window covers minutes h·60 through h·60+5 for every
		// hour h of at least 1; minutes 0 and 5 of the first hour stay inactive.
		foreach (long minutes in new long[] { 0, 5, 59, 60, 65, 66, 119, 120, 125, 126 })
		{
			gameState.SetValue("MinutesPlayed", minutes);
			if (Achievements.IsActiveAchievement(Achievements.CitizenGifts))
			{
				active.Add(minutes);
			}
		}
		Assert.Equal(new long[] { 60, 65, 120, 125 }, active);

		// The change is seen within a second and the list shows it.
		gameState.SetValue("MinutesPlayed", 60L);
		// The active set is rechecked about once a second, so a 1.1 s wait is enough for the event
		// to report CitizenGifts and for the sorted list to include it.
		Host.Wait(1.1f);
		Assert.Contains(changes, c => c.Contains(Achievements.CitizenGifts));
		Assert.Contains(Achievements.CitizenGifts, Achievements.SortedAchievements);
	}
}

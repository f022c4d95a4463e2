/*
 * Sets up the level thresholds and key rewards for a city game's achievements, and handles what
 * happens when an achievement levels up. Awake looks up the game state and the island's expansion
 * component, then fills each achievement's Levels list. Start subscribes to the video manager's
 * watched event and OnDestroy unsubscribes. IsActiveAchievement adds per-achievement conditions on
 * top of the base check. OnAchievementLevelChanged queues each level-up, grants and tracks its
 * reward, then requests a popup whose callback dequeues the oldest queued entry, so queued entries
 * and popup requests pair up in order.
 */
using System.Collections.Generic;
using IXBERO.Core;
using LanvoRix;
using LanvoRix.Ads;
using LanvoRix.Tracking;

public class CIGAchievementManager : AchievementManager
{
    /// <summary>
    /// Pairs an achievement with the level index passed as oldLevel when it went up, the same index
    /// used with GetLevel to find the threshold and reward just earned.
    /// </summary>
    public class UnlockedAchievement
    {
        public UnlockedAchievement(AchievementDefinition definition, int level)
        {
            Definition = definition;
            Level = level;
        }

        public AchievementDefinition Definition { get; private set; }

        public int Level { get; private set; }
    }

    private CIGGameState gameState;

    private CIGExpansions expansionManager;
    
    /// <summary>
    /// Holds level-ups waiting to be shown. Each one is enqueued right before its popup is
    /// requested and removed by that popup's setup callback, so the queue length matches the number
    /// of pending popups.
    /// </summary>
    private Queue<UnlockedAchievement> unlockedAchievements = new Queue<UnlockedAchievement>();
    
    /// <summary>
    /// Makes registering and unregistering idempotent, so the handler is attached at most once and
    /// only detached if it was attached.
    /// </summary>
    private bool _isVideoWatchedEventRegistered;

    #region Achievement definitions
    
    /// <summary>
    /// Each of these properties reads the base class's achievementsByKey under a fixed key string,
    /// so every key must exist there when the property is read.
    /// </summary>
    public AchievementDefinition CitizenGifts { get { return achievementsByKey["CitizenGifts"]; } }
    
    public AchievementDefinition ChristmasGifts { get { return achievementsByKey["ChristmasGifts"]; } }

    public AchievementDefinition CitizenSmiles { get { return achievementsByKey["CitizenSmiles"]; } }

    public AchievementDefinition MinutesPlayed { get { return achievementsByKey["MinutesPlayed"]; } }
    
    public AchievementDefinition Population { get { return achievementsByKey["Population"]; } }
    
    public AchievementDefinition Employees { get { return achievementsByKey["Employees"]; } }

    public AchievementDefinition Upgrades { get { return achievementsByKey["Upgrades"]; } }

    public AchievementDefinition Buildings { get { return achievementsByKey["Buildings"]; } }
    
    public AchievementDefinition Speedups { get { return achievementsByKey["Speedups"]; } }

    public AchievementDefinition Expansions { get { return achievementsByKey["Expansions"]; } }

    public AchievementDefinition WatchVideoAds { get { return achievementsByKey["WatchVideoAds"]; } }

    public AchievementDefinition Remove_Rocks { get { return achievementsByKey["Remove_Rocks"]; } }

    public AchievementDefinition Upgrades_Level10 { get { return achievementsByKey["Upgrades_Level10"]; } }

    public AchievementDefinition InviteFriends { get { return achievementsByKey["InviteFriends"]; } }
    
    #endregion


    #region Unity event handling
    protected override void Awake()
    {
        // The base Awake runs before any achievement property below is read.
        base.Awake();

        IsometricIsland island = IsometricIsland.Current(this);
        gameState = GameState.InstanceAs<CIGGameState>();
        expansionManager = island.GetComponent<CIGExpansions>();

        // One key of each size, with count 1, is shared as the reward object by every level that
        // uses that size.
        Currencies keySmall = new Currencies("KeySmall", 1);
        Currencies keyMedium = new Currencies("KeyMedium", 1);
        Currencies keyLarge = new Currencies("KeyLarge", 1);

        #region Electrical School
        //CitizenGifts
        CitizenGifts.Levels.Add(new AchievementLevel(5, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(10, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(20, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(30, keyMedium));
        CitizenGifts.Levels.Add(new AchievementLevel(40, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(50, keyMedium));
        CitizenGifts.Levels.Add(new AchievementLevel(60, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(70, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(80, keyLarge));
        CitizenGifts.Levels.Add(new AchievementLevel(90, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(100, keyMedium));
        CitizenGifts.Levels.Add(new AchievementLevel(125, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(150, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(175, keyMedium));
        CitizenGifts.Levels.Add(new AchievementLevel(200, keySmall));
        CitizenGifts.Levels.Add(new AchievementLevel(225, keyLarge));
        // Thresholds 250, 300, … 100000 add 1996 levels after the 16 listed by hand, for 2012
        // CitizenGifts levels in total.
        for (int i = 250; i <= 100000; i += 50)
        {
            CitizenGifts.Levels.Add(new AchievementLevel(i, keySmall));
        }
        // Gives CitizenSmiles the same thresholds and rewards, so it has to run after the
        // CitizenGifts list is complete.
        CitizenSmiles.Levels.AddRange(CitizenGifts.Levels);

        //ChristmasGifts
        ChristmasGifts.Levels.Add(new AchievementLevel(25, keySmall));
        ChristmasGifts.Levels.Add(new AchievementLevel(50, keySmall));
        ChristmasGifts.Levels.Add(new AchievementLevel(100, keyMedium));
        ChristmasGifts.Levels.Add(new AchievementLevel(150, keyMedium));
        ChristmasGifts.Levels.Add(new AchievementLevel(200, keyLarge));
        ChristmasGifts.Levels.Add(new AchievementLevel(250, keyLarge));

        //MinutesPlayed
        for (int i = 60; i <= 5040; i += 60)
        {
            // Thresholds 60, 120, … 5040 give 84 levels, one for each hour played up to 84 hours.
            MinutesPlayed.Levels.Add(new AchievementLevel(i, keySmall));
        }

        //Population
        Population.Levels.Add(new AchievementLevel(50, keySmall));
        Population.Levels.Add(new AchievementLevel(100, keySmall));
        Population.Levels.Add(new AchievementLevel(150, keySmall));
        Population.Levels.Add(new AchievementLevel(200, keyMedium));
        Population.Levels.Add(new AchievementLevel(300, keySmall));
        Population.Levels.Add(new AchievementLevel(400, keyLarge));
        for (int i = 500; i <= 13000; i += 250)
        {
            // 500 to 13000 in steps of 250 adds 51 levels.
            Population.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 13500; i <= 20000; i += 500)
        {
            // 13500 to 20000 in steps of 500 adds 14 levels.
            Population.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 21000; i <= 50000; i += 1000)
        {
            // 21000 to 50000 in steps of 1000 adds 30 levels. Employees then copies this whole
            // Population list, so these loops must finish first. This is also why Employees' first
            // three thresholds are 50, 100 and 150.
            Population.Levels.Add(new AchievementLevel(i, keySmall));
        }

        //Employees
        Employees.Levels.AddRange(Population.Levels);
        #endregion

        #region Upgrades School
        //Upgrades
        Upgrades.Levels.Add(new AchievementLevel(10, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(20, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(30, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(40, keyMedium));
        Upgrades.Levels.Add(new AchievementLevel(50, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(75, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(100, keyLarge));
        Upgrades.Levels.Add(new AchievementLevel(125, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(150, keySmall));
        Upgrades.Levels.Add(new AchievementLevel(175, keySmall));
        for (int i = 200; i <= 5000; i += 50)
        {
            // 200 to 5000 in steps of 50 adds 97 levels.
            Upgrades.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 5100; i <= 10000; i += 100)
        {
            // 5100 to 10000 in steps of 100 adds 50 levels.
            Upgrades.Levels.Add(new AchievementLevel(i, keySmall));
        }

        //Buildings
        Buildings.Levels.Add(new AchievementLevel(5, keySmall));
        Buildings.Levels.Add(new AchievementLevel(10, keySmall));
        Buildings.Levels.Add(new AchievementLevel(15, keySmall));
        Buildings.Levels.Add(new AchievementLevel(20, keyMedium));
        Buildings.Levels.Add(new AchievementLevel(25, keySmall));
        Buildings.Levels.Add(new AchievementLevel(50, keyMedium));
        Buildings.Levels.Add(new AchievementLevel(75, keySmall));
        for (int i = 100; i < 500; i += 25)
        {
            // The upper bound is exclusive here, so thresholds run 100, 125, … 475 (16 levels) and
            // 500 begins the next loop without a duplicate.
            Buildings.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 500; i < 6000; i += 50)
        {
            // 500 to 5950 in steps of 50 gives 110 levels.
            Buildings.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 6000; i < 15000; i += 100)
        {
            // 6000 to 14900 in steps of 100 gives 90 levels. The last Buildings threshold is
            // 14900.
            Buildings.Levels.Add(new AchievementLevel(i, keySmall));
        }

        //Speedups
        for (int i = 5; i < 50; i += 5)
        {
            // 5 to 45 gives 9 small-key levels. The reward size then changes with each range
            // below.
            Speedups.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 50; i < 500; i += 25)
        {
            Speedups.Levels.Add(new AchievementLevel(i, keyMedium));
        }
        for (int i = 500; i < 6000; i += 50)
        {
            // 500 to 5950 in steps of 50 pays large keys. The 6000+ range after it pays medium
            // keys again.
            Speedups.Levels.Add(new AchievementLevel(i, keyLarge));
        }
        for (int i = 6000; i < 15000; i += 100)
        {
            Speedups.Levels.Add(new AchievementLevel(i, keyMedium));
        }

        //Expansions
        for (int i = 2; i <= 100; i += 2)
        {
            // Even thresholds 2 to 100 give 50 levels, all paying a medium key.
            Expansions.Levels.Add(new AchievementLevel(i, keyMedium));
        }

        //Remove_Rocks
        Remove_Rocks.Levels.Add(new AchievementLevel(5, keySmall));
        Remove_Rocks.Levels.Add(new AchievementLevel(10, keySmall));
        Remove_Rocks.Levels.Add(new AchievementLevel(25, keySmall));
        for (int i = 50; i < 250; i += 25)
        {
            Remove_Rocks.Levels.Add(new AchievementLevel(i, keyMedium));
        }
        for (int i = 300; i < 10000; i += 50)
        {
            // Starts at 300, so after 225 from the loop above the next threshold is 300. 300 to
            // 9950 gives 195 large-key levels.
            Remove_Rocks.Levels.Add(new AchievementLevel(i, keyLarge));
        }

        //Upgrades_Level10
        for (int i = 10; i < 50; i += 10)
        {
            // 10, 20, 30, 40 use small keys. The next loop starts at 75 and the one after at 250,
            // leaving those gaps in the thresholds.
            Upgrades_Level10.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 75; i < 200; i += 25)
        {
            Upgrades_Level10.Levels.Add(new AchievementLevel(i, keyMedium));
        }
        for (int i = 250; i < 5000; i += 50)
        {
            Upgrades_Level10.Levels.Add(new AchievementLevel(i, keyLarge));
        }
        #endregion

        #region Civic Center

        //Watch 1 video ad
        for (int i = 1; i <= 1; i++)
        {
            // Runs once, giving a single level with threshold 1.
            WatchVideoAds.Levels.Add(new AchievementLevel(i, keySmall));
        }
        // Clears any saved progress past that single level, so the achievement starts at zero
        // again on load. OnAchievementLevelChanged resets it the same way after each unlock.
        if (WatchVideoAds.Level != 0)
            WatchVideoAds.Reset();

        //Invite friends achievements
        for (int i = 1; i < 50; i++)
        {
            // 1 to 49 adds 49 levels, the 2-step loop adds 50, and the 5-step loop adds 50 more,
            // for 149 levels. IsActiveAchievement keeps this achievement hidden anyway.
            InviteFriends.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 50; i < 150; i += 2)
        {
            InviteFriends.Levels.Add(new AchievementLevel(i, keySmall));
        }
        for (int i = 150; i < 400; i += 5)
        {
            InviteFriends.Levels.Add(new AchievementLevel(i, keyMedium));
        }
        #endregion
    }


    protected override void Start()
    {
        base.Start();

        // Subscribes only after base Start has run. OnDestroy undoes it, and the flag makes that a
        // no-op if Start never subscribed.
        RegisterVideoWatchedEvent();
    }

    protected virtual void OnDestroy()
    {
        UnregisterVideoWatchedEvent();
    }
    #endregion


    public void RegisterVideoWatchedEvent()
    {
        if (!_isVideoWatchedEventRegistered)
        {
            Singleton<DefaultVideoManager>.Instance.VideoWatchedEvent += OnVideoWatched;
            _isVideoWatchedEventRegistered = true;
        }
    }


    public void UnregisterVideoWatchedEvent()
    {
        if (_isVideoWatchedEventRegistered)
        {
            Singleton<DefaultVideoManager>.Instance.VideoWatchedEvent -= OnVideoWatched;
            _isVideoWatchedEventRegistered = false;
        }
    }


    /// <summary>
    /// Only full views count toward WatchVideoAds. The reward string is ignored.
    /// </summary>
    void OnVideoWatched(bool fullview, string reward)
    {
        if (fullview)
        {
            WatchVideoAds.Add(1);
        }
    }


    public override bool IsActiveAchievement(AchievementDefinition achievement)
    {
        // The base rules are checked first, so the per-key conditions below can only narrow
        // visibility, never widen it.
        if (!base.IsActiveAchievement(achievement))
        {
            return false;
        }

        if (achievement.Key == CitizenGifts.Key)
        {
            long minutesPlayed = gameState.TotalMinutesPlayed;
            // Active after the first hour, but only in the first six minutes of each played hour.
            // For example, 125 minutes leaves remainder 5 and is active, while 126 leaves
            // remainder 6 and is not.
            return (minutesPlayed >= 60) && (minutesPlayed % 60 >= 0) && (minutesPlayed % 60 <= 5);
        }

        if (achievement.Key == ChristmasGifts.Key)
        {
            return CIGSettings.Instance.IsChristmas;
        }

        if (achievement.Key == Expansions.Key)
        {
            // Hidden once the expansion manager reports no expansions left to buy.
            return expansionManager.HaveExpansionsLeft;
        }

        if (achievement.Key == InviteFriends.Key)
        {
            // Hides Invite Friends achievement.
            return false;
        }
        if (achievement.Key == WatchVideoAds.Key)
        {
            // Visible only while the video reward manager allows a reward right now.
            return Singleton<VideoRewards2Manager>.Instance.CanGetVideoRewardNow();
        }

        // Every achievement without a rule above stays active whenever the base check passes.
        return true;
    }

    public override void OnAchievementLevelChanged(AchievementDefinition achievement, int oldLevel, int newLevel)
    {
        base.OnAchievementLevelChanged(achievement, oldLevel, newLevel);

        // Level changes made while the base class's resetting flag is set grant nothing and show
        // no popup.
        if (resetting)
        {
            return;
        }

        // Only increases are handled. A jump of several levels at once, such as 2 to 4, queues one
        // entry and pays only level 2's reward.
        if (newLevel > oldLevel)
        {
            // Enqueued before the popup request so the popup callback always has an entry to
            // dequeue.
            unlockedAchievements.Enqueue(new UnlockedAchievement(achievement, oldLevel));

            if (achievement.Key == WatchVideoAds.Key)
            {
                Singleton<Trackers>.Instance.Track(new LanvoRix.Tracking.UnlockedAchievement(string.Format("Watch {0} videos", achievement.Value)));
                // Sets the count back to zero so the next full video can reach the threshold of 1
                // again.
                WatchVideoAds.Reset();
            }

            // GetLevel(oldLevel).Value is the threshold just passed. With the Population-based
            // list, oldLevel 0, 1 and 2 give 50, 100 and 150, which select the three tracking
            // events below.
            if (achievement.Key == Employees.Key && achievement.GetLevel(oldLevel).Value == 50)
            {
                Singleton<Trackers>.Instance.Track(new TapjoyGameEvent(SettingsObject<TapjoySettings>.Instance.Tapjoy50EmployeesActionID));
            }

            if (achievement.Key == Employees.Key && achievement.GetLevel(oldLevel).Value == 100)
            {
                Singleton<Trackers>.Instance.Track(new TapjoyGameEvent(SettingsObject<TapjoySettings>.Instance.Tapjoy100EmployeesActionID));
            }

            if (achievement.Key == Employees.Key && achievement.GetLevel(oldLevel).Value == 150)
            {
                Singleton<Trackers>.Instance.Track(new TapjoyGameEvent(SettingsObject<TapjoySettings>.Instance.Tapjoy150EmployeesActionID));
            }

            // Grants the key reward of the level just completed to the shared game state.
            GameState.InstanceAs<CIGGameState>().EarnCurrencies(achievement.GetLevel(oldLevel).Reward);

            // Logs the reward's Gold amount as an int, labeled with the achievement title and the
            // new level number.
            Singleton<Trackers>.Instance.Track(new PlusGold(
                "Reward",
                (int)achievement.GetLevel(oldLevel).Reward.GetValue("Gold"),
                string.Format("{0}: {1}", achievement.TitleSingular, newLevel)
            ));

            // The callback takes the oldest queued entry, so when several level-ups queue up,
            // popups show them in the order they happened.
            SingletonMonobehaviour<PopupManager>.Instance.RequestPopup<ReceiveRewardPopupState>(s =>
            {
                (s as ReceiveRewardPopupState).Achievement = unlockedAchievements.Dequeue();
            }, false);
        }
    }
}

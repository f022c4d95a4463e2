/*
 * Drives the main game HUD: it finds the island object, subscribes to game-state, achievement,
 * sale, Christmas-setting and video-availability events, and forwards each change to the HUDView
 * obtained by casting View. Start and Init attach the handlers and push the current values once,
 * and OnDestroy detaches them again. Enter and Leave control whether popups may open and
 * temporarily hide objects tagged to overlap the confirm state. OnUpdate polls the sale countdown,
 * video reward eligibility and the Escape key every frame, while the public methods are button
 * handlers that request popups, switch the state machine or set flags in the game state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LanvoRix;
using LanvoRix.Ads;
using LanvoRix.Tracking;
using IXBERO.Core;

public class HUDState : State {
    private IsometricIsland island = null;
    private CityIsland cityIsland = null;
    private AchievementManager achievements;
    private PopupManager manager;
    private CIGTutorialManager tutorial;

    /// <summary>
    /// Guards the DefaultVideoManager subscription so that repeated Init calls add the handler once
    /// and OnDestroy removes it only if it was added.
    /// </summary>
    private bool videoAvailabilityRegistered = false;
    /// <summary>
    /// Last result of CanGetVideoRewardNow seen by OnUpdate; it starts false, so a true result on
    /// the first frame refreshes the video button.
    /// </summary>
    private bool _videoRewardAvailable = false;

    /// <summary>
    /// Objects that Leave deactivated when switching to HUDConfirmState; Enter reactivates them and
    /// resets this to null, which means nothing is pending.
    /// </summary>
    private GameObject[] inactiveGameObjects = null;

    /// <summary>
    /// DateTime.MaxValue means there is no countdown, and OnUpdate then shows an empty expiration
    /// text.
    /// </summary>
    private DateTime saleExpiration = DateTime.MaxValue;

    /// <summary>
    /// Caches the PopupManager that Enter and Leave write PopupsMayOpen on; the Christmas handler
    /// added here is removed in OnDestroy.
    /// </summary>
    public virtual void Start() {
        manager = SingletonMonobehaviour<PopupManager>.Instance;
        CIGSettings.Instance.ChristmasSettingChanged += OnChristmasSettingChanged;
    }

    public override void Init() {
        base.Init();
        
        // The island is looked up by the absolute path "/Island", and missing components are only
        // logged.
        var islandGO = GameObject.Find("/Island");

        if (islandGO != null) {
            cityIsland = islandGO.GetComponent<CityIsland>();
            if (cityIsland == null) {
                Debug.LogWarning(string.Format("{0} has no CityIsland", islandGO.name));
            }

            island = islandGO.GetComponent<IsometricIsland>();
            if (island == null) { 
                Debug.LogWarning(string.Format("{0} has no IsometricIsland", islandGO.name));
            }
        } else {
            Debug.LogWarning(string.Format("/Island not found"));
        }

        achievements = islandGO.GetComponent<AchievementManager>();

        // Each achievement is first passed to the view with false; later AchievementShownChanged
        // passes true for a single achievement.
        foreach (AchievementDefinition achievement in achievements.Achievements) {
            (View as HUDView).AchievementShown(achievement, false);
        }
        achievements.AchievementOrderChanged += AchievementOrderChanged;
        achievements.AchievementShownChanged += AchievementShownChanged;
        achievements.AchievementsActiveChanged += AchievementsActiveChanged;

        // Every change to a game-state key is routed into GameStateValueChanged with that key.
        island.gameState.ValueChanged += GameStateValueChanged;

        // Called once directly so the view gets the current sorted achievements without waiting
        // for an event.
        AchievementOrderChanged();

        // Setup the sale
        var saleManager = islandGO.GetComponent<CIGSaleManager>();
        if (saleManager != null) {
            saleManager.SaleChanged += OnSaleChanged;
            // Passes null as the old sale to apply the current sale at once; OnSaleChanged reads
            // only the new sale.
            OnSaleChanged(null, saleManager.CurrentSale);
        }

        // Setup event listeners for all videos
        tutorial = island.GetComponent<CIGTutorialManager>();

        if (!videoAvailabilityRegistered) {
            LanvoRix.Singleton<DefaultVideoManager>.Instance.VideoAvailabilityChangedEvent += OnVideoAvailabilityChanged;
            videoAvailabilityRegistered = true;
        }

        // Applies the current availability immediately instead of waiting for the next change
        // event.
        OnVideoAvailabilityChanged(LanvoRix.Singleton<DefaultVideoManager>.Instance.VideoAvailable);
    }

    /// <summary>
    /// Picks one view key in priority order: no sale gives an empty key, a private sale or one with
    /// both gold and cash gives "private", then gold, cash, expansions and offerwall. For example
    /// Gold and Cash both true yield "private". If a sale exists but matches no flag, the view
    /// keeps its previous key.
    /// </summary>
    private void OnSaleChanged(CIGSaleManager.Sale oldSale, CIGSaleManager.Sale newSale) {
        var view = View as HUDView;
        if (!newSale.HasSale) {
            view.SetSale(string.Empty);
        } else if (newSale.Private || (newSale.Gold && newSale.Cash)) {
            view.SetSale("private");
        } else if (newSale.Gold) {
            view.SetSale("gold");
        } else if (newSale.Cash) {
            view.SetSale("cash");
        } else if (newSale.Expansions) {
            view.SetSale("expansions");
        } else if (newSale.Offerwall) {
            view.SetSale("offerwall");
        }

        // Stored in every case, including when there is no sale; OnUpdate derives the countdown
        // text from it.
        saleExpiration = newSale.Expiration;
    }

    /// <summary>
    /// Detaches the handlers that Start and Init attached; each group is skipped if the object it
    /// belongs to was never found.
    /// </summary>
    void OnDestroy() {
        if (achievements != null) {
            achievements.AchievementOrderChanged -= AchievementOrderChanged;
            achievements.AchievementShownChanged -= AchievementShownChanged;
            achievements.AchievementsActiveChanged -= AchievementsActiveChanged;
        }

        if (island != null) {
            island.gameState.ValueChanged -= GameStateValueChanged;
            // GetComponent on the island component searches the same GameObject that Init found at
            // "/Island".
            var saleManager = island.GetComponent<CIGSaleManager>();
            if (saleManager != null) {
                saleManager.SaleChanged -= OnSaleChanged;
            }
        }

        CIGSettings.Instance.ChristmasSettingChanged -= OnChristmasSettingChanged;

        if (videoAvailabilityRegistered) {
            LanvoRix.Singleton<DefaultVideoManager>.Instance.VideoAvailabilityChangedEvent -= OnVideoAvailabilityChanged;
            videoAvailabilityRegistered = false;
        }
    }

    public override void Enter(State oldState, bool openView) {
        base.Enter(oldState, openView);
        // Popups may open only while the HUD is the active state; Leave sets this back to false.
        manager.PopupsMayOpen = true;

        HideArrow();

        // Restores exactly the objects that Leave hid on the way into HUDConfirmState.
        if (inactiveGameObjects != null) {
            foreach (var go in inactiveGameObjects) {
                go.SetActive(true);
            }
            inactiveGameObjects = null;
        }

        if (openView) {
            UpdateAll();
        }

        (View as HUDView).SetTutorialButton(!tutorial.IsFinished);
        // MonoBehaviour.Invoke calls CheckOverlappingButtons by name 0.3 seconds later.
        Invoke("CheckOverlappingButtons", 0.3f);
        // The invite button starts hidden on every entry; SetInviteButtonState can show it later.
        SetInviteButtonState(false);
    }

    public override void Leave(State newState, bool closeView) {
        manager.PopupsMayOpen = false;
        // base.Leave always receives false here, whatever closeView is.
        base.Leave(newState, false);

        // This is somewhat hackish: We know that the HUD view will not be open when we're opening the confirm state
        // which is called with the close view flag
        // We could thus count the number of "users" of the hud view

        HideArrow();

        // Every object tagged HUDConfirmOverlap is deactivated and remembered so that Enter can
        // reactivate them.
        if (newState is HUDConfirmState) {
            // It doesn't allow multi-selection. :(
            inactiveGameObjects = GameObject.FindGameObjectsWithTag("HUDConfirmOverlap");
            foreach (var go in inactiveGameObjects) {
                go.SetActive(false);
            }
        }
    }

    protected override void OnUpdate() {
        base.OnUpdate();

        // Remaining seconds until expiration are formatted by TimeLeftString, e.g. an expiration
        // 90 seconds ahead gives 90.
        if (saleExpiration != DateTime.MaxValue) {
            (View as HUDView).UpdateSaleExpiration(saleExpiration.Subtract(DateTime.UtcNow).TotalSeconds.TimeLeftString());
        } else {
            (View as HUDView).UpdateSaleExpiration(string.Empty);
        }

        // Check if video ability has changed
        bool videoRewardAvailable = LanvoRix.Singleton<VideoRewards2Manager>.Instance.CanGetVideoRewardNow();
        // The video button is refreshed only when reward eligibility flips, combined with
        // DefaultVideoManager's availability.
        if (_videoRewardAvailable != videoRewardAvailable) {
            _videoRewardAvailable = videoRewardAvailable;
            OnVideoAvailabilityChanged(LanvoRix.Singleton<DefaultVideoManager>.Instance.VideoAvailable);
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    /// <summary>
    /// Re-sends all displayed values so the view redraws its texts.
    /// </summary>
    public void UpdateLanguage(Language language) {
        UpdateAll();
    }

    /// <summary>
    /// The handler ignores old and new values and reads everything from gameState, so passing null
    /// is enough; these six keys cover every view section.
    /// </summary>
    public void UpdateAll() {
        GameStateValueChanged("Level", null, null);
        GameStateValueChanged("Balance", null, null);
        GameStateValueChanged("Happiness", null, null);
        GameStateValueChanged("Population", null, null);
        GameStateValueChanged("Employees", null, null);
        GameStateValueChanged("Power", null, null);
    }

    // Called by View
    public void OpenCurrencyPopup() {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<ShopPopupState>(state => {
            (state as ShopPopupState).OpenShop(CIGEnums.ShopType.shop_currencies);
        });
    }

    public void OpenCurrencyPopupAndSnapToDiamondPacks() {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<ShopPopupState>(state => {
            (state as ShopPopupState).GoToDiamondPacks();
        });
    }

    public void OpenRewardsPopup() {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<AchievementsListPopupState>(null);
    }

    public void OpenConfirmView() {
        _fsm.SwitchState<HUDConfirmState>();
    }

    /// <summary>
    /// The current tutorial step chooses the shop tab: BuildFarm opens commercial, BuildHouse
    /// residential, BuildPark decorations, BuildPower power; other steps leave the shop as it
    /// opens.
    /// </summary>
    public void OpenShopPopup() {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<ShopPopupState>(state => {
            CIGTutorialManager tutorialManager = GameObject.Find("/Island").GetComponent<CIGTutorialManager>();
            if (tutorialManager != null) {			
                if (tutorialManager.state == CIGTutorialState.BuildFarm) {
                    (state as ShopPopupState).OpenShop(CIGEnums.ShopType.shop_commercial);        

                } else if (tutorialManager.state == CIGTutorialState.BuildHouse) {
                    (state as ShopPopupState).OpenShop(CIGEnums.ShopType.shop_residential);
    
                } else if (tutorialManager.state == CIGTutorialState.BuildPark) {
                    (state as ShopPopupState).OpenShop(CIGEnums.ShopType.shop_decorations);

                } else if (tutorialManager.state == CIGTutorialState.BuildPower) {
                    (state as ShopPopupState).OpenShop(CIGEnums.ShopType.shop_power);						
                }
            }
        });
    }

    public void OpenLeaderboardsPopup() {
        if (SingletonMonobehaviour<PopupManager>.Instance != null) {
            SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<LeaderboardsPopupState>(null);
        }
    }

    /// <summary>
    /// Sets the socialPopupOpened flag before the popup is requested, even if no PopupManager
    /// exists.
    /// </summary>
    public void OpenSocialPopup() {
        // Mark flag that the player already has seen the invite friends button
        if (island != null) { 
            CIGGameState gameState = island.gameState;
            if (gameState != null) {
                gameState.SetValue("socialPopupOpened", true);
            }
        }

        if (SingletonMonobehaviour<PopupManager>.Instance != null) {
            SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<SocialPopupState>(null);
        }
    }

    public void OpenFacebook() {
        SocialMediaLinks.OpenGameFacebook();
    }

    /// <summary>
    /// The timewarpClicked flag is set on every click, but the speedup popup opens only when no
    /// speedup is active, and its callback tracks a "Timewarp" screen view.
    /// </summary>
    public void SpeedUpTime() {
        var gameState = island.gameState;
        gameState.SetValue("timewarpClicked", true);

        if (!cityIsland.IsTimeSpeedupActive) {
            SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<SpeedupPopupState>(
                (state) => {
                    LanvoRix.Singleton<Trackers>.Instance.Track (new ScreenView ("Timewarp"));
            });
        }
    }

    public void OpenAchievementPopup(CIGEnums.AchievementType achievement) {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<AchievementPopupState>(state => {
            (state as AchievementPopupState).Achievement = achievement;
        });
    }

    public void OpenRoadSelectionPopup() {
      IXBERO.Core.SingletonMonobehaviour<PopupManager>.Instance.OpenRoadMenu ();
    }

    public void OpenSettingsPopup() {
        SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<SettingsPopupState>(null);
    }	
	
    /// <summary>
    /// Records the cityAdvisorOpened flag before showing the advisor.
    /// </summary>
    public void OpenCityAdvisorPopup() {
        CIGGameState gameState = island.gameState;
        gameState.SetValue("cityAdvisorOpened", true);

        SingletonMonobehaviour<CIGCityAdvisor>.Instance.Show();
    }

    public void ToggleBuildingsHidden() {
        island.builder.tilesHidden = !island.builder.tilesHidden;
    }

    public void ToggleUpgradeLevelView() {
        LanvoRix.UpgradableBuilding.SetLevelIconsHidden(!LanvoRix.UpgradableBuilding.LevelIconsHidden, island.grid);
    }

    public void StartDestroying() {
        if (cityIsland != null) {
            cityIsland.StartDestroying();
        } else {
            Debug.LogWarning("Have no CityIsland");
        }
    }
    
    /// <summary>
    /// Reads all values on each call and uses the key only to choose which view sections to update.
    /// Housing, jobs and happiness share one denominator, their largest value: with housing 50,
    /// jobs 80 and happiness 40 the denominator is 80, so 45 population gives 0.5625.
    /// </summary>
    private void GameStateValueChanged(string key, object oldValue, object newValue) {
        CIGGameState gameState = island.gameState;
        var view = View as HUDView;

        int population = gameState.Population;
        int housing = gameState.Housing;
        int employees = gameState.Employees;
        int jobs = gameState.Jobs;
        int happiness = gameState.Happiness;

        int maxInhabitantsOrJobs = Mathf.Max(Mathf.Max(housing, jobs), happiness);

        int power = gameState.Power;
        int powerNeeded = gameState.PowerNeeded;

        if (key.Equals("Level")) {
            view.UpdateLevel(gameState);
        }

        if (key.Equals("Balance")) {
            view.UpdateBalance(gameState);
        }

        if (key.Equals("Happiness") || key.Equals("Housing")) {
            // Happiness is capped at 1; a zero denominator gives 0 instead of dividing.
            float percentage = Mathf.Min(1f, (maxInhabitantsOrJobs == 0 ? 0f : (float) happiness / (float) maxInhabitantsOrJobs));

            view.UpdateHappiness(percentage,  happiness, housing);
        }

        if (key.Equals("Population") || key.Equals("Housing")) {
            // Unlike happiness, this ratio is not capped with Mathf.Min.
            float percentage = (maxInhabitantsOrJobs == 0 ? 0f : (float) population / (float) maxInhabitantsOrJobs);

            view.UpdatePopulation(percentage, population, housing);
        }

        if (key.Equals("Employees") || key.Equals("Jobs")) {
            float percentage = (maxInhabitantsOrJobs == 0 ? 0f : (float) employees / (float) maxInhabitantsOrJobs);
            
            view.UpdateEmployees(percentage, employees, jobs);
        }

        if (key.Equals("Power") || key.Equals("PowerNeeded")) {
            // Zero power or zero need gives 0. The bar is capped at 1 but the label uses the
            // uncapped ratio: power 150 and need 100 show a full bar labelled "150%".
            float percentage = (powerNeeded == 0 || power == 0 ? 0f : (float) power / (float) powerNeeded);
            float realPercentage = Mathf.Min(1f, percentage);

            view.UpdatePower(realPercentage, string.Format("{0}%", Mathf.FloorToInt(Mathf.Max(0f, percentage) * 100f)));
        }
    }

    /// <summary>
    /// Both this and AchievementsActiveChanged redraw the whole sorted achievement list.
    /// </summary>
    private void AchievementOrderChanged() {
        (View as HUDView).UpdateAchievements(achievements.SortedAchievements);
    }
    private void AchievementShownChanged(AchievementDefinition achievement) {
        (View as HUDView).AchievementShown(achievement, true);
    }
    private void AchievementsActiveChanged(IEnumerable<AchievementDefinition> changedAchievements) {
        (View as HUDView).UpdateAchievements(achievements.SortedAchievements);
    }

    public void ShowArrowAboveButtonIndex(int index) {
        (View as HUDView).ShowArrowAboveButtonIndex(index);
    }

    public void HideArrow() {
        (View as HUDView).HideArrow();
    }

    /// <summary>
    /// Opens the currency shop directly through OpenShopMenu rather than RequestFirstPopup.
    /// </summary>
    public void OpenSalePopup() {
        SingletonMonobehaviour<PopupManager>.Instance.OpenShopMenu(CIGEnums.ShopType.shop_currencies);
    }

    // Tutorial
    public void QuitTutorial() {
        // Asks for confirmation; the callback checks that this object still exists, since Unity
        // destroyed objects compare equal to null, and touches the view only while the HUD is the
        // active state.
        SingletonMonobehaviour<PopupManager>.Instance.ShowOkCancelPopup(
            "option_demolish", 
            Localization.Get("quit_tutorial"),
            Localization.Get("tutorial_quit_confirm"),
            delegate {
                if (this != null && tutorial != null) {
                    tutorial.QuitTutorial();
                    if (_isInState) {
                        HideArrow();
                        (View as HUDView).SetTutorialButton(false);
                    }
                }
            },
            null);
    }

    /// <summary>
    /// The video button is shown only when a video is available and a reward may be claimed now;
    /// the achievement list is redrawn as well.
    /// </summary>
    private void OnVideoAvailabilityChanged(bool state) {
        (View as HUDView).SetVideoButton(LanvoRix.Singleton<VideoRewards2Manager>.Instance.CanGetVideoRewardNow() && state);
        AchievementOrderChanged();
    }

    public void SetInviteButtonState(bool state) {
        (View as HUDView).SetInviteButton(state);
        AchievementOrderChanged();
    }

    /// <summary>
    /// If the sale icon's collider intersects the gold bar's collider, the sale icon moves down by
    /// 1.25 times the gold collider's local height, e.g. a height of 2 moves it 2.5 units, once per
    /// call.
    /// </summary>
    private void CheckOverlappingButtons() {
        var view = View as HUDView;
        var saleCollider = view.SaleIcon.GetComponentInChildren<BoxCollider>();
        var goldCollider = view.GoldProgressbar.GetComponentInChildren<BoxCollider>();

        if (saleCollider.bounds.Intersects(goldCollider.bounds)) {
            Vector3 pos = view.SaleIcon.gameObject.transform.localPosition;
            pos.y -= 1.25f * goldCollider.size.y;
            (View as HUDView).SaleIcon.gameObject.transform.localPosition = pos;
        }
    }

    private void OnChristmasSettingChanged(object sender, EventArgs args) {
        (View as HUDView).SetChristmasButton();
        // Any exception while redrawing achievements is logged so the Christmas button update
        // still takes effect.
        try {
            if (achievements.SortedAchievements != null) {
                (View as HUDView).UpdateAchievements(achievements.SortedAchievements);
            }
        } catch (Exception e) {
            Debug.LogError(e);
        }
    }
}

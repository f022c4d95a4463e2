/*
 * Drives the popup for one placed building. Assigning Building pushes its info to the view and
 * starts a coroutine that keeps refreshing the text and the speed-up button until the state is
 * left. The action methods demolish, relocate, upgrade or speed up the building, and several of
 * them close the popup and do the work in the close callback. Speed-ups spend gold or cash priced
 * from the seconds left through the island game state, or spend nothing after a fully watched
 * video. Init must run first, because the relocate and cash paths read the island fields it sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IXBERO.Core;
using LanvoRix;
using LanvoRix.Tracking;
using LanvoRix.Ads;

public class BuildingPopupState : PopupBaseState {
	private CIGAchievementManager _achievementManager;
	private CIGBuilding _building;
	CityIsland island;
	private IsometricIsland isoIsland;
	
	
	/// <summary>
	/// The manager is fetched from the isometric island on first access and then cached; it stays
	/// null until Init has found isoIsland.
	/// </summary>
	public CIGAchievementManager AchievementManager {
		get{
			if ( _achievementManager == null && isoIsland != null ) {
				_achievementManager = isoIsland.GetComponent<CIGAchievementManager>();
			}
		return _achievementManager;
		}
	}
	
	
	public BuildingPopupState() : base() {
	}
	
	/// <summary>
	/// Setting a non-null building refreshes the view and starts the refresh coroutine by its name,
	/// so that Leave can stop it by the same name.
	/// </summary>
	public CIGBuilding Building {
		set {
			_building = value;
			if ( value!=null ) {
				((BuildingPopupView)View).UpdateInfo(_building);
				StartCoroutine("UpdateBuildingInfoRoutine");
			} else {
				Debug.LogWarning( "Building value is null" );
			}
		}
		get {
			return _building;
		}
	}
	
	/// <summary>
	/// The sprite is set once, with a PopupImage preferred over the SpriteRenderer, and then the
	/// loop runs for as long as a building is set.
	/// </summary>
	protected IEnumerator UpdateBuildingInfoRoutine () {
		BuildingPopupView view = View as BuildingPopupView;
		
		if ( view!=null && _building!=null ) {
			PopupImage ps = _building.GetComponent<PopupImage>();
			SpriteRenderer sr = _building.GetComponent<SpriteRenderer>();
			if ( ps!=null || sr!=null ) {
				view.SetSprite( ps != null ? ps.sprite : sr.sprite );
			}
		
			// InfoText reports whether the text changes soon; if it does, the loop polls every
			// second, otherwise once a minute.
			while( _building!=null ){
				bool requireRefresh = false;
				bool canSpeedup = false;
				view.SetInfo( _building.InfoText(out requireRefresh, out canSpeedup));
				view.SetSpeedupState(canSpeedup);
				yield return new WaitForSeconds( requireRefresh ? 1f : 60f );
			}
		}
	}
	
	
	public override void Init() {
		base.Init();
		
		// The island is looked up by its root object path, and isoIsland is read from the same
		// object as the CityIsland component.
		GameObject dummy = GameObject.Find("/Island");
		if ( dummy!=null ) {
			island = dummy.GetComponent<CityIsland>();
			
			isoIsland = island.GetComponent<IsometricIsland>();
			
			if ( island==null ) {
				Debug.LogWarning ( string.Format("{0} has no CityIsland", dummy.name) );
			}
		} else {
			Debug.LogWarning ( string.Format("/Island not found") );
		}
	}
	
	public override void Leave(State newState) {
		base.Leave(newState);
		// Stops the refresh loop so it no longer polls the building after the popup is left.
		StopCoroutine( "UpdateBuildingInfoRoutine" );
	}
	
	public void DestroyBuilding () {
		// The building is copied to a local so the confirm callback, which runs after the popup
		// closes, still refers to this building even if _building changes.
		Building building = _building;
		if ( building!=null ) {
			ClosePopup(() => {
				// When no PopupManager is available, no confirmation is shown and nothing is
				// demolished.
				PopupManager popupManager = SingletonMonobehaviour<PopupManager>.InstanceIfAvailable;
				if ( popupManager!=null ) {
					popupManager.RequestFirstGenericPopup( "option_demolish",
					                         Localization.Get("building_destroy"), Localization.Get("destroy_building_confirm"),
					                         Localization.Get("ok"), Localization.Get("cancel"),
					                         () => {
										
											// Demolition starts only when the player confirms; the
											// cancel action is null.
											if ( building!=null ) {
												building.StartDemolishing();
											}
										
										}, null, null);
				}
			});
		}
	}
	
	public void RelocateBuilding () {
		// Moving starts after the popup has closed and uses the island found in Init.
		ClosePopup( () => { island.StartMoving( _building.gameObject ); } );
	}
	
	public void UpgradeBuilding () {
		if ( _building==null ) {
			Debug.LogWarning( "Building is destroyed or null, cannot upgrade" );
			return;
		}
		
		UpgradableBuilding upgrade = _building.GetComponent<UpgradableBuilding>();
		if ( upgrade!=null ) {
			// When StartUpgrade returns false, a non-empty reason is shown in an info popup after
			// this one closes; an empty reason just closes the popup.
			if ( !upgrade.StartUpgrade() ) {
				string errortitle;
				string reason = upgrade.ReasonWhyCantUpgrade( out errortitle );
				if ( !string.IsNullOrEmpty(reason) ) {
					ClosePopup( () => {
						SingletonMonobehaviour<PopupManager>.Instance.ShowInfoPopup( errortitle, reason );
					});
				} else {
					ClosePopup();
				}
			} else {
				ClosePopup();
			}
		} else {
			Debug.LogWarning( string.Format("{0} is not a UpgradableBuilding", _building.gameObject.name) );
		}
	}

	public void SpeedupGold() {
		Currencies speedupCosts = CalcSpeedUpGoldCosts();
		
		SpeedUp ( speedupCosts, true );
	}
	
	public void SpeedupCash() {
		Currencies speedupCosts = CalcSpeedUpCashCosts();
		
		SpeedUp ( speedupCosts, false );
	}
	
	public void SpeedupVideo () {
		// Does nothing when no video is ready.
		if( Singleton<DefaultVideoManager>.Instance.VideoAvailable ) {
			// The achievement manager's video-watched tracking is switched off while this video
			// plays and switched back on in either OnVideoWatched or OnVideoFailed.
			if( AchievementManager != null) AchievementManager.UnregisterVideoWatchedEvent();
			// Each callback removes both handlers, so one shown video triggers at most one of them
			// here.
			Singleton<DefaultVideoManager>.Instance.VideoWatchedEvent += OnVideoWatched;
			Singleton<DefaultVideoManager>.Instance.VideoFailedEvent += OnVideoFailed;
			
            Singleton<DefaultVideoManager>.Instance.ShowVideo();
        }
	}
	
    void OnVideoWatched( bool fullwatch, string reward ){
        Singleton<DefaultVideoManager>.Instance.VideoWatchedEvent -= OnVideoWatched;
        Singleton<DefaultVideoManager>.Instance.VideoFailedEvent -= OnVideoFailed;
        if( AchievementManager != null) AchievementManager.RegisterVideoWatchedEvent();
		
        // A fully watched video pays for the speed-up, so zero costs are spent and gold is not
        // allowed as a fallback.
        if ( fullwatch ) {
			SpeedUp ( Currencies.Zero, false );
		}
    }
	
	void OnVideoFailed(){
		Singleton<DefaultVideoManager>.Instance.VideoWatchedEvent -= OnVideoWatched;
        Singleton<DefaultVideoManager>.Instance.VideoFailedEvent -= OnVideoFailed;
        if( AchievementManager != null) AchievementManager.RegisterVideoWatchedEvent();
		
	}
	
	/// <summary>
	/// Remaining seconds are rounded up to whole minutes. Up to 15 minutes costs 1 gold; longer
	/// times cost 1 plus one for each full 50 minutes. For example, 7200 s gives 120 min, and 1 + 2
	/// = 3 gold.
	/// </summary>
	private Currencies CalcSpeedUpGoldCosts() {
		int ss = GetSecondsLeft();
		int mm = Mathf.CeilToInt ( ss / 60f ); 

		if ( mm <= 15 ) {
			//1 gold
			return new Currencies ("Gold", 1);
		} else {
			//1 gold per 50 min
			return new Currencies ("Gold", 1 + (mm / 50));
		}
	}
	
	private Currencies CalcSpeedUpCashCosts() {
		// Hourly cash profit is taken as at least 10000.
		int cashPerHour = Mathf.RoundToInt ( Mathf.Max ( 10000, (float)isoIsland.gameState.CalculateProfitPerHour().GetValue ("Cash")) );
		
		// Remaining time counts as at least 60 seconds.
		int ss = Mathf.Max ( GetSecondsLeft (), 60 );
		
		// Cost is factor × cash per hour × hours left / 10, with a floor of 750. With factor 1,
		// 10000 per hour and 3600 s, the cost is 1000 cash; with 60 s it is 16.7, which is raised
		// to 750.
		return new Currencies ( "Cash", (decimal)Mathf.Max ( 750f, SingletonMonobehaviour<CIGVariables>.Instance.FactorForSpeedupCostCash() * cashPerHour * ss / 60f / 60f / 10f ) );
	}

	/// <summary>
	/// enableGoldAsAlternativeForCash is passed to SpendCurrencies, and SpeedupGold is the only
	/// caller that sets it to true.
	/// </summary>
	private void SpeedUp ( Currencies costs, bool enableGoldAsAlternativeForCash ) {
		if ( isoIsland != null && isoIsland.gameState != null ) {
			isoIsland.gameState.SpendCurrencies( costs, enableGoldAsAlternativeForCash,
				(bool succes, Currencies spent) => {
					// The callback may run after the popup or the building is gone, so it checks
					// this and _building again before finishing anything.
					if ( succes && !ReferenceEquals(spent, null) && this != null && _building != null ) {
						if ( _building.state==BuildingState.Constructing ) {
							// Any gold spent is tracked with a label that names the kind of
							// speed-up and the building.
							if( spent.GetValue( "Gold" ) > 0 ) Singleton<Trackers>.Instance.Track(new MinGold("Speedup construction", (int)spent.GetValue("Gold"), Building.name));
							_building.FinishConstruction();
						} else if ( _building.state==BuildingState.Demolishing ) {
							if( spent.GetValue( "Gold" ) > 0 ) Singleton<Trackers>.Instance.Track(new MinGold("Speedup destroy", (int)spent.GetValue("Gold"), Building.name));
							_building.FinishDemolishing();
						} else {
							UpgradableBuilding upgradable = _building.GetComponent<UpgradableBuilding>();
							// Gold spent on a building that is not yet activated is tracked as an
							// activation and otherwise as an upgrade; the upgrade is finished
							// either way.
							if ( upgradable && upgradable.IsUpgrading ) {
							    if( spent.GetValue( "Gold" ) > 0 ) {
									ActivatableBuilding activatable = _building.GetComponent<ActivatableBuilding>();
									if ( activatable != null && !activatable.Activated ) {
										Singleton<Trackers>.Instance.Track(new MinGold("Speedup activation", (int)spent.GetValue("Gold"), Building.name));
									} else {
										Singleton<Trackers>.Instance.Track(new MinGold("Speedup upgrade", (int)spent.GetValue("Gold"), Building.name));
									}
								}
								upgradable.FinishUpgrade();
							}
						}
						
						// The popup closes only after a successful spend; a failed spend leaves it
						// open.
						ClosePopup();
					}
				});
		}
	}
	
	/// <summary>
	/// Returns the seconds left on whichever timer is running, rounded down, or 0 when the building
	/// is not constructing, demolishing or upgrading.
	/// </summary>
	private int GetSecondsLeft () {
		int secondsLeft = 0;
		if ( _building.state==BuildingState.Constructing ) {
			secondsLeft = Mathf.FloorToInt((float)_building.ConstructionTimeLeft);
		} else if ( _building.state==BuildingState.Demolishing ) {
			secondsLeft = Mathf.FloorToInt((float)_building.DemolishTimeLeft);
		} else {
			UpgradableBuilding upgradable = _building.GetComponent<UpgradableBuilding>();
			if ( upgradable && upgradable.IsUpgrading ) {
				secondsLeft = Mathf.FloorToInt((float)upgradable.UpgradeTimeLeft);
			}
		}
		
		return secondsLeft;
	}
}

/*
 * Shows the purchase popup for the building held in the static BuildingToBuy. On purchase it
 * closes all popups and hands the building's prefab to the island to start placing it.
 * BuildingToBuy must be set before the state is entered, because Enter reads it.
 */
using UnityEngine;
using IXBERO.Core;
using LanvoRix;
using LanvoRix.Tracking;

public class BuyBuildingPopupState : PopupBaseState {
    public static CIGBuilding BuildingToBuy;

	private CityIsland island;
	
	public BuyBuildingPopupState() : base() {
	}

    public override void Init()
    {
		base.Init();

        GameObject go = GameObject.Find("/Island");
        if (go != null)
            island = go.GetComponent<CityIsland>();
    }

    public override void Enter(IXBERO.Core.State oldState)
    {
        base.Enter(oldState);

        SetBuildingToBuy(BuildingToBuy);
    }

    public void SetBuildingToBuy(CIGBuilding building)
    {
        bool requireRefresh;
        bool canSpeedup;
        var bodyText = building.InfoText(out requireRefresh, out canSpeedup);

        ((BuyBuildingPopupView)View).SetInfo(building.LocalName, bodyText, building.gameObject.GetComponent<SpriteRenderer>().sprite);
    }
	
	public void BuyBuilding () {
        // Queue suppression is forced on while the popups close, so no queued popup opens in
        // between. It is set back to off only if it was off before.
        bool preSuppress = SingletonMonobehaviour<PopupManager>.Instance.SuppressQueue;
        SingletonMonobehaviour<PopupManager>.Instance.SuppressQueue = true;

        SingletonMonobehaviour<PopupManager>.Instance.CloseRecursive();

        // island comes from Init.
        island.StartBuilding(BuildingToBuy.Prefab);

        if (!preSuppress)
        {
            SingletonMonobehaviour<PopupManager>.Instance.SuppressQueue = false;
        }
	}
}

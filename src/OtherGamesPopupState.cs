/*
 * Fills this popup's grid with cross-sell items when the popup is entered. The items come from a
 * CrossSellManager looked up through the service locator.
 */
using IXBERO.Core;
using System.Collections.Generic;
using UnityEngine;
using CrossSelling;

public class OtherGamesPopupState : PopupBaseState
{
	[SerializeField]
	GameObject OtherGameItemPrefab;
	[SerializeField]
	UIGrid Grid;
	List<CrossSellItem> items;

	public OtherGamesPopupState()
	{
	}

	public override void Enter(State oldState)
	{
		base.Enter(oldState);
		CrossSellManager crossSellManager = ServiceLocator.Find<CrossSellManager>();
		// The base Enter has already run, so the popup opens anyway. Its grid stays unfilled and
		// items keeps whatever it held before.
		if (crossSellManager == null) {
			Debug.LogError("No CrossSellManager found");
			return;
		}
		items = crossSellManager.Items;

		OtherGamesPopup.PopulateGrid(items, OtherGameItemPrefab, Grid, null);
	}

}

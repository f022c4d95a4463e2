using System.Collections.Generic;

using CrossSelling.UI.GameList;
using UnityEngine;

namespace CrossSelling
{
	public static class OtherGamesPopup
	{
		/// <summary>
		/// Replaces the grid's children by one item per game, made from the prefab.
		/// </summary>
		public static void PopulateGrid(List<CrossSellItem> items, GameObject itemPrefab, UIGrid grid, string promo)
		{
			for (int i = grid.transform.childCount - 1; i >= 0; i--)
			{
				Object.Destroy(grid.transform.GetChild(i).gameObject);
			}

			foreach (CrossSellItem item in items)
			{
				GameObject child = NGUITools.AddChild(grid.gameObject, itemPrefab);
				child.SetActive(true);
				child.GetComponent<IOtherGameItem>().Init(item, promo);
			}
			grid.Reposition();
		}
	}
}

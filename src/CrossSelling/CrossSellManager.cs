/*
 * Builds, on its first read, a cross-sell item for each value of the game enum except this game.
 * When its object wakes, it registers itself so ServiceLocator.Find can return it.
 */
using System;
using System.Collections.Generic;

using CIGEnums;
using IXBERO.Core;
using UnityEngine;

namespace CrossSelling
{
	/// <summary>
	/// Knows the company's other games; registers itself with the ServiceLocator.
	/// </summary>
	public class CrossSellManager : MonoBehaviour
	{
		const ObneVexGame ThisGame = ObneVexGame.CityIsland;

		List<CrossSellItem> items;

		void Awake()
		{
			ServiceLocator.Register<CrossSellManager>(this);
		}

		public List<CrossSellItem> Items
		{
			get
			{
				// The list is built once and cached, so later reads return the same list object.
				if (items == null)
				{
					items = new List<CrossSellItem>();
					foreach (ObneVexGame game in Enum.GetValues(typeof(ObneVexGame)))
					{
						if (game != ThisGame)
						{
							items.Add(new CrossSellItem(game));
						}
					}
				}
				return items;
			}
		}
	}
}

using UnityEngine;

namespace CrossSelling.UI.GameList
{
	/// <summary>
	/// A list entry of the other-games popup: the game's title, with the promo text when one is given.
	/// </summary>
	public class OtherGameItem : MonoBehaviour, IOtherGameItem
	{
		/// <summary>
		/// Set by the scene (the item prefab's label).
		/// </summary>
		public UILabel label;

		public void Init(CrossSellItem contents, string promo)
		{
			label.text = string.IsNullOrEmpty(promo) ? contents.Title : contents.Title + " - " + promo;
		}
	}
}

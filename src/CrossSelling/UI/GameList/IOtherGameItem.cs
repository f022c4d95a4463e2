/*
 * Contract for a game-list entry filled from a CrossSellItem plus a promo string.
 */
namespace CrossSelling.UI.GameList
{
	public interface IOtherGameItem
	{
		void Init(CrossSellItem contents, string promo);
	}
}

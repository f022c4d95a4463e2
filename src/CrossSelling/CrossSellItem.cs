using System.Text.RegularExpressions;

using CIGEnums;

namespace CrossSelling
{
	/// <summary>
	/// Another game of the company, shown in the other-games list.
	/// </summary>
	public class CrossSellItem
	{
		public ObneVexGame Game { get; private set; }

		/// <summary>
		/// The enum name in words, a space before each capital or digit that follows a small letter.
		/// </summary>
		public string Title { get; private set; }

		public CrossSellItem(ObneVexGame game)
		{
			Game = game;
			Title = Regex.Replace(game.ToString(), "(?<=[a-z])(?=[A-Z0-9])", " ");
		}
	}
}

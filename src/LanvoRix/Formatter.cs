using System;
using System.Globalization;

namespace LanvoRix
{
	/// <summary>
	/// Numbers as the game shows them: 12500 as "12,500", 0.16 as "16%".
	/// </summary>
	public class Formatter
	{
		private static Formatter _instance;

		public static Formatter Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Formatter();
				}
				return _instance;
			}
		}

		public string GameCurrency(decimal value)
		{
			return GameCurrency(value, 0);
		}

		public string GameCurrency(decimal value, int decimals)
		{
			return value.ToString("N" + decimals, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// value is a fraction: 0.16 gives "16%".
		/// </summary>
		public string Percentage(float value)
		{
			return Math.Round(value * 100f).ToString(CultureInfo.InvariantCulture) + "%";
		}

		/// <summary>
		/// A store price in euro, e.g. "€4.99".
		/// </summary>
		public string Price(decimal value)
		{
			return "€" + value.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}

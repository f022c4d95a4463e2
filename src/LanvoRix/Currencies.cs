using System;
using System.Collections.Generic;

namespace LanvoRix
{
	/// <summary>
	/// Amounts by currency name ("Cash", "Gold", "XP", "KeySmall", ...). An instance never changes;
	/// the operators make new ones. A currency that is not held counts as 0.
	/// </summary>
	public class Currencies
	{
		private const decimal Epsilon = 0.0001m;

		private Dictionary<string, decimal> _values = new Dictionary<string, decimal>();

		public Currencies()
		{
		}

		public Currencies(string currency, decimal value)
		{
			_values[currency] = value;
		}

		public static Currencies Zero { get { return new Currencies(); } }

		/// <summary>
		/// The names of the currencies held, in the order they were first added.
		/// </summary>
		public IEnumerable<string> Keys { get { return _values.Keys; } }

		public decimal GetValue(string currency)
		{
			decimal value;
			_values.TryGetValue(currency, out value);
			return value;
		}

		/// <summary>
		/// True when the amount of the currency differs from 0 by more than a tiny epsilon.
		/// </summary>
		public bool ContainsApproximate(string currency)
		{
			return Math.Abs(GetValue(currency)) > Epsilon;
		}

		public static Currencies operator +(Currencies a, Currencies b)
		{
			return Combine(a, b, 1);
		}

		public static Currencies operator -(Currencies a, Currencies b)
		{
			return Combine(a, b, -1);
		}

		/// <summary>
		/// True when a holds at least b of every currency in b.
		/// </summary>
		public static bool operator >=(Currencies a, Currencies b)
		{
			foreach (KeyValuePair<string, decimal> pair in b._values)
			{
				if (a.GetValue(pair.Key) < pair.Value)
				{
					return false;
				}
			}
			return true;
		}

		public static bool operator <=(Currencies a, Currencies b)
		{
			return b >= a;
		}

		private static Currencies Combine(Currencies a, Currencies b, int sign)
		{
			Currencies result = new Currencies();
			foreach (KeyValuePair<string, decimal> pair in a._values)
			{
				result._values[pair.Key] = pair.Value;
			}
			foreach (KeyValuePair<string, decimal> pair in b._values)
			{
				result._values[pair.Key] = result.GetValue(pair.Key) + sign * pair.Value;
			}
			return result;
		}
	}
}

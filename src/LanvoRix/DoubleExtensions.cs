using System;

namespace LanvoRix
{
	public static class DoubleExtensions
	{
		/// <summary>
		/// The two largest units of a time left in seconds: "1d 2h", "1h 05m", "4m 30s", "30s"; empty when
		/// no time is left. Part seconds count as a whole second.
		/// </summary>
		public static string TimeLeftString(this double seconds)
		{
			if (seconds <= 0)
			{
				return string.Empty;
			}
			TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(seconds));
			if (left.Days > 0)
			{
				return string.Format("{0}d {1}h", left.Days, left.Hours);
			}
			if (left.Hours > 0)
			{
				return string.Format("{0}h {1:00}m", left.Hours, left.Minutes);
			}
			if (left.Minutes > 0)
			{
				return string.Format("{0}m {1:00}s", left.Minutes, left.Seconds);
			}
			return string.Format("{0}s", left.Seconds);
		}
	}
}

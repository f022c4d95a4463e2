using System.Collections.Generic;
using System.Linq;

namespace IXBERO.Cloud
{
	/// <summary>
	/// A board that never changes: entries sorted by the four scores, highest first (equal scores
	/// keep their given order), ranked consecutively from FirstRank. An entry is known by its
	/// InstallUuid.
	/// </summary>
	public class Leaderboard : ILeaderboard
	{
		private readonly List<ILeaderboardEntry> _entries;

		public IList<ILeaderboardEntry> Entries { get { return _entries.AsReadOnly(); } }
		public int FirstRank { get; private set; }

		public Leaderboard(IEnumerable<ILeaderboardEntry> entries, int firstRank)
		{
			_entries = entries.OrderByDescending(e => e.PrimaryScore)
				.ThenByDescending(e => e.SecondaryScore)
				.ThenByDescending(e => e.TertiaryScore)
				.ThenByDescending(e => e.QuaternaryScore)
				.ToList();
			FirstRank = firstRank;
		}

		/// <summary>
		/// -1 when the entry is not on this board.
		/// </summary>
		public int GetRank(ILeaderboardEntry entry)
		{
			int index = IndexOf(entry);
			return index < 0 ? -1 : index + FirstRank;
		}

		/// <summary>
		/// A new board with the entry in place of the one of the same install (or added), sorted
		/// again, from the same first rank.
		/// </summary>
		public ILeaderboard UpdateEntry(ILeaderboardEntry entry)
		{
			List<ILeaderboardEntry> entries = _entries.Where(e => e.InstallUuid != entry.InstallUuid).ToList();
			entries.Add(entry);
			return new Leaderboard(entries, FirstRank);
		}

		/// <summary>
		/// A new board of the entry and up to paddingSize entries on each side, keeping their ranks;
		/// this board when the entry is not on it.
		/// </summary>
		public ILeaderboard ShrinkBoardAround(ILeaderboardEntry entry, int paddingSize)
		{
			int index = IndexOf(entry);
			if (index < 0) {
				return this;
			}
			int start = System.Math.Max(0, index - paddingSize);
			int end = System.Math.Min(_entries.Count, index + paddingSize + 1);
			return new Leaderboard(_entries.GetRange(start, end - start), FirstRank + start);
		}

		private int IndexOf(ILeaderboardEntry entry)
		{
			return _entries.FindIndex(e => e.InstallUuid == entry.InstallUuid);
		}
	}
}

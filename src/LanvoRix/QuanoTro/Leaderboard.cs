/*
 * Keeps an ordered window of leaderboard entries in which FirstRank is the rank given to the first
 * entry in the list. Changes that reorder go through sortLeaderboard, which sorts with the
 * caller's comparison and then numbers entries consecutively from FirstRank, so Rank fields follow
 * list order. UpdateRecord inserts or overwrites one player's scores and trims the list toward its
 * size. ShrinkBoardAround cuts the list down to a window around one player. The entries, first
 * rank and size round-trip through the storage dictionary.
 */
using System;
using System.Collections.Generic;
using IXBERO.Storage;

namespace LanvoRix.QuanoTro
{
	public class Leaderboard : IStorable
	{
		[Obsolete("Not used anymore, But needed to not crash stroage.", true)]
		private class StorableRecords : StorableList<ScoreRecord>
		{
		}
		
		[Obsolete("Not used anymore, But needed to not crash stroage.", true)]
		private class Users
		{
		}
		
		private class Entries : StorableList<LeaderboardEntry>
		{
		}

		private const string RecordsKey = "entries";
		private const string FirstRankKey = "firstRank";
		private const string SizeKey = "size";

		private Comparison<LeaderboardEntry> sort;
		private Entries _records = new Entries();
		
		public List<LeaderboardEntry> Records { get { return _records; } }
		public int FirstRank { get { return _firstRank; } }
		
		private int _firstRank = 1;
		/// <summary>
		/// Defaults of 20 entries and first rank 1 apply when neither a constructor nor storage
		/// sets them.
		/// </summary>
		private int _size = 20;
		
		public Leaderboard ()
		{
		}
		
		public Leaderboard (int size, int startsAt)
		{
			_size = size;
			_firstRank = startsAt;
			_records = new Entries();
		}
		
		/// <summary>
		/// Copies the given entries into a new list and numbers them from startsAt in the order
		/// given, without sorting.
		/// </summary>
		public Leaderboard (int size, int startsAt, List<LeaderboardEntry> records)
		{
			_size = size;
			_firstRank = startsAt;
			_records = new Entries();

			_records.AddRange(records);
			
			setRanks();
		}
		
		#region IStorable implementation
		
		/// <summary>
		/// The entries object is cast straight from the dictionary, so storage must hand back an
		/// Entries instance under this key. A missing rank or size key keeps the current value.
		/// </summary>
		void IStorable.FromStorage (IDictionary<string, object> dict)
		{
			if (dict.ContainsKey(RecordsKey))
				_records = (Entries) dict[RecordsKey];
			
			else
				_records = new Entries();
			
			if (dict.ContainsKey(FirstRankKey))
				_firstRank = (int) dict[FirstRankKey];
		
			if (dict.ContainsKey(SizeKey))
				_size = (int) dict[SizeKey];
		}
		
		IDictionary<string, object> IStorable.ToStorage ()
		{
			IDictionary<string, object> dict = new Dictionary<string, object>();
			
			dict[RecordsKey] = _records;
			dict[FirstRankKey] = _firstRank;
			dict[SizeKey] = _size;

			return dict;
		}
		
		#endregion

		public Leaderboard ReOrder (Comparison<LeaderboardEntry> sort)
		{
			sortLeaderboard(sort);
			return this;
		}

		/// <summary>
		/// Rank is list index plus FirstRank, so with FirstRank 11 the third entry gets 13. An
		/// entry whose Sagid is not on the board gives FirstRank − 1, because FindIndex returns −1.
		/// </summary>
		public int GetRank(LeaderboardEntry entry)
		{
			return _records.FindIndex(u => u.Sagid.Equals(entry.Sagid)) + FirstRank;
		}

		public void UpdateRecord(string sagid, string username, int primaryScore, int secondaryScore, int tertiaryScore, int quaternaryScore, Comparison<LeaderboardEntry> sort)
		{
			LeaderboardEntry entry;
			
			// Players are matched by Sagid; an unknown Sagid appends a new entry before sorting.
			if (_records.Exists (u => u.Sagid.Equals (sagid)))
				entry = _records.Find (u => u.Sagid.Equals (sagid));
			
			else {
				entry = new LeaderboardEntry ();
				entry.Sagid = sagid;
				_records.Add (entry);
			}
			
			entry.Username = username;
			entry.PrimaryScore = primaryScore;
			entry.SecondaryScore = secondaryScore;
			entry.TertiaryScore = tertiaryScore;
			entry.QuaternaryScore = quaternaryScore;
			
			sortLeaderboard (sort);
			
			// Removes at most one entry per call, the last one after sorting. With size 20 and 21
			// entries it drops the 21st, which may be the entry just added.
			if (_size < _records.Count)
				_records.RemoveAt (_records.Count - 1);
		}
		
		public void ShrinkBoardAround(string sagid, int paddingSize, Comparison<LeaderboardEntry> sort)
		{
			sortLeaderboard(sort);

			int sagPosition = _records.FindIndex (u => u.Sagid.Equals (sagid));

			if (sagPosition != -1) {
				// Example: with 30 entries, the player at index 10 and padding 2 give start 8 and
				// end 13, keeping indexes 8 to 12. At index 1 the start clamps to 0, giving
				// indexes 0 to 3.
				int start = Math.Min(_records.Count, Math.Max(0, sagPosition - paddingSize));
				int end = Math.Min(_records.Count, sagPosition + paddingSize + 1);

				List<LeaderboardEntry> records = _records.GetRange(start, end - start);

				_records = new Entries();
				
				_records.AddRange(records);
			}

			// The kept entries still carry the ranks from the sort above, so the first kept rank
			// becomes FirstRank; in the example above, with FirstRank 1, it becomes 9. When the
			// Sagid is not found, the list is only sorted and FirstRank stays the same.
			if (_records.Count > 0)
				_firstRank = _records[0].Rank;
		}
		
		private void sortLeaderboard (Comparison<LeaderboardEntry> sort)
		{
			_records.Sort (sort);
			setRanks ();
		}
		
		/// <summary>
		/// Entries that tie under the comparison still get distinct, consecutive ranks in list
		/// order.
		/// </summary>
		private void setRanks ()
		{
			int currentRank = _firstRank;
			
			foreach (LeaderboardEntry entry in _records)
				entry.Rank = currentRank++;
		}
	}
}

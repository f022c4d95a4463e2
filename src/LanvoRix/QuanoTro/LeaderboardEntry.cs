/*
 * Holds one player's leaderboard row: an id, a name, four integer scores and a rank. The id, name
 * and scores round-trip through the storage dictionary, but Rank does not, so a loaded entry has
 * Rank 0 until a Leaderboard numbers it again. Copy builds an independent entry with every
 * property, Rank included.
 */
using System.Collections.Generic;
using IXBERO.Storage;

namespace LanvoRix.QuanoTro
{
	public class LeaderboardEntry : IStorable
	{
		private const string UsernameKey = "Username";
		private const string PrimaryScoreKey = "PrimaryScore";
		private const string SecondaryScoreKey = "SecondaryScore";
		private const string TertiaryScoreKey = "TertiaryScore";
		private const string QuaternaryScoreKey = "QuaternaryScore";
		private const string SagidKey = "SagId";

		public string Username { get; set; }
		public string Sagid { get; set; }
		public int PrimaryScore { get; set; }
		public int SecondaryScore { get; set; }
		public int TertiaryScore { get; set; }
		public int QuaternaryScore { get; set; }
		/// <summary>
		/// Set by the owning Leaderboard from list position, not read from storage.
		/// </summary>
		public int Rank { get; set; }

		public LeaderboardEntry ()
		{
		}
		
		public LeaderboardEntry (string sagid, string username, int primaryScore, int secondaryScore, int tertiaryScore, int quaternaryScore)
		{
			Sagid = sagid;
			Username = username;
			PrimaryScore = primaryScore;
			SecondaryScore = secondaryScore;
			TertiaryScore = tertiaryScore;
			QuaternaryScore = quaternaryScore;
		}

		#region IStorable implementation
		
		/// <summary>
		/// Each field is read only when its key exists, so absent keys keep whatever the entry
		/// held. Score values must be boxed ints for the casts to succeed.
		/// </summary>
		void IStorable.FromStorage (IDictionary<string, object> dict)
		{
			if (dict.ContainsKey (UsernameKey))
				Username = (string)dict [UsernameKey];
			
			if (dict.ContainsKey (PrimaryScoreKey))
				PrimaryScore = (int)dict [PrimaryScoreKey];
			
			if (dict.ContainsKey (SecondaryScoreKey))
				SecondaryScore = (int)dict [SecondaryScoreKey];

			if (dict.ContainsKey (TertiaryScoreKey))
				TertiaryScore = (int)dict [TertiaryScoreKey];

			if (dict.ContainsKey (QuaternaryScoreKey))
				QuaternaryScore = (int)dict [QuaternaryScoreKey];
						
			if (dict.ContainsKey (SagidKey))
				Sagid = (string) dict [SagidKey];
		}
		
		IDictionary<string, object> IStorable.ToStorage ()
		{
			IDictionary<string, object> result = new Dictionary<string, object> ();
			
			result [UsernameKey] = Username;
			result [PrimaryScoreKey] = PrimaryScore;
			result [SecondaryScoreKey] = SecondaryScore;
			result [TertiaryScoreKey] = TertiaryScore;
			result [QuaternaryScoreKey] = QuaternaryScore;
			result[SagidKey] = Sagid;
			
			return result;
		}
		
		#endregion

		/// <summary>
		/// Returns a new object, so changing the copy's scores or rank leaves this entry and the
		/// board holding it unchanged.
		/// </summary>
		public LeaderboardEntry Copy ()
		{
			return new LeaderboardEntry {
				Username = this.Username, 
				Sagid = this.Sagid,
				PrimaryScore = this.PrimaryScore, 
				SecondaryScore = this.SecondaryScore,
				TertiaryScore = this.TertiaryScore,
				QuaternaryScore = this.QuaternaryScore,
				Rank = this.Rank
			};
		}
	}
}

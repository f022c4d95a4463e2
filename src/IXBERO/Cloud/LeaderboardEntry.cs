/*
 * Holds one leaderboard row as values that only the constructor sets. The four scores are the keys
 * the Leaderboard sorts by, highest first, and InstallUuid is what the board matches entries by
 * when it ranks, replaces or shrinks.
 */
namespace IXBERO.Cloud
{
	/// <summary>
	/// One row of a board as the leaderboard service hands it out.
	/// </summary>
	public class LeaderboardEntry : ILeaderboardEntry
	{
		public string Playername { get; private set; }
		public string InstallUuid { get; private set; }
		public int PrimaryScore { get; private set; }
		public int SecondaryScore { get; private set; }
		public int TertiaryScore { get; private set; }
		public int QuaternaryScore { get; private set; }
		/// <summary>
		/// Votes and IslandReady play no part in the board's ordering or matching.
		/// </summary>
		public int Votes { get; private set; }
		public bool IslandReady { get; private set; }

		public LeaderboardEntry(string playername, string installUuid, int primaryScore, int secondaryScore, int tertiaryScore, int quaternaryScore, int votes, bool islandReady)
		{
			Playername = playername;
			InstallUuid = installUuid;
			PrimaryScore = primaryScore;
			SecondaryScore = secondaryScore;
			TertiaryScore = tertiaryScore;
			QuaternaryScore = quaternaryScore;
			Votes = votes;
			IslandReady = islandReady;
		}
	}
}

/*
 * Leaderboard entries with ranking, plus update and shrink operations that each return an
 * ILeaderboard.
 */
using System.Collections.Generic;

namespace IXBERO.Cloud
{public interface ILeaderboard
	{
		IList<ILeaderboardEntry> Entries { get; }
		
		int GetRank(ILeaderboardEntry entry);
		
		ILeaderboard UpdateEntry(ILeaderboardEntry entry);
		
		ILeaderboard ShrinkBoardAround(ILeaderboardEntry entry, int paddingSize);
	}
}

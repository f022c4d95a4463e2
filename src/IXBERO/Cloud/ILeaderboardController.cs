/*
 * Leaderboard controller offering four board views (country or global, local or top), rank and
 * vote state, score signing and uploads; its login members are marked obsolete.
 */
using System;

using IXBERO.Scheduling;

namespace IXBERO.Cloud
{public interface ILeaderboardController 
	{
		Leaderboard GetCountryLocal();
		Leaderboard GetCountryTop();
		Leaderboard GetGlobalLocal();
		Leaderboard GetGlobalTop();
		
		bool InCountryTop { get; }
		System.DateTime VotesResetAt { get; }
		int VotesLeft { get; }
		bool InGlobalTop { get; }
		int CountryRank { get; }
		int GlobalRank { get; }
		/// <summary>
		/// Obsolete members still compile, but each use raises a compiler warning.
		/// </summary>
		[Obsolete("No longer needed! Leaderboard Controller now uses IPlayernames for all login features.")]
		bool IsLoggedIn { get; }
		
		
		[Obsolete("No longer needed! Leaderboard Controller now uses IPlayernames to get access tokens.")]
		void LogOut();
		
		string SignRecord(IScoreRecord record, string leaderboardSecret);
		[Obsolete("No longer needed! Leaderboard Controller now uses IPlayernames to get access tokens.")]
		ICoroutineTask<LeaderboardErrors?> Login(string username, string password, string installUuid);
		ICoroutineTask<LeaderboardErrors?> Vote(string installUuid, bool upVote);
		/// <summary>
		/// Score and leaderboard updates return a plain IYieldStatement with no error value, unlike
		/// Vote.
		/// </summary>
		IYieldStatement UpdateScore(IScoreRecord record);
		IYieldStatement UpdateLeaderboards();
		[Obsolete("No longer needed! Leaderboard Controller now uses IPlayernames for all login features.")]
		event Action LoginLostEvent;
		
	}}

/*
 * Leaderboard errors numbered zero to three in declaration order.
 */
namespace IXBERO.Cloud
{public enum LeaderboardErrors {
		PlayernameNotFound,
		IncorrectPassword,
		NoInternet,
		GeneralError
	}}

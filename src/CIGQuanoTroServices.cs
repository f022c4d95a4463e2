using UnityEngine;
using IXBERO.Cloud;
using IXBERO.Core;
using IXBERO.Scheduling;
using ScoreRecord = LanvoRix.QuanoTro.ScoreRecord;

/// <summary>
/// The player name and leaderboard services. Each board getter first sends the player's figures
/// (level, population, level progress, trees donated) as a score, then puts the player's entry
/// into the board the service hands out.
/// </summary>
public class CIGQuanoTroServices : SingletonMonobehaviour<CIGQuanoTroServices>
{
	/// <summary>
	/// Rows kept on each side of the player on a personal board: only the player's own.
	/// </summary>
	private const int PersonalPadding = 0;

	public IPlayernameController Playernames { get; private set; }
	public ILeaderboardController Leaderboards { get; private set; }

	private void Awake()
	{
		Playernames = new PlayernameController();
		Leaderboards = new LeaderboardController(Playernames);
		ServiceLocator.Register<IScheduler>(new UnityScheduler());
	}

	public Leaderboard GetGlobalLeaderboard(int level, int population, int levelProgress, int treesDonated)
	{
		ILeaderboardEntry entry = SendScore(level, population, levelProgress, treesDonated);
		return TopBoard(Leaderboards.GetGlobalTop(), Leaderboards.InGlobalTop, entry);
	}

	public Leaderboard GetPersonalGlobalLeaderboard(int level, int population, int levelProgress, int treesDonated)
	{
		ILeaderboardEntry entry = SendScore(level, population, levelProgress, treesDonated);
		return PersonalBoard(Leaderboards.GetGlobalLocal(), entry);
	}

	public Leaderboard GetCountryLeaderboard(int level, int population, int levelProgress, int treesDonated)
	{
		ILeaderboardEntry entry = SendScore(level, population, levelProgress, treesDonated);
		return TopBoard(Leaderboards.GetCountryTop(), Leaderboards.InCountryTop, entry);
	}

	public Leaderboard GetPersonalCountryLeaderboard(int level, int population, int levelProgress, int treesDonated)
	{
		ILeaderboardEntry entry = SendScore(level, population, levelProgress, treesDonated);
		return PersonalBoard(Leaderboards.GetCountryLocal(), entry);
	}

	public bool IsValidUsernameAndPassword(string username, string password)
	{
		return Playernames.IsValidPlayername(username) && Playernames.IsValidPassword(password);
	}

	public string LocalizeServerErrorCode(PlayernameErrors error)
	{
		switch (error) {
		case PlayernameErrors.DuplicatePlayername:
			return Localization.Get("ssp_error_duplicate_playername");
		case PlayernameErrors.ProfanePlayername:
			return Localization.Get("ssp_error_profane_playername");
		case PlayernameErrors.PlayernameNotFound:
			return Localization.Get("ssp_error_playername_not_found");
		case PlayernameErrors.IncorrectPassword:
			return Localization.Get("ssp_error_incorrect_password");
		case PlayernameErrors.NoInternet:
			return Localization.Get("ssp_error_no_internet");
		default:
			return Localization.Get("ssp_error_general");
		}
	}

	/// <summary>
	/// The player's entry under the player name, or "you" before the player has logged in.
	/// </summary>
	private ILeaderboardEntry SendScore(int level, int population, int levelProgress, int treesDonated)
	{
		string name = Playernames.IsPlayerLoggedIn ? Playernames.PlayerName : Localization.Get("leaderboard_you");
		Leaderboards.UpdateScore(new ScoreRecord {
			Username = name,
			Sauid = Playernames.PlayerUuid,
			Sagid = Playernames.InstallUuid,
			PrimaryScore = level,
			SecondaryScore = population,
			TertiaryScore = levelProgress,
			QuaternaryScore = treesDonated,
			IslandReady = true
		});
		return new LeaderboardEntry(name, Playernames.InstallUuid, level, population, levelProgress, treesDonated, 0, true);
	}

	/// <summary>
	/// A top board holds the player only while the player is in the top.
	/// </summary>
	private static Leaderboard TopBoard(Leaderboard board, bool inTop, ILeaderboardEntry entry)
	{
		return inTop ? (Leaderboard)board.UpdateEntry(entry) : board;
	}

	private static Leaderboard PersonalBoard(Leaderboard local, ILeaderboardEntry entry)
	{
		return (Leaderboard)local.UpdateEntry(entry).ShrinkBoardAround(entry, PersonalPadding);
	}
}

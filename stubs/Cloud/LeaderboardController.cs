// Stands in for the leaderboard server: its players are those of stubs/Cloud/players.txt (copied
// beside the program; name,install uuid,country code and the four scores a line, # starts a
// comment) plus the scores sent by UpdateScore. Each call is answered at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IXBERO.Cloud;
using IXBERO.Scheduling;
using ScoreRecord = LanvoRix.QuanoTro.ScoreRecord;

public class LeaderboardController : ILeaderboardController
{
	public const int TopSize = 10;
	/// <summary>
	/// Entries kept on each side of the player on a local board.
	/// </summary>
	public const int LocalPadding = 5;
	/// <summary>
	/// The country that the server's address lookup gives this client; a record without a country
	/// code is put there.
	/// </summary>
	public const string ClientCountry = "NL";

	private readonly IPlayernameController _playernames;
	private readonly List<ScoreRecord> _records;

	public LeaderboardController(IPlayernameController playernames)
	{
		_playernames = playernames;
		_records = ReadPlayers(Path.Combine(AppContext.BaseDirectory, "stubs", "Cloud", "players.txt"));
	}

	/// <summary>
	/// The record replaces the one of the same install (Sagid).
	/// </summary>
	public IYieldStatement UpdateScore(IScoreRecord record)
	{
		_records.RemoveAll(r => r.Sagid == record.Sagid);
		_records.Add(new ScoreRecord {
			Username = record.Username,
			Sagid = record.Sagid,
			CountryCode = string.IsNullOrEmpty(record.CountryCode) ? ClientCountry : record.CountryCode,
			PrimaryScore = record.PrimaryScore,
			SecondaryScore = record.SecondaryScore,
			TertiaryScore = record.TertiaryScore,
			QuaternaryScore = record.QuaternaryScore,
			IslandReady = record.IslandReady
		});
		CoroutineTask<object> upload = new CoroutineTask<object>();
		upload.Finish(null);
		return upload;
	}

	public Leaderboard GetGlobalTop() { return Top(Board(null)); }
	public Leaderboard GetGlobalLocal() { return Local(Board(null)); }
	public Leaderboard GetCountryTop() { return Top(Board(PlayerCountry)); }
	public Leaderboard GetCountryLocal() { return Local(Board(PlayerCountry)); }

	/// <summary>
	/// The ranks are -1 until this install has sent a score.
	/// </summary>
	public int GlobalRank { get { return Rank(Board(null)); } }
	public int CountryRank { get { return Rank(Board(PlayerCountry)); } }
	public bool InGlobalTop { get { return GlobalRank >= 1 && GlobalRank <= TopSize; } }
	public bool InCountryTop { get { return CountryRank >= 1 && CountryRank <= TopSize; } }

	private string PlayerCountry
	{
		get
		{
			ScoreRecord mine = _records.Find(r => r.Sagid == _playernames.InstallUuid);
			return mine == null ? ClientCountry : mine.CountryCode;
		}
	}

	/// <summary>
	/// Every player of the country (of all countries for null), ranked from 1.
	/// </summary>
	private Leaderboard Board(string country)
	{
		return new Leaderboard(_records.Where(r => country == null || r.CountryCode == country)
			.Select(r => (ILeaderboardEntry)new LeaderboardEntry(r.Username, r.Sagid, r.PrimaryScore, r.SecondaryScore, r.TertiaryScore, r.QuaternaryScore, 0, r.IslandReady)), 1);
	}

	private static Leaderboard Top(Leaderboard board)
	{
		return new Leaderboard(board.Entries.Take(TopSize), 1);
	}

	/// <summary>
	/// The top board while this install has sent no score.
	/// </summary>
	private Leaderboard Local(Leaderboard board)
	{
		ILeaderboardEntry mine = Mine(board);
		return mine == null ? Top(board) : (Leaderboard)board.ShrinkBoardAround(mine, LocalPadding);
	}

	private int Rank(Leaderboard board)
	{
		ILeaderboardEntry mine = Mine(board);
		return mine == null ? -1 : board.GetRank(mine);
	}

	private ILeaderboardEntry Mine(Leaderboard board)
	{
		return board.Entries.FirstOrDefault(e => e.InstallUuid == _playernames.InstallUuid);
	}

	private static List<ScoreRecord> ReadPlayers(string path)
	{
		List<ScoreRecord> records = new List<ScoreRecord>();
		foreach (string line in File.ReadAllLines(path)) {
			string[] fields = line.Split(',');
			if (line.TrimStart().StartsWith("#") || fields.Length < 7) {
				continue;
			}
			records.Add(new ScoreRecord {
				Username = fields[0].Trim(),
				Sagid = fields[1].Trim(),
				CountryCode = fields[2].Trim(),
				PrimaryScore = int.Parse(fields[3], CultureInfo.InvariantCulture),
				SecondaryScore = int.Parse(fields[4], CultureInfo.InvariantCulture),
				TertiaryScore = int.Parse(fields[5], CultureInfo.InvariantCulture),
				QuaternaryScore = int.Parse(fields[6], CultureInfo.InvariantCulture),
				IslandReady = true
			});
		}
		return records;
	}

	public DateTime VotesResetAt { get { throw new NotSupportedException(); } }
	public int VotesLeft { get { throw new NotSupportedException(); } }
	public bool IsLoggedIn { get { throw new NotSupportedException(); } }
	public event Action LoginLostEvent;
	public void LogOut() { throw new NotSupportedException(); }
	public string SignRecord(IScoreRecord record, string leaderboardSecret) { throw new NotSupportedException(); }
	public ICoroutineTask<LeaderboardErrors?> Login(string username, string password, string installUuid) { throw new NotSupportedException(); }
	public ICoroutineTask<LeaderboardErrors?> Vote(string installUuid, bool upVote) { throw new NotSupportedException(); }
	public IYieldStatement UpdateLeaderboards() { throw new NotSupportedException(); }
}

/*
 * Tests the online parts in two ways: through the scene and directly on the data types. The scene
 * side covers the leaderboards popup, the create and login forms with their localized refusals,
 * the name and password check, and scores sent to the global and country boards. The direct side
 * covers storage round trips, the QuanoTro board's ranking, capping and shrinking, the cloud
 * board's four-score sort, and reading score and player records from JSON, including their
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Boomlagoon.JSON;
using IXBERO.Cloud;
using IXBERO.Core;
using IXBERO.Storage;
using LanvoRix.QuanoTro;

using Xunit;

using CloudBoard = IXBERO.Cloud.Leaderboard;
using CloudEntry = IXBERO.Cloud.LeaderboardEntry;
using QuanoTroBoard = LanvoRix.QuanoTro.Leaderboard;
using QuanoTroEntry = LanvoRix.QuanoTro.LeaderboardEntry;

/// <summary>
/// J14 (leaderboards), J15 (accounts), J24 (storage records), J25 (QuanoTro ranking), J26 (JSON records).
/// The server stand-in's players (stubs/Cloud/players.txt): 12, of whom 5 in NL, the client's country; a new
/// game (level 1, nobody living there) ranks 13th of all and 6th in NL.
/// </summary>
public class CloudTests : SceneFixture
{
	/// <summary>
	/// Resolved through the singleton on each access, so a freshly built scene is always used.
	/// </summary>
	CIGQuanoTroServices QuanoTro { get { return SingletonMonobehaviour<CIGQuanoTroServices>.Instance; } }

	void Open<T>() where T : State
	{
		// Requests the popup with no argument; the frame lets the popup manager show it, and the
		// assertion confirms it is on top.
		SingletonMonobehaviour<PopupManager>.Instance.RequestFirstPopup<T>(null);
		Host.Frame();
		Assert.IsType<T>(Top);
	}

	/// <summary>
	/// The form's call, then a frame for the server's answer.
	/// </summary>
	void Submit(string method, string name, string password)
	{
		// The name and password go to the form's method as its arguments.
		Click(method, name, password);
		Host.Frame();
	}

	[Fact]
	public void LeaderboardsShowTheTopAndThePlayersOwnRank()
	{
		Click("OpenLeaderboardsPopup");
		Assert.IsType<LeaderboardsPopupState>(Top);
		Assert.Equal(13, QuanoTro.Leaderboards.GlobalRank);
		string global = Screen();
		Assert.Contains("MayorMia", global);
		Assert.Contains("IslandJoe", global);
		// Sam is one of the server's players but is outside the top the global view shows.
		Assert.DoesNotContain("Sam", global);
		// The player's own row carries the global rank computed for a new game.
		Assert.Contains("13. " + Localization.Get("leaderboard_you"), global);

		// The country view lists only NL players, so IslandJoe drops out and the player's own row
		// becomes 6th.
		Click("SwitchToCountry");
		string country = Screen();
		Assert.Contains("Lotte88", country);
		Assert.DoesNotContain("IslandJoe", country);
		Assert.Contains("6. " + Localization.Get("leaderboard_you"), country);
		Assert.Equal(6, QuanoTro.Leaderboards.CountryRank);

		Click("OpenLoginPopup");
		Assert.IsType<SSPLoginPopupState>(Top);
	}

	[Fact]
	public void APlayerInTheTopIsOnItOnceUnderTheAccountName()
	{
		// Creating the account makes the next score go out under the account name "alice".
		QuanoTro.Playernames.CreatePlayerName("alice", "secret1");

		// A primary score of 30 tops the board: alice is first of 10 entries and appears once for
		// this install.
		CloudBoard top = QuanoTro.GetGlobalLeaderboard(30, 20000, 50, 0);
		Assert.Equal(10, top.Entries.Count);
		Assert.Equal("alice", top.Entries[0].Playername);
		Assert.Single(top.Entries, e => e.InstallUuid == QuanoTro.Playernames.InstallUuid);
		CloudBoard mine = QuanoTro.GetPersonalGlobalLeaderboard(30, 20000, 50, 0);
		// The personal board holds just the player's entry, ranked 1.
		Assert.Equal(1, mine.GetRank(mine.Entries.Single()));

		// A later, lower score replaces the first: the player drops out of the top.
		top = QuanoTro.GetGlobalLeaderboard(1, 0, 0, 0);
		Assert.DoesNotContain(top.Entries, e => e.Playername == "alice");
		Assert.Equal(13, QuanoTro.Leaderboards.GlobalRank);
		Assert.Equal(6, QuanoTro.GetPersonalCountryLeaderboard(1, 0, 0, 0).FirstRank);
	}

	[Fact]
	public void AccountIsCreatedAndTheServersRefusalsArePoppedUpLocalized()
	{
		IPlayernameController names = QuanoTro.Playernames;
		Open<SSPCreatePopupState>();
		Submit("TryCreate", "alice", "secret1");
		// A successful create closes the form with no popup left and logs the player in.
		Assert.Null(Host.Popup());
		Assert.True(names.IsPlayerLoggedIn);
		Assert.Equal("alice", names.PlayerName);
		string aliceUuid = names.PlayerUuid;

		// Each row gives the form to open, the method, the name, the password and the localization
		// key of the expected message. "ALICE" counting as a duplicate shows that names are
		// compared without case.
		var refusals = new[] {
			Tuple.Create(typeof(SSPCreatePopupState), "TryCreate", "ALICE", "secret2", "ssp_error_duplicate_playername"),
			Tuple.Create(typeof(SSPLoginPopupState), "TryLogin", "alice", "wrong11", "ssp_error_incorrect_password"),
			Tuple.Create(typeof(SSPLoginPopupState), "TryLogin", "bob", "secret1", "ssp_error_playername_not_found"),
		};
		foreach (var refusal in refusals) {
			if (refusal.Item1 == typeof(SSPCreatePopupState)) {
				Open<SSPCreatePopupState>();
			} else {
				Open<SSPLoginPopupState>();
			}
			Submit(refusal.Item2, refusal.Item3, refusal.Item4);
			Assert.IsType<GenericPopupState>(Top);
			Assert.Contains(Localization.Get(refusal.Item5), Screen());
			Click("ClosePopup");
			Assert.Null(Host.Popup());
			// No refusal logs the current account out or replaces it.
			Assert.Equal(aliceUuid, names.PlayerUuid);
		}

		Open<SSPCreatePopupState>();
		Submit("TryCreate", "bob", "secret2");
		Assert.Equal("bob", names.PlayerName);
		Open<SSPLoginPopupState>();
		// The login with "Alice" succeeds and returns to the first account's uuid, again ignoring
		// case.
		Submit("TryLogin", "Alice", "secret1");
		Assert.Null(Host.Popup());
		Assert.Equal(aliceUuid, names.PlayerUuid);
	}

	/// <summary>
	/// The rows mark the limits. Names need 3 to 20 letters or digits: "ab" fails, 20 characters
	/// pass and 21 fail. Passwords need at least 6 characters: "12345" fails and "123456" passes.
	/// Spaces, punctuation and a null name fail.
	/// </summary>
	[Theory]
	[InlineData("a", "b", false)]
	[InlineData("ab", "secret1", false)]
	[InlineData("abc", "12345", false)]
	[InlineData("abc", "123456", true)]
	[InlineData("al ce", "secret1", false)]
	[InlineData("al!ce", "secret1", false)]
	[InlineData("abcdefghij0123456789", "secret1", true)]
	[InlineData("abcdefghij0123456789x", "secret1", false)]
	[InlineData(null, "secret1", false)]
	public void InvalidInputNeverReachesTheServer(string name, string password, bool valid)
	{
		Assert.Equal(valid, QuanoTro.IsValidUsernameAndPassword(name, password));
		Open<SSPLoginPopupState>();
		Submit("TryLogin", name, password);
		// Valid input reaches the server, which knows no such player.
		Assert.IsType(valid ? typeof(GenericPopupState) : typeof(SSPLoginPopupState), Top);
		Assert.False(QuanoTro.Playernames.IsPlayerLoggedIn);
	}

	static T RoundTrip<T>(IStorable stored, T fresh) where T : IStorable
	{
		// Loads the stored copy into an object that already has content, so a passing comparison
		// also proves that load replaces old entries and does not merge with them.
		fresh.FromStorage(stored.ToStorage());
		return fresh;
	}

	[Fact]
	public void StorageRecordsComeBackWithTheSameValues()
	{
		var dictionary = new StorableDictionary<int> { { "a", 1 }, { "b", 2 } };
		Assert.Equal(dictionary, RoundTrip(dictionary, new StorableDictionary<int> { { "old", 9 } }));

		var list = new StorableList<string> { "z", "x", "y" };
		// A list is stored as a dictionary keyed by each item's index as a string.
		Assert.Equal(new[] { "0", "1", "2" }, list.ToStorage().Keys);
		Assert.Equal(list, RoundTrip(list, new StorableList<string> { "old" }));
		var storedOutOfOrder = new Dictionary<string, object> { { "1", "x" }, { "2", "y" }, { "0", "z" } };
		var restored = new StorableList<string>();
		// Loading sorts by the index keys, not by the order the keys arrive in, so the list comes
		// back z, x, y.
		restored.FromStorage(storedOutOfOrder);
		Assert.Equal(list, restored);

		DateTime expires = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
		AccessToken token = RoundTrip(new AccessToken("t0k", "leaderboards", expires), new AccessToken());
		Assert.Equal(new object[] { "t0k", "leaderboards", expires.Ticks }, new object[] { token.Token, token.Scope, token.Expires.Ticks });
		// A token made without an expiry counts as expired.
		Assert.True(new AccessToken().hasExpired);
		Assert.False(token.hasExpired);

		QuanoTroEntry entry = RoundTrip(new QuanoTroEntry("g1", "alice", 4, 300, 50, 2) { Rank = 7 }, new QuanoTroEntry());
		// Rank is not stored, so it comes back as 0 instead of the 7 that was set.
		Assert.Equal(new object[] { "g1", "alice", 4, 300, 50, 2, 0 },
			new object[] { entry.Sagid, entry.Username, entry.PrimaryScore, entry.SecondaryScore, entry.TertiaryScore, entry.QuaternaryScore, entry.Rank });

		ScoreRecord record = RoundTrip(new ScoreRecord { Username = "bob", Sagid = "g2", Sauid = "u2", PrimaryScore = 9, SecondaryScore = 8, TertiaryScore = 7, QuaternaryScore = 6 }, new ScoreRecord());
		// Sauid is not stored either and comes back null.
		Assert.Equal(new object[] { "bob", "g2", null, 9, 8, 7, 6 },
			new object[] { record.Username, record.Sagid, record.Sauid, record.PrimaryScore, record.SecondaryScore, record.TertiaryScore, record.QuaternaryScore });

		var board = new QuanoTroBoard(5, 3, new List<QuanoTroEntry> { new QuanoTroEntry("g1", "a", 1, 0, 0, 0), new QuanoTroEntry("g2", "b", 2, 0, 0, 0) });
		QuanoTroBoard back = RoundTrip(board, new QuanoTroBoard());
		Assert.Equal(3, back.FirstRank);
		Assert.Equal(new[] { "g1", "g2" }, back.Records.Select(r => r.Sagid));
		// The first rank of 3 survives the round trip, so the second record ranks 4.
		Assert.Equal(4, back.GetRank(board.Records[1]));
	}

	/// <summary>
	/// Higher primary score first; on a tie, higher secondary. The result is negative when a
	/// belongs ahead of b.
	/// </summary>
	static int ByScores(QuanoTroEntry a, QuanoTroEntry b)
	{
		int order = b.PrimaryScore.CompareTo(a.PrimaryScore);
		return order != 0 ? order : b.SecondaryScore.CompareTo(a.SecondaryScore);
	}

	static string Ranks(QuanoTroBoard board)
	{
		// Builds strings such as "1b 2c 3a": each record's rank followed by its sagid.
		return string.Join(" ", board.Records.Select(r => r.Rank + r.Sagid));
	}

	[Fact]
	public void QuanoTroBoardRanksUpdatesCapsAndShrinks()
	{
		// The checks below show a board that holds three records with numbering from 1.
		var board = new QuanoTroBoard(3, 1);
		board.UpdateRecord("a", "A", 5, 0, 0, 0, ByScores);
		board.UpdateRecord("b", "B", 9, 0, 0, 0, ByScores);
		// c ties a on primary score 5 but has secondary 1, so it ranks ahead of a.
		board.UpdateRecord("c", "C", 5, 1, 0, 0, ByScores);
		Assert.Equal("1b 2c 3a", Ranks(board));

		// Past the size the last is dropped; an update moves the known record.
		board.UpdateRecord("d", "D", 8, 0, 0, 0, ByScores);
		// d's 8 pushes the board past three records, and the lowest one, a, is dropped.
		Assert.Equal("1b 2d 3c", Ranks(board));
		// An existing sagid is updated in place and re-sorted rather than added again; the new
		// username replaces the old one.
		board.UpdateRecord("c", "C2", 10, 0, 0, 0, ByScores);
		Assert.Equal("1c 2b 3d", Ranks(board));
		Assert.Equal("C2", board.Records[0].Username);
		// A sagid no longer on the board gets rank 0.
		Assert.Equal(0, board.GetRank(new QuanoTroEntry { Sagid = "a" }));

		var big = new QuanoTroBoard(20, 1);
		for (int i = 0; i < 10; i++) {
			big.UpdateRecord("p" + i, "P", 100 - i, 0, 0, 0, ByScores);
		}
		// p0 to p9 score 100 down to 91, so p5 is 6th. Two records either side keeps ranks 4 to 8,
		// and FirstRank becomes 4.
		big.ShrinkBoardAround("p5", 2, ByScores);
		Assert.Equal("4p3 5p4 6p5 7p6 8p7", Ranks(big));
		Assert.Equal(4, big.FirstRank);
		big.UpdateRecord("p7", "P", 200, 0, 0, 0, ByScores);
		// ReOrder re-sorts the kept records, but numbering still starts at FirstRank, so p7 is now
		// 4th.
		Assert.Equal("4p7 5p3 6p4 7p5 8p6", Ranks(big.ReOrder(ByScores)));

		var edge = new QuanoTroBoard(20, 1);
		for (int i = 0; i < 5; i++) {
			edge.UpdateRecord("p" + i, "P", 100 - i, 0, 0, 0, ByScores);
		}
		// p0 is 1st and has nothing above it, so only three records below it remain (ranks 1 to
		// 4).
		edge.ShrinkBoardAround("p0", 3, ByScores);
		Assert.Equal("1p0 2p1 3p2 4p3", Ranks(edge));
		// An unknown sagid leaves the board untouched.
		edge.ShrinkBoardAround("nobody", 1, ByScores);
		Assert.Equal(4, edge.Records.Count);
	}

	static CloudEntry Entry(string id, int primary, int secondary = 0, int tertiary = 0, int quaternary = 0)
	{
		// The id fills both identifying fields, so entries are found by id and their scores only
		// decide the order.
		return new CloudEntry(id, id, primary, secondary, tertiary, quaternary, 0, true);
	}

	static string Ranks(CloudBoard board)
	{
		return string.Join(" ", board.Entries.Select(e => board.GetRank(e) + e.InstallUuid));
	}

	[Fact]
	public void CloudBoardSortsByTheFourScoresAndNeverChangesInPlace()
	{
		// 11 is the first rank. c's primary 3 leads, then the primary-2 entries are ordered by the
		// later scores: d wins on secondary 6, e on tertiary 6, b on quaternary 6, and a comes
		// last.
		var board = new CloudBoard(new[] { Entry("a", 2, 5, 5, 5), Entry("b", 2, 5, 5, 6), Entry("c", 3), Entry("d", 2, 6), Entry("e", 2, 5, 6) }, 11);
		Assert.Equal("11c 12d 13e 14b 15a", Ranks(board));
		// An entry not on the board gets rank -1.
		Assert.Equal(-1, board.GetRank(Entry("x", 9)));

		// UpdateEntry returns a new board. The old board keeps its order, as the next assertion
		// confirms.
		CloudBoard updated = (CloudBoard)board.UpdateEntry(Entry("a", 4));
		Assert.Equal("11a 12c 13d 14e 15b", Ranks(updated));
		Assert.Equal("11c 12d 13e 14b 15a", Ranks(board));
		// An unknown id is added and sorted in, here last at 16.
		Assert.Equal("11a 12c 13d 14e 15b 16x", Ranks((CloudBoard)updated.UpdateEntry(Entry("x", 0))));

		// Entries are found by id, so the 0 score passed in is ignored. e is 13th and one either
		// side keeps ranks 12 to 14.
		Assert.Equal("12d 13e 14b", Ranks((CloudBoard)board.ShrinkBoardAround(Entry("e", 0), 1)));
		// c is first, so only the one entry below it is kept.
		Assert.Equal("11c 12d", Ranks((CloudBoard)board.ShrinkBoardAround(Entry("c", 0), 1)));
		Assert.Equal("15a", Ranks((CloudBoard)board.ShrinkBoardAround(Entry("a", 0), 0)));
		// An entry not found gives back the same board instance.
		Assert.Same(board, board.ShrinkBoardAround(Entry("x", 0), 1));
	}

	[Fact]
	public void ScoreRecordJsonWritesItsFieldsAndReadsThemWithDefaults()
	{
		var record = new ScoreRecord { Username = "alice", Sagid = "g1", GameUuid = "game", CountryCode = "NL", Signature = "sig",
			PrimaryScore = 4, SecondaryScore = 300, TertiaryScore = 50, QuaternaryScore = 0, IsCheater = true, Rank = 7 };
		JSONValue json = record.toJson;
		Assert.Equal(JSONValueType.Object, json.Type);
		// Fields are written under camelCase keys, with scores as JSON numbers.
		Assert.Equal(300, json.Obj.GetValue("secondaryScore").Number);

		ScoreRecord back = ScoreRecord.fromJson(json);
		Assert.Equal(new object[] { "alice", "g1", "game", "NL", "sig", 4, 300, 50, 0, true },
			new object[] { back.Username, back.Sagid, back.GameUuid, back.CountryCode, back.Signature,
				back.PrimaryScore, back.SecondaryScore, back.TertiaryScore, back.QuaternaryScore, back.IsCheater });
		// The ranks and rank pages are not written, so reading falls back to -1 for the ranks and
		// int.MaxValue - 10 for the pages.
		Assert.Equal(new[] { -1, -1, int.MaxValue - 10, int.MaxValue - 10 }, new[] { back.Rank, back.CountryRank, back.RankPage, back.CountryRankPage });

		var odd = new JSONObject();
		odd.Add("primaryScore", new JSONValue("12"));
		odd.Add("username", new JSONValue(5));
		odd.Add("isCheater", new JSONValue("true"));
		odd.Add("gameRank", new JSONValue(3));
		ScoreRecord read = ScoreRecord.fromJson(new JSONValue(odd));
		// A value of the wrong JSON type reads as that field's default: the string "12" gives -1,
		// the number for username gives "UnknownPlayer", and "true" as a string gives false. A
		// missing sagid reads as empty, and gameRank is read into Rank.
		Assert.Equal(new object[] { -1, "UnknownPlayer", false, 3, string.Empty },
			new object[] { read.PrimaryScore, read.Username, read.IsCheater, read.Rank, read.Sagid });
		// Anything other than a JSON object gives null.
		Assert.Null(ScoreRecord.fromJson(new JSONValue("not an object")));
	}

	[Fact]
	public void PlayerNameDataReadsItsFieldsWithDefaults()
	{
		var user = new JSONObject();
		user.Add("sauId", new JSONValue("u1"));
		user.Add("username", new JSONValue("bob"));
		user.Add("aweberSubscription", new JSONValue(true));
		PlayerNameData data = PlayerNameData.fromJson(new JSONValue(user));
		// Missing email reads as empty and missing role as "player".
		Assert.Equal(new object[] { "u1", "bob", string.Empty, true, "player" },
			new object[] { data.Sauid, data.Username, data.Email, data.AweberSubscription, data.Role });
		Assert.Null(PlayerNameData.fromJson(new JSONValue(1)));
	}
}

/*
 * Builds the leaderboard popup's widgets once, and SetLeaderboard then fills them. It turns both
 * boards into text lines, puts a heading line between them, and shows the lines in a pool of
 * labels under the List object.
 */
using System.Collections.Generic;
using UnityEngine;
using IXBERO.Cloud;
using IXBERO.Core;

/// <summary>
/// A board's entries with their ranks, then the player's own part of it; the player's line is
/// marked.
/// </summary>
public class LeaderboardsPopupView : View {
	readonly List<UILabel> rows = new List<UILabel>();
	GameObject list;

	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("leaderboards_title")).gameObject.AddComponent<UILocalize>().key = "leaderboards_title";
		AddButton("SwitchToGlobal", null);
		AddButton("SwitchToCountry", null);
		AddButton("OpenLoginPopup", null);
		list = new GameObject("List");
		list.transform.SetParent(root.transform);
		AddButton("ClosePopup", null);
	}

	public void SetLeaderboard(Leaderboard leaderboard, Leaderboard myEntry) {
		// The player's own line is found by install id, not by name, so two players with the same
		// name are still told apart.
		string me = SingletonMonobehaviour<CIGQuanoTroServices>.Instance.Playernames.InstallUuid;
		List<string> lines = new List<string>();
		foreach (ILeaderboardEntry entry in leaderboard.Entries) {
			lines.Add(Line(leaderboard, entry, me));
		}
		lines.Add(Localization.Get("leaderboard_you"));
		foreach (ILeaderboardEntry entry in myEntry.Entries) {
			lines.Add(Line(myEntry, entry, me));
		}

		// Labels are only ever added, never removed, so the pool grows to the longest list seen.
		// Rows past the current list are hidden, so a shorter board leaves no stale lines showing.
		while (rows.Count < lines.Count) {
			rows.Add(AddLabel("Entry" + rows.Count, string.Empty, list));
		}
		for (int i = 0; i < rows.Count; i++) {
			rows[i].gameObject.SetActive(i < lines.Count);
			if (i < lines.Count) {
				rows[i].text = lines[i];
			}
		}
	}

	/// <summary>
	/// The scores are level and population, as LeaderboardsPopupState sends them.
	/// </summary>
	static string Line(Leaderboard board, ILeaderboardEntry entry, string me) {
		return string.Format(Localization.Get("leaderboard_entry"), board.GetRank(entry), entry.Playername,
			entry.PrimaryScore, LanvoRix.Formatter.Instance.GameCurrency(entry.SecondaryScore)) + (entry.InstallUuid == me ? " *" : string.Empty);
	}
}

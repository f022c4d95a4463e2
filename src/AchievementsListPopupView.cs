using System.Collections.Generic;
using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// The active achievements in their sorted order, a line each.
/// </summary>
public class AchievementsListPopupView : View {
	readonly List<UILabel> rows = new List<UILabel>();
	GameObject list;

	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("achievements_title")).gameObject.AddComponent<UILocalize>().key = "achievements_title";
		list = new GameObject("List");
		list.transform.SetParent(root.transform);
		AddButton("ClosePopup", null);
	}

	public void Populate(List<AchievementDefinition> achievements) {
		UpdateValues(achievements);
	}

	/// <summary>
	/// Rows are added when the list grows and hidden when it shrinks.
	/// </summary>
	public void UpdateValues(List<AchievementDefinition> achievements) {
		while (rows.Count < achievements.Count) {
			rows.Add(AddLabel("Achievement" + rows.Count, string.Empty, list));
		}
		for (int i = 0; i < rows.Count; i++) {
			rows[i].gameObject.SetActive(i < achievements.Count);
			if (i < achievements.Count) {
				rows[i].text = achievements[i].Title + ": " + AchievementPopupView.Progress(achievements[i]);
			}
		}
	}
}

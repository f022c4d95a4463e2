/*
 * Builds the main HUD's widgets once and offers update methods that format the city's figures into
 * labels. A click calls the method a button is named after, with an argument after the space where
 * there is one, so the names carry the wiring. The video and invite buttons share
 * ACHIEVEMENTS_IN_ROW slots with the achievement row, and each row button's name is later matched
 * by key. The arrow points at a bottom button by its index in the order the bottom buttons are
 * added.
 */
using System.Collections.Generic;

using UnityEngine;

using IXBERO.Core;
using LanvoRix;

/// <summary>
/// The main overlay: the city's figures, the achievements row, the sale badge and the buttons
/// whose names are the HUDState methods they call.
/// </summary>
public class HUDView : View {
	/// <summary>
	/// Achievement buttons shown in the row, the video and invite buttons included.
	/// </summary>
	public const int ACHIEVEMENTS_IN_ROW = 3;

	public UIButton SaleIcon;
	public UIButton GoldProgressbar;

	UILabel levelLabel, cashLabel, goldLabel, happinessLabel, populationLabel, employeesLabel, powerLabel;
	UISprite saleBadge;
	UILabel saleExpiration;
	UILabel arrow;
	GameObject tutorialButton, christmasButton;
	UIButton videoButton, inviteButton;
	readonly List<UIButton> achievementButtons = new List<UIButton>();
	List<AchievementDefinition> rowAchievements;
	readonly List<GameObject> bottomButtons = new List<GameObject>();

	protected override void MakeWidgets() {
		levelLabel = AddLabel("Level", string.Empty);
		// The cash figure is the caption of the button that opens the currency popup, so a click
		// on the figure opens it.
		cashLabel = Caption(AddButton("OpenCurrencyPopup", string.Empty));
		GoldProgressbar = AddButton("OpenCurrencyPopupAndSnapToDiamondPacks", string.Empty);
		goldLabel = Caption(GoldProgressbar);
		AddCollider(GoldProgressbar, new Vector3(300f, 300f, 0f));
		happinessLabel = AddLabel("Happiness", string.Empty);
		populationLabel = AddLabel("Population", string.Empty);
		employeesLabel = AddLabel("Employees", string.Empty);
		powerLabel = AddLabel("Power", string.Empty);

		SaleIcon = AddButton("OpenSalePopup", null);
		saleBadge = AddSprite("Badge", string.Empty, SaleIcon.gameObject);
		saleExpiration = AddLabel("Expiration", string.Empty, SaleIcon.gameObject);
		AddCollider(SaleIcon, new Vector3(-300f, 150f, 0f));
		// Starts with no sale, so the badge and expiration stay off until SetSale gets a name.
		SetSale(string.Empty);

		// The word after the space is the argument, an achievement key, as for the row buttons
		// named in UpdateAchievements.
		videoButton = AddButton("OpenAchievementPopup WatchVideoAds", Localization.Get("hud_watch_video"));
		// UILocalize keeps this caption in step with the language; the row buttons are redrawn by
		// OnLocalize instead.
		Caption(videoButton).gameObject.AddComponent<UILocalize>().key = "hud_watch_video";
		inviteButton = AddButton("OpenAchievementPopup InviteFriends", Localization.Get("hud_invite_friends"));
		Caption(inviteButton).gameObject.AddComponent<UILocalize>().key = "hud_invite_friends";
		// A button is made for every slot even though the video and invite buttons may take up to
		// two of them; UpdateAchievements hides the extra buttons.
		for (int i = 0; i < ACHIEVEMENTS_IN_ROW; i++) {
			achievementButtons.Add(AddButton("Achievement", string.Empty));
		}

		// The order of this list is the index order used by ShowArrowAboveButtonIndex: index 0 is
		// OpenShopPopup and index 11 is OpenFacebook.
		foreach (string method in new string[] { "OpenShopPopup", "OpenRoadSelectionPopup", "StartDestroying",
				"OpenRewardsPopup", "OpenLeaderboardsPopup", "OpenSocialPopup", "OpenSettingsPopup",
				"OpenCityAdvisorPopup", "SpeedUpTime", "ToggleBuildingsHidden", "ToggleUpgradeLevelView", "OpenFacebook" }) {
			bottomButtons.Add(AddButton(method, null).gameObject);
		}
		tutorialButton = AddButton("QuitTutorial", null).gameObject;
		christmasButton = AddButton("OpenAchievementPopup ChristmasGifts", null).gameObject;
		arrow = AddLabel("Arrow", string.Empty);

		HideArrow();
		// The Christmas button is set once here from the settings and changes only when
		// SetChristmasButton is called again.
		SetChristmasButton();
	}

	/// <summary>
	/// HUDState compares the colliders of the sale icon and the gold bar, so each has a box of its
	/// own at its own place.
	/// </summary>
	void AddCollider(UIButton button, Vector3 position) {
		button.transform.localPosition = position;
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 60f, 0f);
	}

	static UILabel Caption(UIButton button) {
		return button.transform.Find("Label").GetComponent<UILabel>();
	}

	public void UpdateLevel(CIGGameState gameState) {
		levelLabel.text = string.Format("{0} {1} ({2})", Localization.Get("level"), gameState.Level,
			Formatter.Instance.Percentage(gameState.LevelProgress));
	}

	public void UpdateBalance(CIGGameState gameState) {
		Currencies balance = gameState.Balance;
		// Cash and Gold are read by those keys from the balance; the Gold amount is shown under
		// the diamonds caption.
		cashLabel.text = string.Format("{0}: {1}", Localization.Get("cash"), Formatter.Instance.GameCurrency(balance.GetValue("Cash")));
		goldLabel.text = string.Format("{0}: {1}", Localization.Get("diamonds"), Formatter.Instance.GameCurrency(balance.GetValue("Gold")));
	}

	public void UpdateHappiness(float percentage, int happiness, int housing) {
		happinessLabel.text = Figure("hud_happiness", percentage, happiness, housing);
	}

	public void UpdatePopulation(float percentage, int population, int housing) {
		populationLabel.text = Figure("hud_population", percentage, population, housing);
	}

	public void UpdateEmployees(float percentage, int employees, int jobs) {
		employeesLabel.text = Figure("hud_employees", percentage, employees, jobs);
	}

	public void UpdatePower(float percentage, string text) {
		powerLabel.text = string.Format("{0}: {1}", Localization.Get("hud_power"), text);
	}

	/// <summary>
	/// For a value of 120 and a max of 150, the line is the localized key, then 120 / 150, then the
	/// percentage in brackets, with both numbers passed through the currency formatter.
	/// </summary>
	string Figure(string key, float percentage, int value, int max) {
		return string.Format("{0}: {1} / {2} ({3})", Localization.Get(key), Formatter.Instance.GameCurrency(value),
			Formatter.Instance.GameCurrency(max), Formatter.Instance.Percentage(percentage));
	}

	/// <summary>
	/// The row shows the video and invite buttons when they are on, then the first achievements
	/// of the sorted list, one button each, named after the click that opens it.
	/// </summary>
	public void UpdateAchievements(List<AchievementDefinition> achievements) {
		// The list is kept so OnLocalize can redraw the same achievements after a language change.
		rowAchievements = achievements;
		// Example: with the video button on and the invite button off, free is 3 - 1 - 0 = 2, so
		// only the first two achievements get buttons; with both on, only one does.
		int free = ACHIEVEMENTS_IN_ROW - (videoButton.gameObject.activeSelf ? 1 : 0) - (inviteButton.gameObject.activeSelf ? 1 : 0);
		for (int i = 0; i < achievementButtons.Count; i++) {
			UIButton button = achievementButtons[i];
			// A null list hides every row button.
			bool visible = i < free && achievements != null && i < achievements.Count;
			button.gameObject.SetActive(visible);
			if (visible) {
				// The name carries the key, which AchievementShown matches by its ending and which
				// a click passes as the argument.
				button.gameObject.name = "OpenAchievementPopup " + achievements[i].Key;
				ShowAchievement(button, achievements[i]);
			}
		}
	}

	/// <summary>
	/// Sent on a change of language: the titles in the row are drawn again.
	/// </summary>
	void OnLocalize() {
		if (rowAchievements != null) {
			UpdateAchievements(rowAchievements);
		}
	}

	public void AchievementShown(AchievementDefinition achievement, bool animate) {
		foreach (UIButton button in achievementButtons) {
			// Hidden buttons keep their old names, so only active buttons whose names end in a
			// space and the key are redrawn.
			if (button.gameObject.activeSelf && button.gameObject.name.EndsWith(" " + achievement.Key)) {
				ShowAchievement(button, achievement);
			}
		}
	}

	void ShowAchievement(UIButton button, AchievementDefinition achievement) {
		string text = achievement.Title + ": " + AchievementPopupView.Progress(achievement);
		// An achievement that has not been shown yet gets a trailing (!) mark.
		Caption(button).text = achievement.Shown ? text : text + " (!)";
	}

	public void SetVideoButton(bool visible) {
		videoButton.gameObject.SetActive(visible);
	}

	public void SetInviteButton(bool visible) {
		inviteButton.gameObject.SetActive(visible);
	}

	public void SetTutorialButton(bool visible) {
		tutorialButton.SetActive(visible);
	}

	public void SetChristmasButton() {
		christmasButton.SetActive(CIGSettings.Instance.IsChristmas);
	}

	/// <summary>
	/// An empty sale hides the badge but keeps its object (and collider) active.
	/// </summary>
	public void SetSale(string sale) {
		bool visible = !string.IsNullOrEmpty(sale);
		SaleIcon.enabled = visible;
		saleBadge.enabled = visible;
		// Example: SetSale("50") shows the sprite sale_50.
		saleBadge.spriteName = visible ? "sale_" + sale : string.Empty;
		saleExpiration.enabled = visible;
	}

	public void UpdateSaleExpiration(string text) {
		saleExpiration.text = text;
	}

	public void ShowArrowAboveButtonIndex(int index) {
		arrow.gameObject.SetActive(true);
		// The index follows the bottomButtons order from MakeWidgets, and an index outside 0 to 11
		// throws from the list; index 0 gives the text "v OpenShopPopup".
		arrow.text = "v " + bottomButtons[index].name;
		Vector3 pos = bottomButtons[index].transform.localPosition;
		// The arrow and the bottom buttons are all children of root, so this places the arrow 60
		// units above the button in the same space.
		arrow.transform.localPosition = new Vector3(pos.x, pos.y + 60f, pos.z);
	}

	public void HideArrow() {
		arrow.gameObject.SetActive(false);
	}
}

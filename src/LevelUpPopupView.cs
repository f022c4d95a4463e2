/*
 * Builds the level-up popup's widgets once. ShowCurrency and ShowBuildings each set the title and
 * body and switch the currency sprite and the two building slots on or off, so one popup can be
 * reused between calls.
 */
using UnityEngine;
using IXBERO.Core;

/// <summary>
/// The level reached and either the buildings it unlocks (one or two) or its currency reward.
/// </summary>
public class LevelUpPopupView : View {
	UILabel title, body, firstName, secondName;
	UISprite currency;
	UI2DSprite firstPicture, secondPicture;

	protected override void MakeWidgets() {
		title = AddLabel("Title", string.Empty);
		body = AddLabel("Body", string.Empty);
		currency = AddSprite("Currency", string.Empty);
		firstPicture = AddPicture("FirstPicture");
		firstName = AddLabel("FirstName", string.Empty);
		secondPicture = AddPicture("SecondPicture");
		secondName = AddLabel("SecondName", string.Empty);
		AddButton("ClosePopup", null);
	}

	/// <summary>
	/// Each picture is a UI2DSprite made here on a new GameObject that is parented to root.
	/// </summary>
	UI2DSprite AddPicture(string name) {
		UI2DSprite picture = new GameObject(name).AddComponent<UI2DSprite>();
		picture.transform.SetParent(root.transform);
		return picture;
	}

	public void ShowCurrency(string title, string body, string currency) {
		this.title.text = title;
		this.body.text = body;
		this.currency.spriteName = currency;
		this.currency.gameObject.SetActive(true);
		ShowBuilding(firstPicture, firstName, null, null);
		ShowBuilding(secondPicture, secondName, null, null);
	}

	public void ShowBuildings(string title, string body, Sprite firstSprite, string firstName, Sprite secondSprite, string secondName) {
		this.title.text = title;
		this.body.text = body;
		currency.gameObject.SetActive(false);
		ShowBuilding(firstPicture, this.firstName, firstSprite, firstName);
		ShowBuilding(secondPicture, this.secondName, secondSprite, secondName);
	}

	/// <summary>
	/// A slot shows only when it has a name. A null name hides both picture and label, which
	/// ShowCurrency does for both slots and ShowBuildings does when no second building is given.
	/// With a name set, the picture shows even if the sprite is null.
	/// </summary>
	void ShowBuilding(UI2DSprite picture, UILabel label, Sprite sprite, string name) {
		picture.sprite2D = sprite;
		picture.gameObject.SetActive(name != null);
		label.text = name;
		label.gameObject.SetActive(name != null);
	}
}

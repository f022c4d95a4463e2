using UnityEngine;
using IXBERO.Core;

/// <summary>
/// The building chosen in the shop, with its info text, before it is bought.
/// </summary>
public class BuyBuildingPopupView : View {
	UILabel title, body;
	UI2DSprite picture;

	protected override void MakeWidgets() {
		title = AddLabel("Title", string.Empty);
		picture = new GameObject("Picture").AddComponent<UI2DSprite>();
		picture.transform.SetParent(root.transform);
		body = AddLabel("Body", string.Empty);
		AddButton("BuyBuilding", null);
		AddButton("ClosePopup", null);
	}

	public void SetInfo(string title, string body, Sprite sprite) {
		this.title.text = title;
		this.body.text = body;
		picture.sprite2D = sprite;
	}
}

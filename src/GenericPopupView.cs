/*
 * Builds its widgets once; each UpdateInfo call fills them, showing each icon and the title only
 * when given a value and leaving the body always shown.
 */
using UnityEngine;
using IXBERO.Core;

/// <summary>
/// Info and confirm popup: an icon, a title, a text and up to two buttons; a button without a
/// caption is hidden.
/// </summary>
public class GenericPopupView : View {
	UISprite icon;
	UI2DSprite icon2D;
	UILabel title, body;
	UIButton green, red;

	protected override void MakeWidgets() {
		icon = AddSprite("Icon", string.Empty);
		icon2D = new GameObject("Icon2D").AddComponent<UI2DSprite>();
		icon2D.transform.SetParent(root.transform);
		title = AddLabel("Title", string.Empty);
		body = AddLabel("Body", string.Empty);
		green = AddButton("GreenButton", string.Empty);
		red = AddButton("RedButton", string.Empty);
		AddButton("ClosePopup", null);
	}

	/// <summary>
	/// Both icons can show at once: the NGUI sprite when it has a name and the 2D sprite when the
	/// Sprite is not null.
	/// </summary>
	public void UpdateInfo(string nguiSpriteName, Sprite icon, string title, string bodytext, string greentext, string redtext) {
		this.icon.spriteName = nguiSpriteName;
		this.icon.enabled = !string.IsNullOrEmpty(nguiSpriteName);
		icon2D.sprite2D = icon;
		icon2D.enabled = icon != null;
		this.title.text = title;
		this.title.enabled = !string.IsNullOrEmpty(title);
		body.text = bodytext;
		SetButton(green, greentext);
		SetButton(red, redtext);
	}

	void SetButton(UIButton button, string text) {
		// Find relies on the Label child that AddButton makes because MakeWidgets passes an
		// empty-string caption rather than null.
		button.transform.Find("Label").GetComponent<UILabel>().text = text;
		button.gameObject.SetActive(!string.IsNullOrEmpty(text));
	}
}

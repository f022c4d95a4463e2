using UnityEngine;
using IXBERO.Core;

/// <summary>
/// OK, cancel and flip buttons shown while a building or road is placed or moved, with a hint line.
/// </summary>
public class HUDConfirmView : View {
	UILabel hint;
	GameObject flipButton;

	protected override void MakeWidgets() {
		hint = AddLabel("Hint", string.Empty);
		AddButton("OKClicked", null);
		AddButton("CancelClicked", null);
		flipButton = AddButton("FlipClicked", null).gameObject;
	}

	public void SetFlipButtonVisible(bool visible) {
		flipButton.SetActive(visible);
	}

	public void HideHint() {
		hint.gameObject.SetActive(false);
	}

	public void SetHintText(string text) {
		hint.text = text;
		hint.gameObject.SetActive(true);
	}
}

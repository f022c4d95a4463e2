using UnityEngine;

/// <summary>
/// A building's picture for its popup, shown instead of the building's own sprite.
/// </summary>
public class PopupImage : MonoBehaviour {
	/// <summary>
	/// Set by the scene.
	/// </summary>
	public Sprite sprite;
}

namespace AnimationOrTween
{
	// Tween plays when these actions occur on the collider
	public enum Trigger { OnClick = 0, OnHover, OnPress,
		/// <summary>
		/// These are declared after OnClick = 0, so adding a trigger anywhere but the end renumbers
		/// the rest.
		/// </summary>
		OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse,
		OnActivate, OnActivateTrue, OnActivateFalse,
		OnDoubleClick,
		OnSelect, OnSelectTrue, OnSelectFalse,
	}
	/// <summary>
	/// DoNothing is 0, so it is the default for an unset field.
	/// </summary>
	public enum EnableCondition { DoNothing, EnableThenPlay, } // When you click on an object that's disabled, what should happen to it?
	/// <summary>
	/// DoNotDisable is 0, with the two disable options on either side of it.
	/// </summary>
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable, DisableAfterForward, }
	// Which direction to play the animation in? When set to 'Toggle', if the animation was already playing in reverse, it will play forward instead.
	public enum Direction { Reverse = -1, Toggle, Forward, }
}

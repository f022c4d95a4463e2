/// <summary>
/// Selects which kind of Tapjoy view to open.
/// </summary>
public enum TapjoyViewType {
	/**
	 * Display the Tapjoy Offer Wall.
	 */
	OFFERWALL,
	
	/**
	 * Display a Full-Screen Ad unit.
	 */
	FULL_SCREEN_AD,

	/**
	 * Display a Video Ad unit.
	 */
	VIDEO_AD,
};
/// <summary>
/// Each Description attribute holds the banner size as a width-by-height string.
/// </summary>
public enum TapjoyDisplayAdSize {
	
	/**
	 * Create a TJCDisplayAdView of the desired size.
	 */
	[System.ComponentModel.Description("320x50")]
	SIZE_320X50,
	[System.ComponentModel.Description("640x100")]
	SIZE_640X100,
	[System.ComponentModel.Description("768x90")]
	SIZE_768X90
};

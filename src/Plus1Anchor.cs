/// <summary>
/// Six anchor positions: the four corners, then center left and center right, numbered zero to
/// five.
/// </summary>
public enum Plus1Anchor
{
	ANCHOR_TOP_LEFT,		// 0
	ANCHOR_TOP_RIGHT,		// 1
	ANCHOR_BOTTOM_LEFT,		// 2
	ANCHOR_BOTTOM_RIGHT,	// 3
	ANCHOR_CENTER_LEFT,		// 4
	ANCHOR_CENTER_RIGHT		// 5
}

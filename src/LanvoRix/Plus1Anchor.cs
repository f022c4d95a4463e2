/*
 * Four corner anchor positions; the root-level Plus1Anchor adds two center ones.
 */
namespace LanvoRix
{
	public enum Plus1Anchor
	{
		ANCHOR_TOP_LEFT,		// 0
		ANCHOR_TOP_RIGHT,		// 1
		ANCHOR_BOTTOM_LEFT,		// 2
		ANCHOR_BOTTOM_RIGHT		// 3
	}
}

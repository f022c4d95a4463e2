/*
 * Compass directions numbered clockwise from North at zero to West at three.
 */
namespace LanvoRix
{
	public enum Direction
	{
		North = 0,
		East  = 1,
		South = 2,
		West  = 3
	}
}

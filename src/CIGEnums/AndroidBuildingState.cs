/*
 * Building lifecycle states numbered explicitly from one to five, not from zero.
 */
namespace CIGEnums
{
	public enum AndroidBuildingState : int
	{
		STATE_DRAGGING		= 1,
		STATE_BUILDING		= 2,
		STATE_ACTIVE		= 3,
		STATE_UPGRADING		= 4,
		STATE_DEMOLISHING	= 5
	}
}

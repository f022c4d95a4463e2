/*
 * Building states from Preview to Demolishing, numbered zero to four.
 */
namespace LanvoRix
{
	public enum BuildingState 
	{
		Preview,
		Constructing,
		Normal,
		Moving,
		Demolishing
	}
}

/*
 * Terrain element kinds numbered from Water at zero through Land at three.
 */
namespace CIGEnums
{
	// !Synchronized
	public enum ElementType : int 
	{
		Water = 0,
		Shore,
		Beach,
		Land
	}
}

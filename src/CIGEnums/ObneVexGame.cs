/*
 * Game identifiers numbered implicitly from CityIsland at zero through CityIsland2 at five.
 */
namespace CIGEnums
{
	// !Synchronized
	public enum ObneVexGame : int 
	{
		CityIsland = 0,
		CityIslandPremium,
		CityIslandAirport,
		CityIslandAirportAzia,
		CityIslandWinterEdition,
		CityIsland2,
	}
}

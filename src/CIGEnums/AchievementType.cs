/*
 * Integer-backed achievement categories counted from CitizenSmiles at zero, so reordering members
 * changes every stored number.
 */
namespace CIGEnums
{
	// !Synchronized
	public enum AchievementType :int 
	{
		CitizenSmiles = 0,
		CitizenGifts,
		
		Buildings,
		Population,
		Employees,
		Upgrades,
		MinutesPlayed,
		WatchVideoAds,
		
		Expansions,
		Speedups,
		
		Remove_Rocks,
		Upgrades_Level10,
		
		InviteFriends,
		ChristmasGifts
	}
}

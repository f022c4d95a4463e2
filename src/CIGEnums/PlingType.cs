/*
 * Pling kinds numbered from Cash_Green at zero to KeyLarge at eight.
 */
namespace CIGEnums
{
	// !Synchronized
	public enum PlingType : int 
	{
		Cash_Green = 0,
		Cash_Red,
		XP,
		Smiley,
		Gift,
		Gold,
		KeySmall,
		KeyMedium,
		KeyLarge,
	}
}

/*
 * Shop categories numbered from zero, with custom_list last at six.
 */
namespace CIGEnums
{
	// !Synchronized
	public enum ShopType : int 
	{
		shop_currencies = 0,
		shop_residential,
		shop_commercial,
		shop_community,
		shop_decorations,
		shop_power,
		custom_list
	}
}

/*
 * Two currencies stored as int, Cash as zero and Gold as one.
 */
namespace CIGEnums
{
	public enum CurrencyType : int 
	{
		Cash = 0,
		Gold
	}
}

/*
 * Two button layouts: Build_MaybeLater is zero and ThankYou is one.
 */
namespace CIGEnums
{
	public enum ButtonConfiguration : int 
	{
		Build_MaybeLater = 0,
		ThankYou
	}
}

namespace LanvoRix
{
	/// <summary>
	/// A product of the store; nothing reads its members.
	/// </summary>
	public class IAPProduct
	{
	}
}

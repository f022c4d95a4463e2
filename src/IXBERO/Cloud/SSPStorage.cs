namespace IXBERO.Cloud
{
	/// <summary>
	/// A stored record of the storage controller; nothing reads its members.
	/// </summary>
	public class SSPStorage
	{
	}
}

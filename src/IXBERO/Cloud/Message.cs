namespace IXBERO.Cloud
{
	/// <summary>
	/// A message to send; nothing reads its members.
	/// </summary>
	public class Message
	{
	}
}

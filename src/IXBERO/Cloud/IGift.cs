/*
 * A gift with id, sender, type and long amount, also storable through IStorable.
 */
namespace IXBERO.Cloud
{using IXBERO.Storage;
	
	public interface IGift: IStorable
	{
		string GiftId { get; }
		string SenderName { get; }
		string Type { get; }
		long Amount { get; }
	}}

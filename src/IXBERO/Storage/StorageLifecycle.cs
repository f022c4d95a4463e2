/*
 * Five storage lifetimes, Forever through Purchases, numbered zero to four.
 */
namespace IXBERO.Storage
{
	public enum StorageLifecycle
	{
		Forever,
		Player,
		Game,
		Session,
		Purchases
	}
}

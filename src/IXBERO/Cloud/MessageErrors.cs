/*
 * Message errors; PlayernamesNotLoggedIn is three, so ConcurrencyError becomes four.
 */
namespace IXBERO.Cloud
{
	public enum MessageErrors
	{
		NoInternet,
		GeneralError,
		PlayernamesNotLoggedIn = 3,
		ConcurrencyError
	}
}

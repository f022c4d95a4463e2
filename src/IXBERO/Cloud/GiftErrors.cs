/*
 * Gift errors; PlayernamesNotLoggedIn is three, so the later members are four through six.
 */
namespace IXBERO.Cloud
{public enum GiftErrors {
		NoInternet,
		GeneralError,
		PlayernamesNotLoggedIn = 3,
		ConcurrencyError,
		AlreadyClaimed,
		MaxReached
	}}

/*
 * Inbox errors numbered zero to two with no gaps.
 */
namespace IXBERO.Cloud
{public enum InboxErrors {
		NoInternet,
		GeneralError,
		PlayernamesNotLoggedIn
	}}

/*
 * Friend-operation errors; LostRefreshToken is pinned to three, so no member has the value two.
 */
namespace IXBERO.Cloud
{public enum FriendErrors {
		NoInternet,
		GeneralError,
		LostRefreshToken = 3
	}}

/*
 * Player-name errors mixing codes in the four hundreds with general failures numbered zero to two.
 */
namespace IXBERO.Cloud
{public enum PlayernameErrors {
		DuplicatePlayername = 401,
		ProfanePlayername = 402,
		
		PlayernameNotFound = 410,
		IncorrectPassword = 411,
		
		NoInternet = 0,
		GeneralError = 1,
		LostValidRefreshToken = 2
	}}

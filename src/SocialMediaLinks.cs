/*
 * Opens the game's Facebook page through Unity's Application.OpenURL.
 */
using UnityEngine;

public static class SocialMediaLinks {

	const string GameFacebookUrl = "https://www.facebook.com/example-city-game";

	public static void OpenGameFacebook() {
		Application.OpenURL(GameFacebookUrl);
	}
}

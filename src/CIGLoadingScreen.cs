using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The "LoadingScreen" scene's component: it loads the "Game" scene.
/// </summary>
public class CIGLoadingScreen : MonoBehaviour {

	static bool newGame = false;

	/// <summary>
	/// The next load of the game starts a new game.
	/// </summary>
	public static void MarkNewGame() {
		newGame = true;
	}

	void Start() {
		if (newGame) {
			newGame = false;
			Debug.Log("Starting a new game");
		}
		SceneManager.LoadScene("Game");
	}
}

using UnityEngine;

/// <summary>
/// The island (on /Island): its game state, the grid of placed buildings (the island's children) and
/// the builder that shows or hides them.
/// </summary>
public class IsometricIsland : MonoBehaviour {
	CIGGameState _gameState;
	IsometricGrid _grid;
	IsometricBuilder _builder;

	public static IsometricIsland Current(Component context) {
		return FindObjectOfType<IsometricIsland>();
	}

	public CIGGameState gameState {
		get {
			if (_gameState == null) {
				_gameState = GetComponent<CIGGameState>();
			}
			return _gameState;
		}
	}

	public IsometricGrid grid {
		get {
			if (_grid == null) {
				_grid = new IsometricGrid(transform);
			}
			return _grid;
		}
	}

	public IsometricBuilder builder {
		get {
			if (_builder == null) {
				_builder = new IsometricBuilder(grid);
			}
			return _builder;
		}
	}
}

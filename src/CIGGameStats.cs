using System.Collections.Generic;
using IXBERO.Core;

/// <summary>
/// The building prefabs of the game.
/// </summary>
public class CIGGameStats : SingletonMonobehaviour<CIGGameStats> {
	/// <summary>
	/// Set by the scene: the building prefabs.
	/// </summary>
	public List<CIGBuilding> AllBuildings = new List<CIGBuilding>();

	/// <summary>
	/// A building is new while it is unlocked at the player's level and was never built.
	/// </summary>
	public bool IsNewBuilding(string cachedName) {
		CIGGameState gameState = SingletonMonobehaviour<GameState>.InstanceIfAvailable as CIGGameState;
		if (gameState != null && gameState.GetValue("Built " + cachedName, false)) {
			return false;
		}
		CIGBuilding building = AllBuildings.Find(b => b.CachedName == cachedName);
		return building != null && building.IsUnlocked;
	}
}

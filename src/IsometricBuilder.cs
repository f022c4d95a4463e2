/// <summary>
/// Shows or hides the placed buildings (their SpriteRenderers).
/// </summary>
public class IsometricBuilder {
	IsometricGrid grid;
	bool hidden;

	public IsometricBuilder(IsometricGrid grid) {
		this.grid = grid;
	}

	public bool tilesHidden {
		get { return hidden; }
		set {
			hidden = value;
			foreach (CIGBuilding building in grid.Buildings) {
				building.SetRendererEnabled(!hidden);
			}
		}
	}
}

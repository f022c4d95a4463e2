using IXBERO.Core;

/// <summary>
/// The road menu: a button per kind of road.
/// </summary>
public class RoadSelectionPopupView : View {
	protected override void MakeWidgets() {
		AddLabel("Title", Localization.Get("road_selection_title")).gameObject.AddComponent<UILocalize>().key = "road_selection_title";
		AddButton("RoadClicked", null);
		AddButton("WalkwayClicked", null);
		AddButton("RiverClicked", null);
		AddButton("RailClicked", null);
		AddButton("ClosePopup", null);
	}
}

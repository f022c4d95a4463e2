/// <summary>
/// The time speed-up popup; its view shows the title only.
/// </summary>
public class SpeedupPopupState : PopupBaseState {
}

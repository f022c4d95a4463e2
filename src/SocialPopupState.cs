/// <summary>
/// The invite-friends popup; its view shows the title only.
/// </summary>
public class SocialPopupState : PopupBaseState {
}

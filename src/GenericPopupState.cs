/*
 * Backs a reusable two-button popup. UpdateInfo stores the green, red and close actions and fills
 * the view. Each button closes the popup and then runs its action, and the close action is chained
 * onto every close so it runs after any button action.
 */
using UnityEngine;
using IXBERO.Core;
using LanvoRix;

public class GenericPopupState : PopupBaseState {

	public bool overlayDismisses = true;

	System.Action greenButtonAction;
    System.Action redButtonAction;
    System.Action closeAction;

	public GenericPopupState () : base() {
	}

	public override void Enter(State oldState)
	{
		base.Enter(oldState);

		// Each time the state is entered, overlay dismissal is reset to true.
		overlayDismisses = true;
	}

   
	
	public void GreenButton () {
        ClosePopup(
            () => { 
            if( greenButtonAction != null)
                    greenButtonAction();
            }
        );
	}
	public void RedButton () {
        ClosePopup(
            () => {
                if (redButtonAction != null)
                    redButtonAction();
            }
        );
	}

    public override void ClosePopup(System.Action callback, bool animate, bool synchronous)
    {
        // closeAction is chained after the given callback; with no callback, closeAction runs
        // alone.
        if( callback != null )
            callback += closeAction;
        else
            callback = closeAction;

        base.ClosePopup(callback, animate, synchronous);
    }


    public void UpdateInfo( string nguiSpriteName, Sprite icon, string title, string bodytext, string greentext, string redtext, System.Action greenButtonAction, System.Action redButtonAction, System.Action closeAction)
    {
        this.redButtonAction = redButtonAction;
        this.greenButtonAction = greenButtonAction;
        this.closeAction = closeAction;
        
        ((GenericPopupView)View).UpdateInfo(nguiSpriteName, icon, title, bodytext, greentext, redtext);
	}
}

/*
 * Confirmation bar with OK, Cancel and an optional Flip button. Each click calls its event, and
 * the state switches back to HUDState unless a handler returns false. Handlers are cleared when
 * the state is left, so callers must subscribe again on each entry.
 */
using UnityEngine;
using IXBERO.Core;

public class HUDConfirmState : State {
	
	
	public HUDConfirmState() : base() {
	}
	
	public override void Init()
	{
		base.Init();
	}

	public override void Enter(State oldState)
	{
		base.Enter(oldState);
		
		(View as HUDConfirmView).SetFlipButtonVisible(false);
        (View as HUDConfirmView).HideHint();
	}
	
	public override void Leave(State newState, bool closeView)
	{
		base.Leave(newState, closeView);
		
		// Clearing all three events stops handlers from one confirmation firing on the next.
		CancelEvent = OKEvent = FlipEvent = null;
	}
	
	protected override void OnUpdate ()
	{
		base.OnUpdate ();
	}
	
	
	public void ShowFlipButton()
	{
		(View as HUDConfirmView).SetFlipButtonVisible(true);
	}
	
	
	public delegate bool ButtonClickHandler ();
	
	public event ButtonClickHandler OKEvent, CancelEvent, FlipEvent;
	
	public void OKClicked () {
		bool goInsideZone = true;
		
		if ( OKEvent != null ) {
			// With several subscribers, only the last handler's return value decides whether the
			// state switches.
			goInsideZone = OKEvent();
		}
		
		if ( goInsideZone )	_fsm.SwitchState<HUDState>();
	}
	
	public void CancelClicked () {
		bool goInsideZone = true;
		
		if ( CancelEvent != null ) {
			goInsideZone = CancelEvent();
		}
		
		if ( goInsideZone )	_fsm.SwitchState<HUDState>();
	}
	
	public void FlipClicked () {
		bool goInsideZone = true;
		
		if ( FlipEvent != null ) {
			goInsideZone = FlipEvent();
		}
		
		if ( goInsideZone )	_fsm.SwitchState<HUDState>();
	}

    public void SetHintText(string text)
    {
        (View as HUDConfirmView).SetHintText(text);
    }
}

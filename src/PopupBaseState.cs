using System;

using IXBERO.Core;
using UnityEngine;

/// <summary>
/// A popup: a state of the PopupManager's FiniteStateMachine.
/// </summary>
public class PopupBaseState : State {

	public void ClosePopup() {
		ClosePopup(null, true, false);
	}

	public void ClosePopup(Action callback) {
		ClosePopup(callback, true, false);
	}

	/// <summary>
	/// Leaves the popup, runs the callback, then lets the next queued popup open. There is no closing
	/// animation, so animate and synchronous change nothing.
	/// </summary>
	public virtual void ClosePopup(Action callback, bool animate, bool synchronous) {
		if (_fsm.CurrentState == this) {
			_fsm.Exit();
		}

		if (callback != null) {
			callback();
		}

		SingletonMonobehaviour<PopupManager>.Instance.OpenNextPopup();
	}
}

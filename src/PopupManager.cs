using System;
using System.Collections.Generic;

using IXBERO.Core;
using UnityEngine;

/// <summary>
/// Opens the popups, the states of the FiniteStateMachine beside it, one at a time. Requests wait in a
/// queue until no popup is open, popups may open and the queue is not suppressed.
/// </summary>
public class PopupManager : SingletonMonobehaviour<PopupManager> {

	class Request {
		public Func<State> open;
		public Action<State> callback;
	}

	List<Request> queue = new List<Request>();
	bool popupsMayOpen = true;
	bool suppressQueue = false;
	FiniteStateMachine fsm;

	FiniteStateMachine Fsm {
		get {
			if (fsm == null) {
				fsm = GetComponent<FiniteStateMachine>();
			}
			return fsm;
		}
	}

	public bool IsPopupOpen {
		get { return Fsm.CurrentState != null; }
	}

	public bool PopupsMayOpen {
		get { return popupsMayOpen; }
		set {
			popupsMayOpen = value;
			OpenNextPopup();
		}
	}

	public bool SuppressQueue {
		get { return suppressQueue; }
		set {
			suppressQueue = value;
			OpenNextPopup();
		}
	}

	public void RequestPopup<T>(Action<T> callback, bool first) where T : State {
		Request request = new Request();
		request.open = () => Fsm.SwitchState<T>();
		if (callback != null) {
			request.callback = state => callback((T)state);
		}

		if (first) {
			queue.Insert(0, request);
		} else {
			queue.Add(request);
		}
		OpenNextPopup();
	}

	public void RequestFirstPopup<T>(Action<T> callback) where T : State {
		RequestPopup<T>(callback, true);
	}

	/// <summary>
	/// Called when a popup has closed (and by the setters): opens the first queued popup if it may.
	/// </summary>
	public void OpenNextPopup() {
		if (IsPopupOpen || !popupsMayOpen || suppressQueue || queue.Count == 0) {
			return;
		}
		Request request = queue[0];
		queue.RemoveAt(0);

		State state = request.open();
		if (state != null && request.callback != null) {
			request.callback(state);
		}
	}

	/// <summary>
	/// Closes the open popup, and again any popup that its close action opened.
	/// </summary>
	public void CloseRecursive() {
		PopupBaseState closed = null;
		PopupBaseState popup = Fsm.CurrentState as PopupBaseState;
		while (popup != null && popup != closed) {
			closed = popup;
			popup.ClosePopup(null, false, true);
			popup = Fsm.CurrentState as PopupBaseState;
		}
	}

	public void RequestFirstGenericPopup(string spriteName, string title, string body, string greenText, string redText, Action greenAction, Action redAction, Action closeAction) {
		RequestFirstPopup<GenericPopupState>(state => {
			state.UpdateInfo(spriteName, null, title, body, greenText, redText, greenAction, redAction, closeAction);
		});
	}

	/// <summary>
	/// A generic popup with an OK button only.
	/// </summary>
	public void ShowInfoPopup(string title, string body) {
		RequestFirstGenericPopup(null, title, body, Localization.Get("ok"), null, null, null, null);
	}

	public void ShowOkCancelPopup(string spriteName, string title, string body, Action okAction, Action cancelAction) {
		RequestFirstGenericPopup(spriteName, title, body, Localization.Get("ok"), Localization.Get("cancel"), okAction, cancelAction, null);
	}

	public void OpenRoadMenu() {
		RequestFirstPopup<RoadSelectionPopupState>(null);
	}

	public void OpenShopMenu(CIGEnums.ShopType shopType) {
		RequestFirstPopup<ShopPopupState>(state => {
			state.OpenShop(shopType);
		});
	}
}

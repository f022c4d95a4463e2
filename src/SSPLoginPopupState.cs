/*
 * Links to a player name from a username and password. Input is checked first. A scheduled
 * coroutine then asks the player-name service to link while the view shows a busy state. On
 * success the popup just closes. On error it closes and an info popup shows the localized server
 * error. The services singleton is fetched lazily and cached.
 */
using System.Collections;
using System.Collections.Generic;
using IXBERO.Cloud;
using IXBERO.Core;
using UnityEngine;
using IXBERO.Scheduling;

public class SSPLoginPopupState : PopupBaseState
{
	CIGQuanoTroServices _quanotro;

	/// <summary>
	/// The singleton is fetched on first access and again on any access while the cached value is
	/// null.
	/// </summary>
	public CIGQuanoTroServices QuanoTro {
		get {
			if (_quanotro == null) {
				_quanotro = SingletonMonobehaviour<CIGQuanoTroServices>.Instance;
			}
			return _quanotro;
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Enter(State oldState)
	{
		base.Enter(oldState);
	}

	/// <summary>
	/// Invalid input is dropped without feedback and nothing is scheduled.
	/// </summary>
	public void TryLogin(string username, string password) {
		if (QuanoTro.IsValidUsernameAndPassword(username, password)) {
			IScheduler scheduler = ServiceLocator.Find<IScheduler>();
	        scheduler.StartCoroutine(CoLogin(username, password));
        }
    }

    IEnumerator<IYieldStatement> CoLogin(string username, string password)
    {
        ((SSPLoginPopupView)View).QuanoTroIsBusy(true);
        var login = QuanoTro.Playernames.LinkToPlayerName(username, password);
        // Suspends until the link request completes. The busy state is cleared only after this
        // resumes.
        yield return login;
        ((SSPLoginPopupView)View).QuanoTroIsBusy(false);
        // Error is a nullable code, and having a value means the request failed.
        if (login.Error.HasValue) {
	        CloseWithPopup(QuanoTro.LocalizeServerErrorCode(login.Error.Value));
        } else {
	        ClosePopup();
        }
    }

    /// <summary>
    /// Runs the same check TryLogin uses, without starting anything.
    /// </summary>
    public bool ValidDateInput(string username, string password) {
	    return QuanoTro.IsValidUsernameAndPassword(username, password);
    }
    
    /// <summary>
    /// The info popup is requested from the ClosePopup callback, not shown over the still-open
    /// popup.
    /// </summary>
    void CloseWithPopup(string text) {
	    ClosePopup(() => {
		    SingletonMonobehaviour<PopupManager>.Instance.ShowInfoPopup(null, text);
	    });
    }
}

/*
 * Prices an expansion block when it is assigned and buys it in a chosen currency through the game
 * state. A successful spend unlocks the block, adds one to the expansions achievement count and
 * tracks any gold spent. Block must be set before BuyWith is called, and Init must have found the
 * expansions component.
 */
using UnityEngine;
using IXBERO.Core;
using LanvoRix;
using LanvoRix.Tracking;

public class BuyExpansionPopupState : PopupBaseState {
	private CIGExpansions.ExpansionBlock _block;
	private Currencies _price;
	
	CIGExpansions expansions;
	
	public BuyExpansionPopupState() : base() {
	}
	
	public CIGExpansions.ExpansionBlock Block {
		set {
			_block = value;
			if ( value != null ) {
				// The price is computed once here and reused by BuyWith.
				_price = value.CalculatePrice();
				((BuyExpansionPopupView)View).SetPrice(_price);
			} else {
				Debug.LogWarning( "ExpansionBlock is null" );
			}
		}
		get {
			return _block;
		}
	}
	
	private Currencies Price {
		get {
			return _price; 
		}
	}
	
	public override void Init() {
		base.Init();
		expansions = GameObject.Find("/Island").GetComponent<CIGExpansions>();
	}
	
	/// <summary>
	/// Returns false without spending when the block, the island or the game state is missing.
	/// Otherwise it returns the result of SpendCurrencies, and the unlock happens in that call's
	/// callback.
	/// </summary>
	public bool BuyWith ( string currency ) {
		string warn = ", buying will be cancelled";
		
		if ( Block == null ) {
			Debug.LogWarning ( "Buying unknown block" + warn );
			return false;
		}
		IsometricIsland island = IsometricIsland.Current(this);
		if ( island==null ) {
			Debug.LogError( "Cannot find island object" + warn );
			return false;
		}
		CIGGameState gameState = SingletonMonobehaviour<GameState>.InstanceAs<CIGGameState>();
		if ( gameState==null ) {
			Debug.LogError( "Game state is not known" + warn );
			return false;
		}

		// Only the chosen currency's part of the price is spent.
		decimal price = Price.GetValue(currency);
        Currencies toSpend = new Currencies(currency, price);
		return gameState.SpendCurrencies( toSpend, false, (bool succes, Currencies spent) => {
			if ( succes ) {
                expansions.UnlockBlock(Block, toSpend);
				CityIsland.Current(this).gameObject.GetComponent<CIGAchievementManager>().Expansions.Add(1);
                if (spent.GetValue("Gold") > 0)
                {
                    // The transaction label is the expansion count after the increment, for
                    // example "#3" for the third expansion bought.
                    string transiction = string.Format("#{0}", CityIsland.Current(this).gameObject.GetComponent<CIGAchievementManager>().Expansions.Value);
                    LanvoRix.Singleton<Trackers>.Instance.Track(new MinGold("Expansion", (int)spent.GetValue("Gold"), transiction));
                }
                ClosePopup();
			} else {
				ClosePopup();
			}
		} );
	}
}

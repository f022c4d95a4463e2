using System;
using System.Collections.Generic;
using UnityEngine;
using IXBERO.Core;
using LanvoRix;

/// <summary>
/// The land the player may buy (on /Island): one block a sign, the island's children "ExpansionSign0",
/// "ExpansionSign1", ... made at Awake. A bought block's sign goes away.
/// </summary>
public class CIGExpansions : MonoBehaviour {
	public const decimal FirstBlockCash = 15000M;

	/// <summary>
	/// Set by the scene: the number of blocks.
	/// </summary>
	public int blockCount = 6;

	List<ExpansionBlock> blocks = new List<ExpansionBlock>();

	public class ExpansionBlock : MonoBehaviour {
		public CIGExpansions expansions;

		public bool Unlocked { get; set; }

		/// <summary>
		/// Cash grows by CIGVariables.FactorForExpansionCostsCash per block already bought; Gold is that
		/// cash translated to gold.
		/// </summary>
		public Currencies CalculatePrice() {
			CIGVariables variables = SingletonMonobehaviour<CIGVariables>.Instance;
			decimal cash = FirstBlockCash;
			for (int i = 0; i < expansions.BlocksBought; i++) {
				cash *= variables.FactorForExpansionCostsCash;
			}
			cash = Math.Round(cash);
			return new Currencies("Cash", cash) + new Currencies("Gold", variables.TranslateCashToGold(cash));
		}

		void OnClick() {
			if (!Unlocked) {
				SingletonMonobehaviour<PopupManager>.Instance.RequestPopup<BuyExpansionPopupState>(popup => {
					popup.Block = this;
				}, true);
			}
		}
	}

	void Awake() {
		for (int i = 0; i < blockCount; i++) {
			GameObject sign = new GameObject("ExpansionSign" + i);
			sign.transform.SetParent(transform);
			ExpansionBlock block = sign.AddComponent<ExpansionBlock>();
			block.expansions = this;
			blocks.Add(block);
		}
	}

	public int BlocksBought {
		get { return blocks.FindAll(block => block.Unlocked).Count; }
	}

	public bool HaveExpansionsLeft {
		get { return BlocksBought < blocks.Count; }
	}

	/// <summary>
	/// The price is already spent by the caller.
	/// </summary>
	public void UnlockBlock(ExpansionBlock block, Currencies price) {
		block.Unlocked = true;
		block.gameObject.SetActive(false);
		GetComponent<CIGGameState>().SetValue("Expansions", BlocksBought);
	}
}

/*
 * Lists gold packs bought with game cash: All makes one pack for each GoldAmounts entry, priced at
 * CIGVariables.GoldToCashRatio, and each pack formats its own title, icon and price.
 */
using System.Collections.Generic;

using IXBERO.Core;
using LanvoRix;

/// <summary>
/// Gold (diamonds) bought with game cash at CIGVariables.GoldToCashRatio.
/// </summary>
public class CIGDiamondPack {

	static readonly int[] GoldAmounts = { 1, 5, 25 };

	int tier;

	public Currencies Gold { get; private set; }
	public Currencies Cost { get; private set; }

	CIGDiamondPack(int tier, int gold) {
		this.tier = tier;
		Gold = new Currencies("Gold", gold);
		// The cost is fixed here, but All builds new packs on every read, so each read uses the
		// current ratio.
		Cost = new Currencies("Cash", gold * SingletonMonobehaviour<CIGVariables>.Instance.GoldToCashRatio);
	}

	public static List<CIGDiamondPack> All {
		get {
			List<CIGDiamondPack> packs = new List<CIGDiamondPack>();
			for (int i = 0; i < GoldAmounts.Length; i++) {
				// Tiers start at 1, so the 25-gold pack gets the icon "diamond_pack3".
				packs.Add(new CIGDiamondPack(i + 1, GoldAmounts[i]));
			}
			return packs;
		}
	}

	public string Title {
		get { return Formatter.Instance.GameCurrency(Gold.GetValue("Gold")) + " " + Localization.Get("diamonds"); }
	}

	public string Icon {
		get { return "diamond_pack" + tier; }
	}

	public string PriceIcon {
		get { return "cash_small"; }
	}

	public string Price {
		get { return Formatter.Instance.GameCurrency(Cost.GetValue("Cash")); }
	}
}

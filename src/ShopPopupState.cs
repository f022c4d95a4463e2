using System.Collections.Generic;
using System.Linq;

using IXBERO.Core;
using LanvoRix;
using LanvoRix.Ads;
using LanvoRix.Tracking;
using UnityEngine;

/// <summary>
/// The shop: one tab at a time, a tile per building of the tab's category, or on the currency tab the
/// store products, the free gold entry and the diamond packs.
/// </summary>
public class ShopPopupState : PopupBaseState {

	CIGEnums.ShopType currentShop = CIGEnums.ShopType.shop_residential;
	object[] shownItems = new object[0];
	ShopItem[] tiles = new ShopItem[0];
	CIGGameState gameState;
	IIAP billing;

	public override void Init() {
		base.Init();
		gameState = GameObject.Find("/Island").GetComponent<CIGGameState>();

		// The platform's billing; the billing stand-in when none is registered.
		billing = ServiceLocator.Find<IIAP>();
		if (billing == null) {
			billing = new StoreBilling();
			ServiceLocator.Register<IIAP>(billing);
		}
	}

	/// <summary>
	/// Opens the tab last shown (residential at first); a caller may switch the tab right after.
	/// </summary>
	public override void Enter(State oldState) {
		base.Enter(oldState);
		OpenShop(currentShop);
	}

	public void OpenShop(CIGEnums.ShopType shopType) {
		currentShop = shopType;
		if (shopType == CIGEnums.ShopType.shop_currencies) {
			shownItems = CurrencyItems();
		} else {
			shownItems = SingletonMonobehaviour<CIGGameStats>.Instance.AllBuildings
				.Where(b => b.IsBuildable() && b.shopType == shopType)
				.OrderBy(b => b.unlockLevel)
				.Cast<object>().ToArray();
		}

		ShopPopupView view = (ShopPopupView)View;
		view.SetTitle(Localization.Get(shopType.ToString()));
		tiles = view.ShowItems(shownItems.Length);
		for (int i = 0; i < tiles.Length; i++) {
			tiles[i].Init(shownItems[i], OnItemClicked, shownItems);
		}
	}

	public void GoToDiamondPacks() {
		OpenShop(CIGEnums.ShopType.shop_currencies);
		int first = System.Array.FindIndex(shownItems, item => item is CIGDiamondPack);
		((ShopPopupView)View).SnapToItem(first);
	}

	/// <summary>
	/// The tile's button, as the player taps it; a disabled button (a locked building) does nothing.
	/// </summary>
	public void ClickItem(int index) {
		if (index >= 0 && index < tiles.Length && tiles[index].Button.enabled) {
			tiles[index].OnClicked();
		}
	}

	object[] CurrencyItems() {
		List<object> items = new List<object>();
		items.AddRange(StoreProduct.All.Cast<object>());
		items.Add(new ShopItem.ShopItemInfo(Localization.Get("free_gold"), "free_gold", null, () => {
			LanvoRix.Singleton<DefaultOfferwallManager>.Instance.ShowOfferwall(SingletonMonobehaviour<CIGWebService>.Instance.Sale.Contains("offerwall"));
		}));
		items.AddRange(CIGDiamondPack.All.Cast<object>());
		return items.ToArray();
	}

	void OnItemClicked(ShopItem tile) {
		if (tile.Item is CIGBuilding) {
			BuyBuildingPopupState.BuildingToBuy = (CIGBuilding)tile.Item;
			_fsm.SwitchState<BuyBuildingPopupState>();
		} else if (tile.Item is StoreProduct) {
			Buy((StoreProduct)tile.Item);
		} else if (tile.Item is ShopItem.ShopItemInfo) {
			((ShopItem.ShopItemInfo)tile.Item).Action();
		} else if (tile.Item is CIGDiamondPack) {
			CIGDiamondPack pack = (CIGDiamondPack)tile.Item;
			gameState.SpendCurrencies(pack.Cost, false, (spent, cost) => {
				if (spent) {
					gameState.EarnCurrencies(pack.Gold);
					LanvoRix.Singleton<Trackers>.Instance.Track(new PlusGold("Diamond pack", (int)pack.Gold.GetValue("Gold"), pack.Title));
				}
			});
		}
	}

	/// <summary>
	/// The store grants the product only when it is paid; otherwise the shop closes with a message.
	/// </summary>
	void Buy(StoreProduct product) {
		Currencies currencies = product.GetCurrencies();
		billing.purchaseConsumableProduct(product.Sku, (paid, productId, message) => {
			if (paid) {
				gameState.EarnCurrencies(currencies);
				LanvoRix.Singleton<Trackers>.Instance.Track(new PlusGold("Purchase", (int)currencies.GetValue("Gold"), productId));
			} else {
				ClosePopup(() => {
					SingletonMonobehaviour<PopupManager>.Instance.ShowInfoPopup(Localization.Get("purchase_failed_title"), Localization.Get("purchase_failed"));
				});
			}
		});
	}
}

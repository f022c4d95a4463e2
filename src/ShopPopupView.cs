using UnityEngine;
using IXBERO.Core;

/// <summary>
/// The shop: a button per tab, the tab's title and a ShopItems of tiles that ShopPopupState fills.
/// </summary>
public class ShopPopupView : View {
	public ShopItems Items;

	UILabel title;

	protected override void MakeWidgets() {
		foreach (CIGEnums.ShopType type in new CIGEnums.ShopType[] { CIGEnums.ShopType.shop_residential, CIGEnums.ShopType.shop_commercial,
				CIGEnums.ShopType.shop_community, CIGEnums.ShopType.shop_decorations, CIGEnums.ShopType.shop_power, CIGEnums.ShopType.shop_currencies }) {
			AddButton("OpenShop " + type, null);
		}
		AddButton("GoToDiamondPacks", null);
		AddButton("ClosePopup", null);
		title = AddLabel("Title", string.Empty);
		Items = root.AddComponent<ShopItems>();
		Items.items = new ShopItem[0];
	}

	public void SetTitle(string text) {
		title.text = text;
	}

	/// <summary>
	/// Makes tiles up to count, shows the first count of them and returns those.
	/// </summary>
	public ShopItem[] ShowItems(int count) {
		if (Items.items.Length < count) {
			ShopItem[] items = new ShopItem[count];
			Items.items.CopyTo(items, 0);
			for (int i = Items.items.Length; i < count; i++) {
				items[i] = MakeTile(i);
			}
			Items.items = items;
		}
		ShopItem[] shown = new ShopItem[count];
		for (int i = 0; i < Items.items.Length; i++) {
			Items.items[i].gameObject.SetActive(i < count);
			if (i < count) {
				shown[i] = Items.items[i];
			}
		}
		return shown;
	}

	/// <summary>
	/// There is no scroll panel: the tiles before index are hidden so that it comes first.
	/// </summary>
	public void SnapToItem(int index) {
		for (int i = 0; i < index; i++) {
			Items.items[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The tile's widgets are set while it is inactive, since ShopItem.Awake measures its icons.
	/// </summary>
	ShopItem MakeTile(int index) {
		GameObject tile = new GameObject("ShopItem" + index);
		tile.SetActive(false);
		tile.transform.SetParent(root.transform);
		tile.AddComponent<UISprite>();
		ShopItem item = tile.AddComponent<ShopItem>();
		item.IsNewBanner = AddSprite("IsNewBanner", "new_banner", tile);
		item.SaleBanner = AddSprite("SaleBanner", "sale_banner", tile);
		item.NoAdsBanner = AddSprite("NoAdsBanner", "no_ads_banner", tile);
		item.Title = AddLabel("Title", string.Empty, tile);
		item.Icon2D = new GameObject("Icon2D").AddComponent<UI2DSprite>();
		item.Icon2D.transform.SetParent(tile.transform);
		item.Icon2D.SetDimensions(200, 200);
		item.Icon = AddSprite("Icon", string.Empty, tile);
		item.DiscountSprite = AddSprite("DiscountSprite", "discount", tile);
		item.DiscountLabel = AddLabel("DiscountLabel", string.Empty, tile);
		item.OldPriceLabel = AddLabel("OldPriceLabel", string.Empty, tile);
		item.StrikeSprite = AddSprite("StrikeSprite", "strike", tile);
		item.Price = AddLabel("Price", string.Empty, tile);
		item.PriceIcon = AddSprite("PriceIcon", string.Empty, tile);
		item.PriceIcon.SetDimensions(40, 40);
		item.Lock = AddSprite("Lock", "lock", tile);
		item.Button = AddButton("ClickItem " + index, null, tile);
		item.ImgButton = tile.AddComponent<UIButton>();
		tile.SetActive(true);
		return item;
	}
}

/*
 * Fills one shop slot from one of four kinds of object: a building, an in-app store product, a
 * plain info entry or a diamond pack. Init stores the item and click callback, then picks an
 * InitWith method by runtime type. Each method sets most widgets' enabled state itself, so a slot
 * can be reused for a different kind of item. Icon sizes are fitted into bounds captured in Awake,
 * and OnClicked hands the slot back to the callback.
 */
using System;

using IXBERO.Core;

using LanvoRix;

using UnityEngine;

public class ShopItem : MonoBehaviour
{
	public UILabel Title;
	public UILabel Price;
	public UI2DSprite Icon2D;
	public UISprite Icon;
    public UISprite PriceIcon;
    public UISprite Lock;
    public UIButton Button;
    public UISprite IsNewBanner;
    public UISprite NoAdsBanner;
    public UISprite DiscountSprite;
	public UILabel DiscountLabel;
	public UISprite SaleBanner;
    public UILabel OldPriceLabel;
    public UISprite StrikeSprite;
	public UIButton ImgButton;

    /// <summary>
    /// The object passed to Init, kept so the click callback can read which item the slot shows; it
    /// is null for an empty slot.
    /// </summary>
    public object Item;
    /// <summary>
    /// Set by Init; OnClicked does nothing while it is null.
    /// </summary>
    private Action<ShopItem> onClick;

	public GameObject CachedGO { get; private set; }
	
	/// <summary>
	/// Icon2D's size at Awake, used as the box that building, product, info and diamond icons are
	/// fitted into; _originalPriceIconArea plays the same role for the price icon.
	/// </summary>
	private Rect originalIconArea;
	private Rect _originalPriceIconArea;

	/// <summary>
	/// Created once per slot in Awake and applied to Icon2D only for locked buildings.
	/// </summary>
	private Material greyMaterial;

	/// <summary>
	/// Awake must run before Init, because the bounds captured here are read by every resize.
	/// </summary>
	private void Awake()
	{
        CachedGO = gameObject;
        originalIconArea = new Rect(0f, 0f, Icon2D.width, Icon2D.height);
		_originalPriceIconArea = new Rect(0, 0, PriceIcon.width, PriceIcon.height);

		greyMaterial = new Material(Shader.Find("Unlit/Transparent Greyscale (SoftClip)"));
	}

	/// <summary>
	/// Fixed placement and a 315 by 315 size, used for gold packs instead of the fitted size.
	/// </summary>
	public void EnlargeIcon()
	{
        Icon.transform.localPosition = new Vector3(8f, 25f, 0f);
		Icon.SetDimensions(315, 315);
	}

    /// <summary>
    /// Type checks run in order and the first match wins. A null item blanks the slot, and an item
    /// of no listed type changes only Item and the callback.
    /// </summary>
    public void Init(object item, Action<ShopItem> clickCallback, object[] allSourceItems=null)
	{
        this.Item = item;
        this.onClick = clickCallback;

        if (ReferenceEquals(item, null))
        {
            InitWithNull();
        }
        else
        {
            if (item is CIGBuilding)
            {
                InitWithBuilding((CIGBuilding)item);
            }
            else if (item is StoreProduct)
            {
                InitWithStoreProduct((StoreProduct)item, allSourceItems);
            }
            else if (item is ShopItemInfo)
            {
                InitWithInfo((ShopItemInfo)item);
            }
            else if (item is CIGDiamondPack)
            {
                InitWithDiamondPack((CIGDiamondPack)item);
            }
        }
    }

    /// <summary>
    /// Passes this slot rather than just Item, so the callback can reach both the item and its
    /// widgets.
    /// </summary>
    public void OnClicked()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    /// <summary>
    /// A simple entry whose empty Title, Icon or Price hides the matching widget in InitWithInfo.
    /// </summary>
    public class ShopItemInfo
    {
        public string Title;
        public string Icon;
        public string Price;
        public Action Action;

        public ShopItemInfo(string title, string icon, string price, Action action)
        {
            Title = title;
            Icon = icon;
            Price = price;
            Action = action;
        }
    }

    /// <summary>
    /// Hides the background and every widget and turns both buttons off, leaving an empty slot that
    /// can't be clicked.
    /// </summary>
    private void InitWithNull()
    {
        gameObject.GetComponent<UISprite>().enabled = false;
        Title.enabled = false;
        Price.enabled = false;
        Icon2D.enabled = false;
        Icon.enabled = false;
        SaleBanner.enabled = false;
        OldPriceLabel.enabled = false;
        StrikeSprite.enabled = false;
        PriceIcon.enabled = false;
        Lock.enabled = false;
        Button.enabled = false;
        ImgButton.isEnabled = false;
        IsNewBanner.enabled = false;
        NoAdsBanner.enabled = false;
        DiscountLabel.enabled = false;
        DiscountSprite.enabled = false;
    }

    /// <summary>
    /// A locked building shows a lock, a greyscale icon and its unlock level instead of a price,
    /// and both buttons are turned off.
    /// </summary>
    private void InitWithBuilding(CIGBuilding building)
    {
        Currencies cost = Currencies.Zero;
        bool locked = false;

        Title.text = Localization.Get(building.LocalizationKey);

        locked = !building.IsUnlocked;
        cost = building.PurchasePrice;
		
        gameObject.GetComponent<UISprite>().enabled = true;
        Title.enabled = true;
        Price.enabled = true;
        Icon2D.enabled = true;
        Icon.enabled = false;
        Lock.enabled = locked;
        PriceIcon.enabled = !locked;
        Button.enabled = !locked;
        ImgButton.isEnabled = !locked;
        // Uses the building's CachedName for the new-building check.
        IsNewBanner.enabled = CIGGameStats.Instance.IsNewBuilding(building.CachedName);
        Icon.enabled = false;
        SaleBanner.enabled = false;
        OldPriceLabel.enabled = false;
        StrikeSprite.enabled = false;
        DiscountLabel.enabled = false;
        DiscountSprite.enabled = false;
        NoAdsBanner.enabled = false;

        Title.color = Color.white;

        // Clears any grey material left from earlier use of this slot; it is set again below only
        // for locked buildings.
        Icon2D.material = null;
        Icon2D.sprite2D = building.Prefab.GetComponent<SpriteRenderer>().sprite;
		
        // Fits the prefab sprite into the Awake bounds; the resulting dimensions are truncated to
        // whole pixels.
        Rect scaledArea = CIGUtilities.ScaleSprite(originalIconArea, Icon2D.sprite2D);

        Icon2D.width = (int)scaledArea.width;
        Icon2D.height = (int)scaledArea.height;
        Icon2D.depth = 25;

        if (locked)
        {
            Icon2D.material = greyMaterial;
        }

        // A cost that holds any gold counts as a gold price; otherwise the cash value is shown.
        bool isCash = !cost.ContainsApproximate("Gold");
        if (isCash)
        {
            PriceIcon.spriteName = "cash_small";
        }
        else
        {
            PriceIcon.spriteName = "gold_small";
        }
		
        // For example, a locked building with unlockLevel 12 shows the localized level word
        // followed by 12.
        Price.text = locked ? (Localization.Get("level") + " " + building.unlockLevel)
		                    : LanvoRix.Formatter.Instance.GameCurrency(isCash ? cost.GetValue("Cash") : cost.GetValue("Gold"));
    }

    /// <summary>
    /// Cash is checked before gold, so a product that carries both is treated as a cash pack.
    /// </summary>
    private void InitWithStoreProduct(StoreProduct product, object[] allSourceItems = null)
    {
        Currencies cost = product.GetCurrencies();

        bool sale = product.IsSale();

        decimal amount = 0;
        string spriteId;
        int spriteNumber;
        bool isGold = false;

        // The badge stays off unless the source items below show a cheaper reference pack.
        DiscountLabel.enabled = false;
        DiscountSprite.enabled = false;

        // Called only after amount is assigned in the branches below, since the closure reads
        // amount when it computes the discount percentage.
        System.Action<string> adjustValuesForCurrency = (string currencyType) =>
        {
            if (allSourceItems != null)
            {
                // Tracks the cheapest nonzero-priced product in allSourceItems that holds this
                // currency, along with its currency amount, as the reference pack.
                decimal lowestPrincePerUnit = decimal.MaxValue;
                decimal lowestPrincePerUnitForCurrentCurrencyType = decimal.MaxValue;
                bool isLPPU = true;
                for (int i = 0; i < allSourceItems.Length; i++)
                {
                    object obj = allSourceItems[i];
                    if (obj is StoreProduct)
                    {
                        StoreProduct t = obj as StoreProduct;
                        Currencies c = t.GetCurrencies();

                        // Strict less-than keeps the first of several products that share the same
                        // price.
                        if (t.Price != 0 && t.Price < lowestPrincePerUnit && c.ContainsApproximate(currencyType))
                        {
                            lowestPrincePerUnit = t.Price;
                            // isLPPU records whether the current reference pack is this product.
                            // It stays true if no product qualifies, which keeps the badge off.
                            if (t == product)
                            {
                                isLPPU = true;
                            }
                            else
                            {
                                isLPPU = false;
                            }
                            lowestPrincePerUnitForCurrentCurrencyType = c.GetValue(currencyType);
                        }
                    }
                }

                // The badge shows only when some other product is the reference and this product's
                // price is above zero.
                DiscountLabel.enabled = (!isLPPU && product.Price > 0.000001m);
                DiscountSprite.enabled = (!isLPPU && product.Price > 0.000001m);

                if (amount > 0 && lowestPrincePerUnitForCurrentCurrencyType > 0)
                {
                    // The discount is one minus this product's price per unit divided by the
                    // reference price per unit. For example, a 1.99 reference for 100 gold and
                    // 9.99 for 600 gold gives 1 - 0.01665 / 0.0199, about 0.16, which is passed to
                    // Percentage.
                    DiscountLabel.text = "-" + LanvoRix.Formatter.Instance.Percentage((float)(1 - (product.Price / amount) / (lowestPrincePerUnit / lowestPrincePerUnitForCurrentCurrencyType)));
                }
            }
        };

        if (cost.ContainsApproximate("Cash"))
        {
            amount = cost.GetValue("Cash");
            spriteId = "cash_pack";
            // On sale the amount is halved before the tier is picked; for example, 4,000,000 cash
            // on sale becomes 2,000,000 and selects cash_pack2.
            decimal amountIncludingSale = sale ? amount / 2.0m : amount;

            if (amountIncludingSale < 1000000 + 1)
            {
                spriteNumber = 1;
            }
            else if (amountIncludingSale < 5000000 + 1)
            {
                spriteNumber = 2;
            }
            else if (amountIncludingSale < 10000000 + 1)
            {
                spriteNumber = 3;
            }
            else if (amountIncludingSale < 30000000 + 1)
            {
                spriteNumber = 4;
            }
            else
            {
                // Amounts above 30,000,000 fall back to the first sprite.
                spriteNumber = 1;
            }

            adjustValuesForCurrency("Cash");
        }
        else if (cost.ContainsApproximate("Gold"))
        {
            amount = cost.GetValue("Gold");
            spriteId = "gold_pack";

            decimal amountIncludingSale = sale ? amount / 2.0m : amount;

            // Gold tiers under 16, under 71, under 166 and under 451 give sprites 1 to 4. For
            // example, 100 gold without a sale gives gold_pack3, and larger amounts fall back to
            // 1.
            if (amountIncludingSale < 16.0m)
            {
                spriteNumber = 1;
            }
            else if (amountIncludingSale < 71.0m)
            {
                spriteNumber = 2;
            }
            else if (amountIncludingSale < 166.0m)
            {
                spriteNumber = 3;
            }
            else if (amountIncludingSale < 451.0m)
            {
                spriteNumber = 4;
            }
            else
            {
                spriteNumber = 1;
            }

            adjustValuesForCurrency("Gold");

            isGold = true;
        }
        else
        {
            // A product with neither currency gets a zero amount and no discount badge.
            amount = 0;
            spriteId = null;
            spriteNumber = 0;
            DiscountLabel.enabled = false;
            DiscountSprite.enabled = false;
        }
		
        gameObject.GetComponent<UISprite>().enabled = true;
        Title.enabled = true;
        Title.text = LanvoRix.Formatter.Instance.GameCurrency(amount, 0);
        Title.color = new Color(245f / 255f, 166f / 255f, 45f / 255f);
        Price.text = product.FormattedPrice;
		
        Lock.enabled = false;
        PriceIcon.enabled = false;
        Button.enabled = true;
        ImgButton.isEnabled = true;
        Icon2D.enabled = false;
        IsNewBanner.enabled = false;
        Icon.enabled = true;
        // Builds the sprite name from the pack kind and tier, such as cash_pack2.
        Icon.spriteName = spriteId + spriteNumber;	
        Icon.MakePixelPerfect();
        // Fits the pixel-perfect icon into the Awake bounds while keeping its aspect ratio; gold
        // packs ignore this result and use EnlargeIcon instead.
        Rect adjustedRect = CIGUtilities.KeepRectInsideBoundsWhileKeepingAspectRatio(originalIconArea, new Rect(0, 0, Icon.width, Icon.height));

        if (isGold)
        {
            EnlargeIcon();
        }
        else
        {
            Icon.width = Mathf.RoundToInt(adjustedRect.width);
            Icon.height = Mathf.RoundToInt(adjustedRect.height);
        }

        SaleBanner.enabled = sale;
        OldPriceLabel.enabled = sale;
        StrikeSprite.enabled = sale;
        NoAdsBanner.enabled = false;

        // On a sale, the old-price label shows half the amount, and the strike sprite is sized to
        // cover that label.
        if (sale)
        {
            OldPriceLabel.text = LanvoRix.Formatter.Instance.GameCurrency(amount / 2, 0);
            StrikeSprite.width = OldPriceLabel.width;
            StrikeSprite.height = OldPriceLabel.height;
        }
    }

	/// <summary>
	/// Shows whichever of title, icon and price the info provides; the price icon, lock and the
	/// other badges stay hidden.
	/// </summary>
	private void InitWithInfo(ShopItemInfo info)
    {
		gameObject.GetComponent<UISprite>().enabled = true;
		Icon2D.enabled = false;

		// The sale banner appears only on the free_gold entry, and only while the web service's
		// Sale list contains offerwall.
		SaleBanner.enabled = info.Icon == "free_gold" && CIGWebService.Instance.Sale.Contains("offerwall");
        OldPriceLabel.enabled = false;
        StrikeSprite.enabled = false;
        PriceIcon.enabled = false;
        Lock.enabled = false;
        Button.enabled = true;
		ImgButton.isEnabled = true;
        IsNewBanner.enabled = false;
        NoAdsBanner.enabled = false;
        DiscountLabel.enabled = false;
        DiscountSprite.enabled = false;

        if (string.IsNullOrEmpty(info.Title))
        {
			Title.enabled = false;
		}
        else
        {
			Title.enabled = true;
			Title.text = info.Title;
		}

        if (string.IsNullOrEmpty(info.Icon))
        {
			Icon.enabled = false;
		}
        else
        {
			Icon.enabled = true;
			Icon.spriteName = info.Icon;
			Icon.MakePixelPerfect();
			Rect adjustedRect = CIGUtilities.KeepRectInsideBoundsWhileKeepingAspectRatio(originalIconArea, new Rect(0, 0, Icon.width, Icon.height));		
			Icon.width = Mathf.RoundToInt(adjustedRect.width);
			Icon.height = Mathf.RoundToInt(adjustedRect.height);
		}

        if (string.IsNullOrEmpty(info.Price))
        {
			Price.enabled = false;
		}
        else
        {
			Price.enabled = true;
			Price.text = info.Price;
		}
	}

	/// <summary>
	/// Same layout as InitWithInfo, plus an optional price icon fitted into the price icon's own
	/// Awake bounds.
	/// </summary>
	private void InitWithDiamondPack(CIGDiamondPack diamondPack)
    {
		gameObject.GetComponent<UISprite>().enabled = true;
		Icon2D.enabled = false;
        SaleBanner.enabled = false;
        OldPriceLabel.enabled = false;
        StrikeSprite.enabled = false;
        Lock.enabled = false;
        Button.enabled = true;
		ImgButton.isEnabled = true;
        IsNewBanner.enabled = false;
        NoAdsBanner.enabled = false;
        DiscountLabel.enabled = false;
        DiscountSprite.enabled = false;

        if (string.IsNullOrEmpty(diamondPack.Title))
        {
			Title.enabled = false;
		}
        else
        {
			Title.enabled = true;
			Title.text = diamondPack.Title;
		}

        if (string.IsNullOrEmpty(diamondPack.Icon))
        {
			Icon.enabled = false;
		}
        else
        {
			Icon.enabled = true;
			Icon.spriteName = diamondPack.Icon;
			Icon.MakePixelPerfect();
			Rect adjustedRect = CIGUtilities.KeepRectInsideBoundsWhileKeepingAspectRatio(originalIconArea, new Rect(0, 0, Icon.width, Icon.height));		
			Icon.width = Mathf.RoundToInt(adjustedRect.width);
			Icon.height = Mathf.RoundToInt(adjustedRect.height);
		}

        // An empty PriceIcon name hides the price icon, so a sprite from earlier use of the slot
        // is not left visible.
        if (string.IsNullOrEmpty(diamondPack.PriceIcon))
        {
            PriceIcon.enabled = false;
        }
        else
        {
            PriceIcon.enabled = true;
            PriceIcon.spriteName = diamondPack.PriceIcon;
            PriceIcon.MakePixelPerfect();
            Rect adjustedRect = CIGUtilities.KeepRectInsideBoundsWhileKeepingAspectRatio(_originalPriceIconArea, new Rect(0, 0, PriceIcon.width, PriceIcon.height));
            PriceIcon.width = Mathf.RoundToInt(adjustedRect.width);
            PriceIcon.height = Mathf.RoundToInt(adjustedRect.height);
        }				
	
        if (string.IsNullOrEmpty(diamondPack.Price))
        {
			Price.enabled = false;
		}
        else
        {
			Price.enabled = true;
			Price.text = diamondPack.Price;
		}
	}
}

using System.Collections.Generic;
using System.Globalization;

using IXBERO.Core;
using LanvoRix;
using UnityEngine;

/// <summary>
/// A pack of game currency sold in the store, read from Resources/store_products.txt
/// (sku, currency, amount, price in euro; one a line).
/// </summary>
public class StoreProduct {

	static List<StoreProduct> all;

	public string Sku { get; private set; }
	public string Currency { get; private set; }
	public decimal Amount { get; private set; }
	public decimal Price { get; private set; }

	StoreProduct(string sku, string currency, decimal amount, decimal price) {
		Sku = sku;
		Currency = currency;
		Amount = amount;
		Price = price;
	}

	public static List<StoreProduct> All {
		get {
			if (all == null) {
				all = new List<StoreProduct>();
				TextAsset asset = Resources.Load("store_products") as TextAsset;
				if (asset == null) {
					Debug.LogError("store_products not found");
					return all;
				}
				foreach (string line in asset.text.Split('\n')) {
					string[] fields = line.Trim().Split(',');
					if (fields.Length != 4 || fields[0].StartsWith("#")) {
						continue;
					}
					all.Add(new StoreProduct(fields[0], fields[1],
						decimal.Parse(fields[2], CultureInfo.InvariantCulture), decimal.Parse(fields[3], CultureInfo.InvariantCulture)));
				}
			}
			return all;
		}
	}

	public string FormattedPrice {
		get { return Formatter.Instance.Price(Price); }
	}

	/// <summary>
	/// During a sale of its currency (or a private sale) the pack holds twice its amount.
	/// </summary>
	public bool IsSale() {
		List<string> sale = SingletonMonobehaviour<CIGWebService>.Instance.Sale;
		return sale.Contains(Currency.ToLowerInvariant()) || sale.Contains("private");
	}

	public Currencies GetCurrencies() {
		return new Currencies(Currency, IsSale() ? Amount * 2 : Amount);
	}
}

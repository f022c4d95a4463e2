// Stands in for the platform's billing plug-in (in-app purchases). No store is reached: every purchase
// answers unpaid unless a test has set Pays on the instance it registered or found.
using System;
using System.Collections.Generic;

using LanvoRix;

public class StoreBilling : IIAP {

	/// <summary>
	/// Whether a purchase is paid; only a test sets it.
	/// </summary>
	public bool Pays { get; set; }

	public void init(string androidPublicKey) {
	}

	public void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler) {
		completionHandler(new List<IAPProduct>());
	}

	public void purchaseConsumableProduct(string productId, Action<bool, string, string> completionHandler) {
		Console.WriteLine(string.Format("[Store] purchase {0}: {1}", productId, Pays ? "paid" : "not paid"));
		completionHandler(Pays, productId, Pays ? null : "not paid");
	}
}

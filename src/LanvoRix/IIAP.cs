/*
 * In-app purchase contract: initialization with an Android key, product lookup, and a consumable
 * purchase with a completion callback.
 */
using System;
using System.Collections.Generic;

namespace LanvoRix
{
	public interface IIAP
	{
		void init (string androidPublicKey);
		
		void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler);
		
		void purchaseConsumableProduct(string productId, Action<bool, string, string> completionHandler);
	}
}

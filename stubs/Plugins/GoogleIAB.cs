// Stand-in for the app store's in-app billing plugin for Android (the plugin behind CSIAP_GoogleIAB). It
// lists the products asked for, priced only where a test's own call set a price; every purchase ends
// unpaid (cancelled), unless a test's own call lets the next one succeed; a restore finds nothing paid.
// Answers come back at once, through the events.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	/// <summary>A product as the store lists it; price is null where the store gives none.</summary>
	public class Product
	{
		public string productId;
		public string price;
	}

	public static event Action<List<Product>> queryInventorySucceededEvent;
	/// <summary>Raised with the product's identifier once it is paid.</summary>
	public static event Action<string> purchaseSucceededEvent;
	/// <summary>Raised with the reason when a purchase ends unpaid.</summary>
	public static event Action<string> purchaseFailedEvent;
	/// <summary>Raised with the identifiers of purchases paid but not yet delivered.</summary>
	public static event Action<List<string>> restoreSucceededEvent;

	static readonly Dictionary<string, string> s_Prices = new Dictionary<string, string>();
	static bool s_PayNext;

	public static void queryInventory(string[] skus)
	{
		List<Product> products = new List<Product>();
		foreach (string sku in skus)
		{
			string price;
			s_Prices.TryGetValue(sku, out price);
			products.Add(new Product { productId = sku, price = price });
		}
		Console.WriteLine("billing: " + products.Count + " products listed");
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(products);
	}

	public static void purchaseProduct(string sku)
	{
		bool paid = s_PayNext;
		s_PayNext = false;
		Console.WriteLine("billing: purchase " + sku + (paid ? " paid" : " cancelled"));
		if (paid)
		{
			if (purchaseSucceededEvent != null)
				purchaseSucceededEvent(sku);
		}
		else if (purchaseFailedEvent != null)
			purchaseFailedEvent("User canceled");
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("billing: nothing to restore");
		if (restoreSucceededEvent != null)
			restoreSucceededEvent(new List<string>());
	}

	/// <summary>Tests only: the store lists this price for the product from now on (null: no price).</summary>
	public static void SetPrice(string sku, string price)
	{
		if (price == null)
			s_Prices.Remove(sku);
		else
			s_Prices[sku] = price;
	}

	/// <summary>Tests only: the next purchase is paid.</summary>
	public static void LetNextPurchaseSucceed()
	{
		s_PayNext = true;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's side of the app store (added to the CSIAP object): asks the billing plugin for the
/// products and keeps the prices it lists, buys and restores through it, and hands each paid
/// purchase to CSIAP.GetProduct, which grants the coins.
/// </summary>
public class CSIAP_GoogleIAB : MonoBehaviour
{
	/// <summary>
	/// The price the store listed per product identifier (null where it gave none), from the last
	/// product request.
	/// </summary>
	private static Dictionary<string, string>	s_prices = new Dictionary<string, string>();

	void OnEnable()
	{
		GoogleIAB.queryInventorySucceededEvent += OnProductsListed;
		GoogleIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += OnPurchaseFailed;
		GoogleIAB.restoreSucceededEvent += OnRestoreSucceeded;
	}

	void OnDisable()
	{
		GoogleIAB.queryInventorySucceededEvent -= OnProductsListed;
		GoogleIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
		GoogleIAB.purchaseFailedEvent -= OnPurchaseFailed;
		GoogleIAB.restoreSucceededEvent -= OnRestoreSucceeded;
	}

	public static void RequestProductData(string[] productIdentifiers)
	{
		GoogleIAB.queryInventory(productIdentifiers);
	}

	/// <summary>
	/// The store sells one pack per purchase, so the quantity is not passed on.
	/// </summary>
	public static void PurchaseProduct(string productIdentifier, int quantity)
	{
		GoogleIAB.purchaseProduct(productIdentifier);
	}

	public static void RestoreCompletedTransactions()
	{
		GoogleIAB.restoreTransactions();
	}

	/// <summary>
	/// The price the store listed, or null before the list arrives or where it gave none.
	/// </summary>
	public static string GetProductPrice(string productIdentifier)
	{
		string price = null;
		s_prices.TryGetValue(productIdentifier, out price);
		return price;
	}

	private void OnProductsListed(List<GoogleIAB.Product> products)
	{
		s_prices.Clear();
		foreach (GoogleIAB.Product product in products)
		{
			s_prices[product.productId] = product.price;
		}
	}

	private void OnPurchaseSucceeded(string productIdentifier)
	{
		CSIAP.GetProduct(productIdentifier);
	}

	private void OnPurchaseFailed(string error)
	{
		Debug.Log("IAP: purchase failed: " + error);
	}

	/// <summary>
	/// Purchases paid but not yet delivered are granted now.
	/// </summary>
	private void OnRestoreSucceeded(List<string> productIdentifiers)
	{
		foreach (string productIdentifier in productIdentifiers)
		{
			CSIAP.GetProduct(productIdentifier);
		}
	}
}

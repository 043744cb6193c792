// Stand-in for the Hami in-app purchase plugin (a telecom operator's app store billing), as a store with no
// paying user: it lists the products asked for (titled after the identifier's last part), cancels every
// purchase, finds nothing paid when asked to restore, and reports every transaction as unpaid. It answers
// at once, through HamiIAPManager's events.
using System.Collections.Generic;

public static class HamiIAP
{
	/// <summary>Names the object the plugin answers (the events are static here, so nothing else happens).</summary>
	public static void Init(string gameObjectName)
	{
	}

	public static void RequeseProducts(string gameObjectName, string[] productIdentifiers)
	{
		List<HamiProduct> products = new List<HamiProduct>();
		foreach (string identifier in productIdentifiers)
			products.Add(new HamiProduct { m_identifier = identifier, m_title = identifier.Substring(identifier.LastIndexOf('.') + 1) });
		HamiIAPManager.ProductCompleted(products);
	}

	public static void PurchaseProduct(string productIdentifier, int quantity)
	{
		HamiIAPManager.PurchaseCanceled();
	}

	public static void RequestTransactionState(string productIdentifier, string transactionIdentifier, string receipt)
	{
		HamiIAPManager.TransactionStateCompleted(productIdentifier, "unpaid");
	}

	public static void RequestRestore(string gameObjectName)
	{
		HamiIAPManager.RestoreFinished();
	}
}

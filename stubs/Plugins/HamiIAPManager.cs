// Stand-in for the Hami in-app purchase plugin's callback side: the static events its answers arrive on
// (raised by the HamiIAP stand-in, at once).
using System;
using System.Collections.Generic;

public static class HamiIAPManager
{
	/// <summary>A purchase (or a restored purchase) as the store reports it.</summary>
	public class PurchaseInfo
	{
		public string m_productIdentifier;
		public string m_transactionIdentifier;
		public string m_receipt;

		public override string ToString()
		{
			return m_productIdentifier + " " + m_transactionIdentifier;
		}
	}

	public static event Action m_onRequestLoginSucceeded;
	public static event Action m_onRequestLoginCanceled;
	public static event Action<List<HamiProduct>> m_onRequestProductCompleted;
	/// <summary>Raised with the identifiers the store does not sell, joined by commas.</summary>
	public static event Action<string> m_onRequestProductFailed;
	public static event Action<PurchaseInfo> m_onPurchaseProductCompleted;
	public static event Action m_onPurchaseProductCanceled;
	/// <summary>Raised with the product's identifier and the transaction's state.</summary>
	public static event Action<string, string> m_onRequestTransactionStateCompleted;
	public static event Action<PurchaseInfo> m_onRequestRestoreCompleted;
	public static event Action m_onRequestRestoreFinished;
	public static event Action m_onRequestRestoreCanceled;

	internal static void ProductCompleted(List<HamiProduct> products)
	{
		if (m_onRequestProductCompleted != null)
			m_onRequestProductCompleted(products);
	}

	internal static void PurchaseCanceled()
	{
		if (m_onPurchaseProductCanceled != null)
			m_onPurchaseProductCanceled();
	}

	internal static void TransactionStateCompleted(string productIdentifier, string state)
	{
		if (m_onRequestTransactionStateCompleted != null)
			m_onRequestTransactionStateCompleted(productIdentifier, state);
	}

	internal static void RestoreFinished()
	{
		if (m_onRequestRestoreFinished != null)
			m_onRequestRestoreFinished();
	}
}

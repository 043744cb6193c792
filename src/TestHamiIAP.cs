/*
 * Test screen for in-app purchases through HamiIAP. Start attaches logging and message-box
 * handlers to HamiIAPManager's events, then calls HamiIAP.Init with this object's name. In OnGUI,
 * a query button requests the products in s_productIdentifiers, and the product-completed handler
 * stores the reply in s_allProducts. Once products are stored, each gets a purchase button and a
 * restore button appears. A completed purchase at once requests the transaction state, passing its
 * identifiers and receipt. Escape or Home quits the application.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TestHamiIAP : MonoBehaviour
{
	/// <summary>
	/// The five product identifiers sent by the Query Inventory button.
	/// </summary>
	public static string[]	s_productIdentifiers = new string[]
	{
		"com.childhood.slidingangel.coin_1",
		"com.childhood.slidingangel.coin_5",
		"com.childhood.slidingangel.coin_10",
		"com.childhood.slidingangel.coin_25",
		"com.childhood.slidingangel.coin_50",
	};
	
	/// <summary>
	/// Starts empty, so OnGUI shows only the query button until a product list arrives; the handler
	/// replaces the list outright rather than adding to it.
	/// </summary>
	static List<HamiProduct> 	s_allProducts = new List<HamiProduct>();
	
	void Start()
	{
		HamiIAPManager.m_onRequestLoginSucceeded		+= () => {
				Debug.Log("TestHami=> Login succeeded");
			};
			
		HamiIAPManager.m_onRequestLoginCanceled		+= () => {
				Debug.Log("TestHami=> Login canceled");
			};

		HamiIAPManager.m_onRequestProductCompleted 	+= (allProducts) => {
				Debug.Log("TestHami=> Received products count: " + allProducts.Count);
				s_allProducts = allProducts;
			};
			
		HamiIAPManager.m_onRequestProductFailed		+= (identifiers) => {
				Debug.Log("TestHami=> Received invalid product: " + identifiers);
			};

		HamiIAPManager.m_onPurchaseProductCompleted		+= (info) => {
				Debug.Log("TestHami=> Purchased product: " + info);
				MessageBox.Show("Purchase Compeleted", "Identifier:\n" + info.m_productIdentifier + "\nReceipt:\n" + info.m_receipt, "Okay");
				// Passes on the product identifier, transaction identifier and receipt from the
				// completed purchase.
				HamiIAP.RequestTransactionState(info.m_productIdentifier, info.m_transactionIdentifier, info.m_receipt);
			};
			
		HamiIAPManager.m_onPurchaseProductCanceled		+= () => {
				Debug.Log("TestHami=> Purchase cancled");
				MessageBox.Show("Purchase Canceled", string.Empty, "Okay");
			};
			
		HamiIAPManager.m_onRequestTransactionStateCompleted	+= (productIdentifier, state) => {
				Debug.Log("TestHami=> TransactionState Completed");
				MessageBox.Show("TransactionState Compeleted", "Identifier:" + productIdentifier + "\nState:" + state, "Okay");
			};
			
		HamiIAPManager.m_onRequestRestoreCompleted		+= (info) => {
				Debug.Log("TestHami=> Restore Completed");
				MessageBox.Show("Restore Completed", "Identifier: " + info.m_productIdentifier, "Okay");
			};
			
		HamiIAPManager.m_onRequestRestoreFinished		+= () => {
				Debug.Log("TestHami=> Restore Finished");
				MessageBox.Show("Restore Finished", string.Empty, "Okay");
			};
			
		HamiIAPManager.m_onRequestRestoreCanceled += () => {
				Debug.Log("TestHami=> Restore canceled");
				MessageBox.Show("Restore canceled", string.Empty, "Okay");
			};

		// Init runs only after every handler above is attached.
		HamiIAP.Init(this.name);
	}
	
	void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) )
		{
			Application.Quit();
		}
	}
	
	void OnGUI()
	{
		if( GUILayout.Button("Query Inventory") )
		{
			HamiIAP.RequeseProducts(this.name, s_productIdentifiers);
		}
		
		// Purchase and restore buttons appear only after a non-empty product list has been
		// received.
		if( s_allProducts.Count > 0 )
		{
			foreach( var product in s_allProducts )
			{
				if( GUILayout.Button(product.m_title + "    (" + product.m_identifier + ")") )
				{
					// Buys one unit of the clicked product.
					HamiIAP.PurchaseProduct(product.m_identifier, 1);
				}
			}
			if( GUILayout.Button("Resotre Products") )
			{
				HamiIAP.RequestRestore(this.name);
			}
		}
	}
}

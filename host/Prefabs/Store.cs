using UnityEngine;

/// <summary>
/// The coin-pack store's object: CSIAP, which registers the product identifiers and adds the
/// app-store side (CSIAP_GoogleIAB) in Awake, and asks for the product data in Start.
/// </summary>
public static class Store
{
	public static void Make()
	{
		Build.Go<CSIAP>("IAP");
	}
}

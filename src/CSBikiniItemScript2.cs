using UnityEngine;

/// <summary>
/// A swimsuit row that holds its buy button, for CSBikiniStoreScript to hide when the store is
/// reset.
/// </summary>
public class CSBikiniItemScript2 : MonoBehaviour {
	public GameObject m_BuyButton;
}

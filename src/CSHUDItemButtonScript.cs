using UnityEngine;

/// <summary>
/// A HUD button for one of the player's items, with its count; a press uses one (CSHUDScript.UseItem).
/// </summary>
public class CSHUDItemButtonScript : MonoBehaviour
{
	public CSGlobalDefineScript.ITEM_TYPE m_ItemType;
	public UILabel m_Count;
	public CSHUDScript m_HUD;

	void OnClick()
	{
		m_HUD.UseItem(m_ItemType);
	}
}

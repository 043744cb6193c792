/*
 * On click, asks CSPanelControllerScript to hide the sub panel.
 */
using UnityEngine;

public class CSTutorialButtonScript : MonoBehaviour 
{
	public GameObject m_Root;

	void OnClick()
	{
		CSPanelControllerScript.HideSubPanel();
	}
}

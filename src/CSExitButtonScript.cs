/*
 * Handles a click on the exit button. While a menu is fading it does nothing, and an open sub
 * panel is closed first. Otherwise the menu of the current type is told to fade out.
 */
using UnityEngine;

/*
    離開按鈕控制 
    自己貼到離開按鈕上
*/
public class CSExitButtonScript : MonoBehaviour 
{	
	public	GameObject	m_MenuRoot;	
	/*
   		Trigger Nofication Messages
   		OnClick		button is clicked
	*/
	void OnClick()
	{
		// Returns before the click sound, so clicks during a fade are silent.
		if(CSPanelControllerScript.IsMenuFading) return;
		
		// 如果目前有 SubPanel ，表示是在關閉 SubPanel
		if(CSPanelControllerScript.CurrentPanel != null)
		{			
			// Closing a sub panel returns early and plays no sound.
			CSPanelControllerScript.HideSubPanel();
			return;
		}
		
		// 主題選單             
		if(CSPanelControllerScript.MenuType == CSPanelControllerScript.MENU_TYPE.THEME_MENU)			
		{
			GameObject go = GameObject.FindGameObjectWithTag("StageMenu");
			if(go != null){
				go.SendMessage("FadeOut");
			}	
		}
		
		// 關卡選單
		else if(CSPanelControllerScript.MenuType == CSPanelControllerScript.MENU_TYPE.LEVEL_MENU)			
		{
			GameObject go = GameObject.FindGameObjectWithTag("LevelMenu");
			if(go != null){
				go.SendMessage("FadeOut");
			}				
		}
		
		// 照片選單
		else if(CSPanelControllerScript.MenuType == CSPanelControllerScript.MENU_TYPE.SELECT_MENU)			
		{
			GameObject go = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
			if(go != null){
				CSPanelControllerScript.HideSubPanel();		//先把關卡關起來
				// Sent before FadeOut, and only when the tagged object is found.
				go.SendMessage("MaxButtonMove");
				go.SendMessage("FadeOut");
			}					
		}			
		// Reached for every menu type, even when no tagged object was found.
		CSAudioManager.PlaySound(CSAudioManager.EffectSoundArray.BUTTON_CLICK);
	}
}

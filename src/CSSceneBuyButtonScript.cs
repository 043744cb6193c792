/*
 * Handles the buy button for either a locked level or a locked theme, as chosen by
 * m_IsLevelButton. A purchase deducts coins where needed and marks the unlock in save data. It
 * then saves scene and coin data, updates missions, and sends ChangeLevel with the scene type to
 * the stage menu.
 */
using UnityEngine;

public class CSSceneBuyButtonScript : MonoBehaviour 
{
	public CSLevelButtonScript m_Scene;
	public CSThemeLockScript m_Theme;
	public GameObject m_StageMenu;
	
	public bool m_IsLevelButton = true;
	
	void OnClick()
	{
		if(m_IsLevelButton)
		{
			// m_Level is the level button's value, set from CSSelectScript on that button's last
			// click or left from the inspector.
			int index = m_Scene.m_Level - 1;	
			if(CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Scene.m_SceneType].m_LevelUnLock[index])
			{
				return;
			}
			
			CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_Scene.m_SceneType);
			// Only coin-priced levels charge anything; any other buy type is unlocked here with no
			// deduction. For example, with 500 coins, a price of 300 leaves 200, while a price of
			// 600 returns with no sound or change.
			if(sceneData.m_LevelDataArray[index].m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE)
			{			
				if(CSSaveDataScript.m_TotalCoins < sceneData.m_LevelDataArray[index].m_Price)
				{
					return;			
				}
				
				CSSaveDataScript.m_TotalCoins -= sceneData.m_LevelDataArray[index].m_Price;		
				
				CSMissionScript.Instance.CountSpendCoinsRecord(sceneData.m_LevelDataArray[index].m_Price);
			}
			
			// The flag is set before SaveScene so that the unlock is written out.
			CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Scene.m_SceneType].m_LevelUnLock[index] = true;			
			
			CSSaveDataScript.SaveScene();
			CSSaveDataScript.SaveCoins();
			CSMissionScript.Instance.UpdateMission(false);
			GameObject mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
			if(mainMenu != null)
			{
				mainMenu.SendMessage("UpdateMissionNotification", SendMessageOptions.DontRequireReceiver);
			}
			
			m_StageMenu.SendMessage("ChangeLevel", m_Scene.m_SceneType, SendMessageOptions.DontRequireReceiver);
			
			CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);					
		}
		else
		{
			if(CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Theme.m_SceneType].m_IsBuy)
			{
				return;
			}
			
			
			// A theme's price is its first level's price, and buying the theme also unlocks level
			// 1. m_Theme.m_SceneType comes from CSThemeLockScript.Enable.
			CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_Theme.m_SceneType);
			if(CSSaveDataScript.m_TotalCoins < sceneData.m_LevelDataArray[0].m_Price)
			{
				return;			
			}
			CSSaveDataScript.m_TotalCoins -= sceneData.m_LevelDataArray[0].m_Price;	
			
			CSMissionScript.Instance.CountSpendCoinsRecord(sceneData.m_LevelDataArray[0].m_Price);
			
			CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Theme.m_SceneType].m_IsBuy = true;
			CSSaveDataScript.m_ThemeSceneSaveData[(int)m_Theme.m_SceneType].m_LevelUnLock[0] = true;
			
			CSSaveDataScript.SaveScene();
			CSSaveDataScript.SaveCoins();	
			CSMissionScript.Instance.UpdateMission(false);
			
			m_StageMenu.SendMessage("ChangeLevel", m_Theme.m_SceneType, SendMessageOptions.DontRequireReceiver);
			
			CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);				
		}
	}
}

/*
 * Handles a click that buys a theme scene with coins. It is given the scene type by Initial. If
 * the scene is not yet bought and the first level's price is affordable, it charges that price and
 * records the purchase. It then saves, updates missions, and has the theme group redraw itself.
 */
using UnityEngine;

public class CSThemeBuyButtonScript : MonoBehaviour {
	
	public GameObject m_ThemeGroup;
	
	private CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	
	private void Initial(CSGlobalDefineScript.SCENE_TYPE type) {
		
		m_SceneType = type;
	}
	
	private void OnClick() {
		
		//check data
		if (CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_IsBuy) {
			return;
		}

		//check coin enough
		CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);

		// The price always comes from the scene's first level. When coins are short, the method
		// returns before any coins or save data change.
		if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(sceneData.m_LevelDataArray[0].m_Price)) {
			
			return;
		}
		
		//buy	
		CSSaveDataScript.m_TotalCoins -= sceneData.m_LevelDataArray[0].m_Price;
		
		CSMissionScript.Instance.CountSpendCoinsRecord(sceneData.m_LevelDataArray[0].m_Price);
		//record
		CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_IsBuy = true;
		// Buying also unlocks the scene's first level. Both the scene and coin saves are written
		// before the mission update and the theme refresh.
		CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_LevelUnLock[0] = true;
			
		CSSaveDataScript.SaveScene();
		CSSaveDataScript.SaveCoins();
		
		CSMissionScript.Instance.UpdateMission();
		
		//refresh theme
		m_ThemeGroup.SendMessage("Initial", sceneData, SendMessageOptions.DontRequireReceiver);
		
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.SLIDE);
	}
}

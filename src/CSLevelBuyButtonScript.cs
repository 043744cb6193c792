using UnityEngine;

/// <summary>
/// The level menu's buy button: it shows the price of the chosen locked level, and a click buys
/// that level through the menu (CSLevelMenuControlScript.BuyLevel), which refuses without enough
/// coins.
/// </summary>
public class CSLevelBuyButtonScript : MonoBehaviour {
	public UILabel m_Price;
	public CSLevelMenuControlScript m_LevelMenu;
	
	void Initial(CSDataBaseScript.CSLevelData leveldata) {
		m_Price.text = leveldata.m_Price.ToString();
	}
	
	void OnClick() {
		// The menu's selection is the level on show; the level is 1-based there.
		CSGlobalDefineScript.SCENE_TYPE scenetype = CSSelectScript.m_SelectScene.m_SceneType;
		int level = CSSelectScript.m_SelectScene.m_SceneLevel - 1;
		
		m_LevelMenu.BuyLevel();
		if (!CSSaveDataScript.m_ThemeSceneSaveData[(int)scenetype].m_LevelUnLock[level]) {
			return;
		}
		
		// Buying the tutorial's second level is a tutorial step; the menu then shows that level
		// as playable.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_TUTORIALSCENELV2) {
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2;
			CSTutorialStepScript.ChangeStep(true);
			m_LevelMenu.ChangeLevel(scenetype, level);
		}
		
		// The level's button in the table turns from new to open.
		m_LevelMenu.m_LevelTableGroup.Initial(scenetype);
	}
}

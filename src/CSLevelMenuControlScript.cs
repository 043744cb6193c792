/*
 * Runs the level menu for one scene. It fades in, lists the levels through
 * CSLevelTableGroupScript, and for the chosen level shows either its referee and best rank or a
 * buy button behind a lock. FadeIn and FadeOut tween the panel and raise
 * CSPanelControllerScript.IsMenuFading and the fade mask; their finish callbacks clear both and
 * set the menu type. ChangeLevel records the choice in CSSelectScript.m_SelectScene and decides
 * which groups show, using the tutorial step or the saved unlock flags. BuyLevel unlocks the
 * current level, charges coins when the level is coin-priced, and then redraws it through
 * ChangeLevel.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSLevelMenuControlScript : MonoBehaviour {
	public UISprite			m_ScenePic;
	public UIPanel			m_MyPanel;
	public GameObject		m_RefereeGroup;
	public GameObject 		m_RankGroup;
	public GameObject 		m_BuyButton;
	public GameObject 		m_LockGroup;
	public CSLevelTableGroupScript	m_LevelTableGroup;
	
	protected CSGlobalDefineScript.SCENE_TYPE		m_CurrentSceneType;
	protected int					m_CurrentLevel;

	/// <summary>
	/// All four groups start hidden, and ChangeLevel turns on the ones a level needs.
	/// </summary>
	void Awake() {
		m_RefereeGroup.SetActiveRecursively(false);
		m_RankGroup.SetActiveRecursively(false);
		m_BuyButton.SetActiveRecursively(false);
		m_LockGroup.SetActiveRecursively(false);
	}

	public void FadeIn (CSGlobalDefineScript.SCENE_TYPE scenetype) {
		CSDataBaseScript.CSSceneData _scenedata = CSDataBaseScript.GetInstance().GetSceneData(scenetype);
		// An unknown scene type returns before any tween, flag or scene type is set.
		if (_scenedata == null) {
			return;	
		}
		m_ScenePic.spriteName = _scenedata.m_SceneIconName;
		
		m_MyPanel.alpha = 0.0f;
		CSCommonFunctionScript.BlendingToOne(m_MyPanel, "alpha", 0.50f, EaseType.EaseOutQuad, FadeInFinish);
		
		// The menu drops from y = 50 to y = -25 over 0.75 s while its alpha rises to 1 over 0.5 s.
		transform.localPosition = new Vector3(0.0f, 50.0f, transform.localPosition.z);
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, -25.0f, transform.localPosition.z), 0.75f, EaseType.EaseOutSine);
		
		m_CurrentSceneType = scenetype;
		CSPanelControllerScript.IsMenuFading = true;
		CSFadeMaskButtonScript.Enable(true);
	}
	
	public void FadeOut() {
		CSCommonFunctionScript.BlendingToZero(m_MyPanel, "alpha", 0.50f, EaseType.EaseOutQuad, FadeOutFinish);
		CSPanelControllerScript.IsMenuFading = true;
		CSFadeMaskButtonScript.Enable(true);
	}
	
	void FadeInFinish() {
		m_LevelTableGroup.Initial(m_CurrentSceneType);
		// The tutorial's referee hint shows level 1's referee.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE) {
			ChangeLevel(m_CurrentSceneType, 0);
		}
		// The fading flag and the mask are cleared only here and in FadeOutFinish, so the menu
		// state settles only after a fade has finished.
		CSPanelControllerScript.IsMenuFading = false;
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.LEVEL_MENU;
		CSFadeMaskButtonScript.Enable(false);
	}
	
	void FadeOutFinish() {
		// Destroy takes effect at the end of the frame, so the lines after it still run.
		Destroy(gameObject);
		CSPanelControllerScript.IsMenuFading = false;
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.THEME_MENU;
		CSFadeMaskButtonScript.Enable(false);
	}

	public void ChangeLevel(CSGlobalDefineScript.SCENE_TYPE scenetype, int level) {
		
		CSSelectScript.m_SelectScene.m_SceneType = scenetype;
		// level is zero-based here, but m_SceneLevel is one-based: level 0 is stored as 1.
		CSSelectScript.m_SelectScene.m_SceneLevel = level+1;
		m_CurrentLevel = level;
		m_CurrentSceneType = scenetype;
		
		// In the tutorial scene the groups follow the tutorial step instead of the saved unlock
		// flags. For a level above 0 at any step other than the two checked below, the buy,
		// referee and lock groups keep their previous state.
		if (scenetype == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL) {
			CSDataBaseScript.CSSceneData _scenedata = CSDataBaseScript.GetInstance().GetSceneData(m_CurrentSceneType);
			if (_scenedata == null) {
				return;
			}
			if (m_CurrentLevel == 0) {
				m_BuyButton.SetActiveRecursively(false);
				m_RefereeGroup.SetActiveRecursively(true);
				m_RefereeGroup.SendMessage("Initial",_scenedata.m_LevelDataArray[level].m_RefereeType, SendMessageOptions.DontRequireReceiver);
				m_LockGroup.SetActiveRecursively(false);
			} else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2) {
				m_BuyButton.SetActiveRecursively(true);
				m_BuyButton.SendMessage("Initial", _scenedata.m_LevelDataArray[m_CurrentLevel], SendMessageOptions.DontRequireReceiver);
				m_RefereeGroup.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
				m_RankGroup.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
				m_LockGroup.SetActiveRecursively(true);
			} else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2) {
				m_BuyButton.SetActiveRecursively(false);
				m_RefereeGroup.SetActiveRecursively(true);
				m_RefereeGroup.SendMessage("Initial",_scenedata.m_LevelDataArray[level].m_RefereeType, SendMessageOptions.DontRequireReceiver);
				m_LockGroup.SetActiveRecursively(false);
			}
			// The rank group is hidden for every tutorial level.
			m_RankGroup.SetActiveRecursively(false);
		} else {
			CSDataBaseScript.CSSceneData _scenedata = CSDataBaseScript.GetInstance().GetSceneData(m_CurrentSceneType);
			if (_scenedata == null){
				return;
			}
			CSSaveDataScript.CSThemeSceneSaveData _themesceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)m_CurrentSceneType];
			if (_themesceneSaveData == null) {
				return;	
			}
			// An unlocked level shows its referee and its saved best rank. A locked level shows
			// the lock and the buy button, which is given the level's data.
			if (_themesceneSaveData.m_LevelUnLock[m_CurrentLevel] == true) {
				m_BuyButton.SetActiveRecursively(false);
				m_RefereeGroup.SetActiveRecursively(true);
				m_RefereeGroup.SendMessage("Initial",_scenedata.m_LevelDataArray[level].m_RefereeType, SendMessageOptions.DontRequireReceiver);
				m_LockGroup.SetActiveRecursively(false);
				m_RankGroup.SetActiveRecursively(true);
				m_RankGroup.SendMessage("Initial", _themesceneSaveData.m_BestRank[level], SendMessageOptions.DontRequireReceiver);
			} else {
				m_BuyButton.SetActiveRecursively(true);
				m_BuyButton.SendMessage("Initial", _scenedata.m_LevelDataArray[m_CurrentLevel], SendMessageOptions.DontRequireReceiver);
				m_RefereeGroup.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
				m_RankGroup.SendMessage("Disable", SendMessageOptions.DontRequireReceiver);
				m_LockGroup.SetActiveRecursively(true);
			}
		}
		
		m_LevelTableGroup.ChangeLevelTable(level);
	}
	/// <summary>
	/// Redraws the stored current level for the given scene, keeping m_CurrentLevel unchanged.
	/// </summary>
	public void ChangeLevel(CSGlobalDefineScript.SCENE_TYPE scenetype) { ChangeLevel(scenetype, m_CurrentLevel); }
	
	public void BuyLevel() {
		CSDataBaseScript.CSSceneData _scenedata = CSDataBaseScript.GetInstance().GetSceneData(m_CurrentSceneType);
		if (_scenedata == null) {
			return ;
		}
		CSSaveDataScript.CSThemeSceneSaveData _themesceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)m_CurrentSceneType];
		if (_themesceneSaveData == null) {
			return ;	
		}
		
		// Only coin-priced levels are charged here; a level with any other buy type is unlocked
		// with no deduction in this method.
		if (_scenedata.m_LevelDataArray[m_CurrentLevel].m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE) {
			// If the coin check fails, the level stays locked and nothing is saved.
			if (CSPanelControllerScript.CheckCoinEnoughToBuySomething(_scenedata.m_LevelDataArray[m_CurrentLevel].m_Price, false) == false) {
				return ;
			} else {
				CSSaveDataScript.m_TotalCoins -= _scenedata.m_LevelDataArray[m_CurrentLevel].m_Price;
				CSMissionScript.Instance.CountSpendCoinsRecord(_scenedata.m_LevelDataArray[m_CurrentLevel].m_Price);
			}
		} 

		// The unlock is saved together with the coin total. Missions are then updated, and the
		// main menu, if one is found by its tag, is asked to refresh its mission notification.
		_themesceneSaveData.m_LevelUnLock[m_CurrentLevel] = true;
		CSSaveDataScript.SaveScene();
		CSSaveDataScript.SaveCoins();
		CSMissionScript.Instance.UpdateMission(false);
		
		GameObject _mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
		if (_mainMenu != null) {
			_mainMenu.SendMessage("UpdateMissionNotification", SendMessageOptions.DontRequireReceiver);
		}
		
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
		// Redrawing the current level shows its new state.
		ChangeLevel(m_CurrentSceneType, m_CurrentLevel);
	}
	
	void FadeOutFromSelect() {
		// Slides the menu down to y = -1500 over 1 s; FadeInFromSelect brings it back to y = -25,
		// the resting height FadeIn uses.
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, -1500.0f, transform.localPosition.z), 1.0f, EaseType.EaseInQuad);
	}
	
	void FadeInFromSelect() {
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, -25.0f, transform.localPosition.z), 1.0f, EaseType.EaseInQuad);
	}
}

/*
 * Shows one theme entry in one of three states: playable, buyable, or locked. For non-tutorial
 * scenes, the state comes from the saved purchase flag and from whether a prerequisite level has
 * been finished. In the buyable state, it passes the scene type to the buy button. Clicking a
 * playable theme opens the level menu prefab for that scene and, at the matching tutorial steps,
 * advances the tutorial.
 */
using UnityEngine;

public class CSThemeGroupScript : MonoBehaviour {
	
	public UIButton m_ThemeButton;
	public GameObject m_LockGroup;
	public UILabel m_ThemeName;
	public GameObject m_BuyButton;
	public UILabel m_Price;
	public UISprite m_ThemeIcon;

	protected CSDataBaseScript.CSSceneData m_SceneData;
	
	private void Initial(CSDataBaseScript.CSSceneData scenedata) {
		
		m_SceneData = scenedata;
		
		// The tutorial theme is always enabled with no lock or buy button, and it returns early
		// with its own icon.
		if (scenedata.m_SceneType==CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL) {
			m_ThemeName.text = m_SceneData.m_SceneNameCHT;
			m_ThemeButton.isEnabled = true;
			m_BuyButton.SetActiveRecursively(false);
			m_LockGroup.SetActiveRecursively(false);
			m_ThemeIcon.color = Color.white;
			
			m_ThemeIcon.spriteName = "UIScenes_01";
			m_ThemeIcon.transform.localScale = new Vector3(m_ThemeIcon.GetAtlasSprite().inner.width*2, m_ThemeIcon.GetAtlasSprite().inner.height*2,0); 
			return;
		} else {
			// The prerequisite comes from the first level's data. preLevel is treated as 1-based,
			// so a preLevel of 3 checks m_IsFinishFirst[2] of scene preScene.
			int preScene = (int)m_SceneData.m_LevelDataArray[0].m_PreSceneType;
			int preLevel = m_SceneData.m_LevelDataArray[0].m_PreSceneLevel;
			
			m_ThemeName.text = m_SceneData.m_SceneNameCHT;
			if (CSSaveDataScript.m_ThemeSceneSaveData[(int)scenedata.m_SceneType].m_IsBuy) {
				m_ThemeButton.isEnabled = true;
				m_BuyButton.SetActiveRecursively(false);
				m_LockGroup.SetActiveRecursively(false);
				m_ThemeIcon.color = Color.white;
			} else if (CSSaveDataScript.m_ThemeSceneSaveData[preScene].m_IsFinishFirst[preLevel-1]) {
				m_ThemeIcon.color = Color.gray;
				m_ThemeButton.isEnabled = false;
				m_BuyButton.SetActiveRecursively(true);
				m_BuyButton.SendMessage("Initial", scenedata.m_SceneType);
				m_LockGroup.SetActiveRecursively(false);
				m_Price.text = scenedata.m_LevelDataArray[0].m_Price.ToString();
			} else {
				m_ThemeIcon.color = Color.gray;
				m_ThemeButton.isEnabled = false;
				m_BuyButton.SetActiveRecursively(false);
				m_LockGroup.SetActiveRecursively(true);
			}

			
			//set icon
			
			if (m_SceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA) {
				m_ThemeIcon.spriteName = "UIScenes_01";
			} else if (m_SceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK) {
				m_ThemeIcon.spriteName = "UIScenes_03";
			} else if (m_SceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE) {
				m_ThemeIcon.spriteName = "UIScenes_04";
			} else if (m_SceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC) {
				m_ThemeIcon.spriteName = "UIScenes_02";
			}
			
			// Scene types not listed above keep whatever sprite was set before. The icon is scaled
			// to twice the sprite's inner size.
			m_ThemeIcon.transform.localScale = new Vector3(m_ThemeIcon.GetAtlasSprite().inner.width*2, m_ThemeIcon.GetAtlasSprite().inner.height*2,0);
			
			return;
			
		}
	}
	
	private void OnClick() {
		
		// An existing object tagged LevelMenu blocks a second menu from opening; the click then
		// also skips the tutorial step and the sound.
		GameObject currentpanel = GameObject.FindGameObjectWithTag ("LevelMenu");
		if (currentpanel!=null) {
			return;
		}
		
		//create panel
		
		GameObject objAnchorNGUI = GameObject.FindGameObjectWithTag ("UIAnchor");
		GameObject objPanelLoad = Resources.Load("UI/LevelMenu_Last", typeof(GameObject)) as GameObject;
		GameObject objLevelPanelIns = Instantiate(objPanelLoad, Vector3.zero, Quaternion.identity) as GameObject;

		if (objLevelPanelIns!=null) {
			
			// The new menu is parented under the UIAnchor-tagged object at z = 10, then receives
			// FadeIn with this scene's type.
			objLevelPanelIns.transform.parent = objAnchorNGUI.transform;
			objLevelPanelIns.transform.localPosition = new Vector3(0,0,10.0f);
			objLevelPanelIns.transform.localScale = Vector3.one;
			
			objLevelPanelIns.SendMessage("FadeIn",m_SceneData.m_SceneType);
			
		}
		
		//check tutorial
		if (m_SceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL && CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME) {
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE;
			CSTutorialStepScript.ChangeStep(true);
		} else if (m_SceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL && CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME2) {
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2;
			CSTutorialStepScript.ChangeStep(true);
		}
		
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.SLIDE);
	}
}

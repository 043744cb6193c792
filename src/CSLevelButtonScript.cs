/*
 * Drives one level button on the level menu. Update enables the button only at tutorial steps
 * SELECT_TUTORIAL_SCENELV1, SELECT_TUTORIALSCENELV2 or END. OnClick opens the character select
 * menu for the chosen level. The scene and level are read from CSSelectScript.m_SelectScene at
 * click time, which replaces values set in the inspector or by CSLevelControlScript. In the
 * tutorial, only the level that matches the current step opens, and the step then advances;
 * outside the tutorial, the theme must be bought and the level unlocked.
 */
using UnityEngine;

public class CSLevelButtonScript : MonoBehaviour 
{
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	public int m_Level;
	
	public GameObject m_CharacterSelectMenu;

	
	/// <summary>
	/// Runs every frame, so a change of tutorial step shows on the button by the next frame; at any
	/// other step the button stays disabled.
	/// </summary>
	void Update() 
	{
		if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1
			|| CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2
			|| CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
		{
			UIButton btn = GetComponent<UIButton>();
			btn.isEnabled = true;
		}
		else
		{
			UIButton btn = GetComponent<UIButton>();
			btn.isEnabled = false;
		}
	}	
	
	/// <summary>
	/// m_Level is 1-based, so level 1 reads m_LevelDataArray[0]. The level's referee is stored in
	/// CSSelectScript.SelectReferee before the menu is built.
	/// </summary>
	void SelectLevel()
	{	
		CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);
		CSSelectScript.SelectReferee = sceneData.m_LevelDataArray[m_Level - 1].m_RefereeType;	

		GameObject menuObj = GameObject.Instantiate(m_CharacterSelectMenu, Vector3.zero, Quaternion.identity) as GameObject;				
		GameObject stageMenu = GameObject.FindGameObjectWithTag("LevelMenu");
		// Puts the new menu beside the level menu. Assigning transform.parent keeps the world
		// transform, so local position and scale are set right after.
		menuObj.transform.parent = stageMenu.transform.parent;
		menuObj.transform.localPosition = new Vector3(0f, 1500f, 30f);
		menuObj.transform.localScale = Vector3.one;
		
		CSCharacterSelectMenuControlScript script = menuObj.GetComponent<CSCharacterSelectMenuControlScript>();
		script.PreMenu = stageMenu;
		
		// SendMessage with the default option requires a FadeIn receiver on the new object.
		menuObj.SendMessage("FadeIn");
		
		CSPanelControllerScript.HideSubPanel();
		
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);		
	}		
		
	
	void OnClick()
	{
		m_SceneType = CSSelectScript.m_SelectScene.m_SceneType;
		m_Level = CSSelectScript.m_SelectScene.m_SceneLevel;
		
		if(m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL)
		{
			// A tutorial click on a level that does not match the current step is ignored without
			// a sound. SelectLevel runs before the step changes.
			if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1 && m_Level == 1)
			{
				SelectLevel();					
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE;
				CSTutorialStepScript.ChangeStep(true);
			}
			else if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIALSCENELV2 && m_Level == 2)
			{
				SelectLevel();
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE2;
				CSTutorialStepScript.ChangeStep(true);				
			}				
		}	
		else
		{
			// A click is refused with the DENIED sound when there is no prefab, a fade is running, a menu
			// is fading, the theme is not bought, or the level is locked.
			if(m_CharacterSelectMenu == null || CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE || CSPanelControllerScript.IsMenuFading
				|| !CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_IsBuy || !CSSaveDataScript.m_ThemeSceneSaveData[(int)m_SceneType].m_LevelUnLock[m_Level - 1])
			{
				CSAudioManager.PlaySound((int)CSGUISoundDefineScript.GUISOUND.DENIED);				
				return;			
			}
			
			CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(m_SceneType);
			if (sceneData !=null)
			{
			}
			
			// m_Level is 1-based here as well; the referee lookup and menu setup below follow the
			// same steps as SelectLevel.
			CSSelectScript.SelectReferee = sceneData.m_LevelDataArray[m_Level - 1].m_RefereeType;	
			

			GameObject menuObj = GameObject.Instantiate(m_CharacterSelectMenu, Vector3.zero, Quaternion.identity) as GameObject;				
			GameObject stageMenu = GameObject.FindGameObjectWithTag("LevelMenu");
			menuObj.transform.parent = stageMenu.transform.parent;
			menuObj.transform.localPosition = new Vector3(0f, 1500f, 30f);
			menuObj.transform.localScale = Vector3.one;
			
			CSCharacterSelectMenuControlScript script = menuObj.GetComponent<CSCharacterSelectMenuControlScript>();
			script.PreMenu = stageMenu;
			
			menuObj.SendMessage("FadeIn");
			
			CSPanelControllerScript.HideSubPanel();
			
			CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);			
		}
	}
}

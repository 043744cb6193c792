/*
 * Drives one level button in the level menu: whether it shows, whether it can be clicked, and
 * whether it wears a lock or a new badge. For the tutorial scene, Initial decides this from the
 * tutorial step; for other scenes it uses the saved unlock and first-finish flags. Initial also
 * stores the level and scene that OnClick passes to CSLevelMenuControlScript.ChangeLevel. Select
 * raises the button 15 units above the position recorded in Start, or moves it back there.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSLevelTableScript : MonoBehaviour {
	public GameObject			m_Lock;
	public GameObject			m_New;
	public UIButton				m_MyButton;
	public CSLevelMenuControlScript	m_LevelMenuControlScript;
	
	protected int					m_Level;
	protected CSGlobalDefineScript.SCENE_TYPE		m_SceneType;
	protected bool					m_IsSelect;
	
	private Vector3		m_orgLocalPosition;
	
	void Start () {
		// Select moves the button relative to this position, so it has to be recorded before any
		// tween moves the button.
		m_orgLocalPosition = transform.localPosition;
		
		m_Lock.SetActiveRecursively(false);
		m_New.SetActiveRecursively(false);
	}
	
	public void Initial (CSGlobalDefineScript.SCENE_TYPE type, int level) {
		if (type == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL) {
			// Depends on the order of the tutorial step enum. Level 0 appears from
			// SELECT_TUTORIAL_SCENELV1 on (shown again when set up anew after the referee hint) and
			// level 1 from TUTORIAL_LV2, where it is clicked to be bought; any other button is hidden.
			if (level == 0 && CSSaveDataScript.m_TutorialStep >= CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1) {
				gameObject.SetActiveRecursively(true);
				m_MyButton.isEnabled = true;
				m_Lock.SetActiveRecursively(false);
				m_New.SetActiveRecursively(false);
			} else if (level == 1 && CSSaveDataScript.m_TutorialStep >= CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2) {
				m_MyButton.isEnabled = true;
				m_Lock.SetActiveRecursively(false);
				m_New.SetActiveRecursively(false);
			}  else {
				gameObject.SetActiveRecursively(false);
			}
		} else {
			CSDataBaseScript.CSSceneData _scenedata = CSDataBaseScript.GetInstance().GetSceneData(type);
			if (_scenedata == null) {
				return;	
			}
			
			CSSaveDataScript.CSThemeSceneSaveData _themesceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)type];
			if (_themesceneSaveData == null) {
				return;	
			}
			// The prerequisite's save entry is found through the level's m_PreSceneType and may be
			// null; a null entry leads to the locked state.
			CSSaveDataScript.CSThemeSceneSaveData _presceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)_scenedata.m_LevelDataArray[level].m_PreSceneType];
			
			m_MyButton.isEnabled = true;
			if (_themesceneSaveData.m_LevelUnLock[level] == true) {
				m_Lock.SetActiveRecursively(false);
				m_New.SetActiveRecursively(false);
			} else {
				// m_PreSceneLevel is one-based, so a value of 3 reads m_IsFinishFirst[2]. A locked
				// level whose prerequisite was finished shows the new badge and stays clickable;
				// otherwise it shows the lock and its button is disabled.
				if (_presceneSaveData != null && _presceneSaveData.m_IsFinishFirst[_scenedata.m_LevelDataArray[level].m_PreSceneLevel-1] == true) {
					m_Lock.SetActiveRecursively(false);
					m_New.SetActiveRecursively(true);
				} else {
					m_Lock.SetActiveRecursively(true);
					m_New.SetActiveRecursively(false);
					m_MyButton.isEnabled = false;
				}
			}
		}
		
		// The null returns above leave the previous level and scene in place.
		m_Level = level;
		m_SceneType = type;
	}
	
	void OnClick () {
		m_LevelMenuControlScript.ChangeLevel(m_SceneType, m_Level);
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
		// Clicking level 1 during TUTORIAL_LV2 moves the tutorial on to its buying step.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV2 && m_Level == 1) {
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_TUTORIALSCENELV2;
			CSTutorialStepScript.ChangeStep(true);
		}
	}
	public void Select(bool selected) {
		// A repeated call with the same state does nothing, so a tween already running is not
		// restarted.
		if (m_IsSelect == selected) {
			return;	
		}
	
		// Killing the transform's tweens first stops a raise and a lower from running at the same
		// time.
		HOTween.Kill(transform);
		
		if (selected) {
			CSCommonFunctionScript.LocalMoveTo(transform, m_orgLocalPosition + new Vector3(0.0f, 15.0f, 0.0f), 0.3f, EaseType.EaseOutSine);
		} else {
			CSCommonFunctionScript.LocalMoveTo(transform, m_orgLocalPosition, 0.3f, EaseType.EaseOutSine);
		}
		
		m_IsSelect = selected;
	}
}

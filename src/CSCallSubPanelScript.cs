using UnityEngine;

/// <summary>
/// The script of a menu button that opens its sub-panel or menu through CSPanelControllerScript.
/// With m_StageMenu set, a click puts a copy of that menu under the object tagged UIAnchor, fades
/// m_MenuRoot out and makes it the current menu; once the copy is gone again m_MenuRoot fades back
/// in. Without it, a click shows the sub-panel m_PanelType; with m_MenuRoot also set (the stores),
/// m_MenuRoot slides away (FadeOutForStore) and comes back once the panel is gone. Clicks while a
/// menu moves are dropped.
/// </summary>
public class CSCallSubPanelScript : MonoBehaviour {
	public CSGlobalDefineScript.PANEL_TYPE m_PanelType;
	public GameObject m_StageMenu;
	public GameObject m_MenuRoot;
	
	/// <summary>
	/// Set when the game leaves the menus for game play: the opened menu is then destroyed on the
	/// way out, and m_MenuRoot does not come back.
	/// </summary>
	public static bool m_IsGoToGamePlay = false;
	
	protected GameObject m_StageMenuInstance;
	protected bool m_IsOpen = false;
	
	void Start() {
		// A new menu: the game is back in the menus.
		m_IsGoToGamePlay = false;
	}
	
	void OnDestroy() {
		Destroy(m_StageMenuInstance);
	}
	
	void Update() {
		if (!m_IsOpen || m_StageMenuInstance != null) {
			return;
		}
		// The opened menu is gone: closed by its back button, or left behind for game play.
		m_IsOpen = false;
		if (m_IsGoToGamePlay) {
			return;
		}
		CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.MAIN_MENU;
		m_MenuRoot.SendMessage("FadeIn");
	}
	
	void OnClick() {
		if (CSPanelControllerScript.IsMenuFading) {
			return;
		}
		
		if (m_StageMenu != null) {
			if (m_IsOpen) {
				return;
			}
			m_StageMenuInstance = Instantiate(m_StageMenu, Vector3.zero, Quaternion.identity) as GameObject;
			m_StageMenuInstance.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
			m_StageMenuInstance.transform.localPosition = m_StageMenu.transform.localPosition;
			m_StageMenuInstance.transform.localScale = Vector3.one;
			m_IsOpen = true;
			
			m_MenuRoot.SendMessage("FadeOut");
			CSPanelControllerScript.MenuType = CSPanelControllerScript.MENU_TYPE.THEME_MENU;
		} else {
			CSPanelControllerScript.ShowSubPanel(m_PanelType);
			if (m_MenuRoot != null) {
				m_StageMenuInstance = CSPanelControllerScript.CurrentPanel;
				m_IsOpen = true;
				m_MenuRoot.SendMessage("FadeOutForStore");
			}
		}
		
		MoveTutorialOn();
		
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
	}
	
	/// <summary>
	/// The tutorial steps that wait for a press of this button: Play (the button with a menu) at
	/// PRESS_PLAY_FIRST and PRESS_PLAY_SECOND, the mission button at PRESS_MISSION_BUTTON.
	/// </summary>
	protected void MoveTutorialOn() {
		CSSaveDataScript.TUTORIALSTEP_TYPE step = CSSaveDataScript.m_TutorialStep;
		if (m_StageMenu != null && step == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) {
			step = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME;
		} else if (m_StageMenu != null && step == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND) {
			step = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON;
		} else if (m_StageMenu == null && m_PanelType == CSGlobalDefineScript.PANEL_TYPE.TASK_PANEL && step == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON) {
			step = CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD;
		} else {
			return;
		}
		CSSaveDataScript.m_TutorialStep = step;
		CSTutorialStepScript.ChangeStep(true);
	}
}

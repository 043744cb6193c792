using UnityEngine;

/// <summary>
/// The Home button of the results, the fail panel and the character select. On the character select
/// (m_MenuRoot) the menus behind it go and the main menu comes back; elsewhere the run is left for
/// the main menu module, and the tutorial moves on at PRESS_HOME_BUTTON or opens its pages at
/// TUTORIAL_OVER.
/// </summary>
public class CSHomeButtonScript : MonoBehaviour {
	public GameObject m_MenuRoot;
	
	void OnClick() {
		if (m_MenuRoot != null) {
			if (CSPanelControllerScript.IsMenuFading) return;
			m_MenuRoot.SendMessage("FadeOutForHomeButton");
			GameObject.FindGameObjectWithTag("StageMenu").SendMessage("FadeOut");
		} else {
			CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
			if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON) {
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND;
				CSSaveDataScript.SaveStepTutorial();
				CSTutorialStepScript.ChangeStep(true);
			} else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER) {
				CSTutorialStepScript.ChangeStep(true);
				CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.TUTORIAL_PANEL);
			}
		}
		CSAudioManager.PlaySound(CSAudioManager.EffectSoundArray.BUTTON_CLICK);
	}
}

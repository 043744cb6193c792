/*
 * Builds the theme list from the first child, which serves both as an entry and as the clone
 * template. While the tutorial is unfinished, that child only shows the tutorial scene. Otherwise
 * every non-tutorial scene gets an entry spaced by m_Offset. FadeOut fades the panel's alpha to
 * zero and destroys the list, with a menu-fading flag set for the duration.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSThemeListScript : MonoBehaviour {
	
	public Vector3 m_Offset;
	
	private void Start() {
		
		Initial();
		
	}
	
	private void Initial() {
		
		// Until the tutorial step reaches END, no clones are made and only the tutorial theme is
		// listed.
		if (CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END) {
			
			CSDataBaseScript.CSSceneData tutorialData = CSDataBaseScript.GetInstance().GetSceneData(CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL);
			transform.GetChild(0).gameObject.SendMessage("Initial", tutorialData);
		} else {
			
			Transform firstItem = transform.GetChild(0);
			Vector3 firstPos = firstItem.transform.localPosition;
			
			int index = 0;
			// index counts only non-tutorial scenes, so scene n is placed at firstPos + n *
			// m_Offset. Clones copy the first item after it has been set up, then receive their
			// own scene data.
			foreach (CSDataBaseScript.CSSceneData sceneData in CSDataBaseScript.GetInstance().m_SceneDataArray) {
				if (sceneData.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL) {
					continue;
				}
				
				if (index == 0) {
					//send data to item
					firstItem.gameObject.SendMessage("Initial", sceneData);
				} else {
					GameObject newitem = Instantiate(firstItem.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
					if (newitem == null) {
						// If a clone cannot be created, the remaining scenes are left out of the
						// list.
						return;
					}
					
					newitem.transform.parent = transform;
					newitem.transform.localPosition = (float)index * m_Offset + firstPos;
					newitem.transform.localScale = Vector3.one;
					
					newitem.SendMessage("Initial", sceneData);
				}
				
				index++;
			}
			
			
		}


	}	
	
	/// <summary>
	/// Sent by the back button at THEME_MENU: the list fades out, then is gone, and the main menu
	/// fades back in (CSCallSubPanelScript).
	/// </summary>
	void FadeOut() {
		CSCommonFunctionScript.BlendingToZero(GetComponent<UIPanel>(), "alpha", 0.50f, EaseType.EaseOutQuad, FadeOutFinish);
		// The fading flag and fade mask stay on until FadeOutFinish clears them with the destroy.
		CSPanelControllerScript.IsMenuFading = true;
		CSFadeMaskButtonScript.Enable(true);
	}
	
	void FadeOutFinish() {
		Destroy(gameObject);
		CSPanelControllerScript.IsMenuFading = false;
		CSFadeMaskButtonScript.Enable(false);
	}
}

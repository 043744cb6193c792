/*
 * Shows the lock panel of a theme. It records the scene type for the buy button, shows a buy
 * button with the theme's price once the prerequisite level is finished, and sets a greyed,
 * blurred scene photo. Disable hides the panel.
 */
using UnityEngine;

public class CSThemeLockScript : MonoBehaviour 
{
	public UISprite m_ScenePhoto;
	public UILabel m_ScenePrice;
	public GameObject m_BuyButton;	
	public CSGlobalDefineScript.SCENE_TYPE m_SceneType;
	
	public void Enable(CSGlobalDefineScript.SCENE_TYPE type)
	{
		gameObject.SetActiveRecursively(true);
		m_SceneType = type;
		
		CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(type);
		if(sceneData == null)
		{
			return;
		}

		// The prerequisite comes from level 1's data: scene m_PreSceneType and 1-based level
		// m_PreSceneLevel.
		CSSaveDataScript.CSThemeSceneSaveData preThemeSceneSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)sceneData.m_LevelDataArray[0].m_PreSceneType];
		if(preThemeSceneSaveData.m_IsFinishFirst[sceneData.m_LevelDataArray[0].m_PreSceneLevel - 1])
		{
			m_BuyButton.SetActiveRecursively(true);
			m_ScenePrice.text = sceneData.m_LevelDataArray[0].m_Price.ToString();
		}
		else
		{
			m_BuyButton.SetActiveRecursively(false);
		}
		
		CSLevelSceneSwitchScript sceneSwitchScript = m_ScenePhoto.GetComponent<CSLevelSceneSwitchScript>();
		// Loads the icon name with "Blur" appended, tinted grey.
		sceneSwitchScript.SwitchPhoto(sceneData.m_SceneIconName + "Blur", Color.gray);		
	}
	
	public void Disable()
	{
		gameObject.SetActiveRecursively(false);
	}
	
}

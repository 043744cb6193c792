/*
 * Fills the level table for one theme from its scene data and save data, one row per level.
 * Unlocked levels show the full-colour photo, best-rank stars and the referee photo, and tell the
 * row's level button and referee button which scene and referee they belong to. Locked levels show
 * a grey photo, a lock, and a buy button once the prerequisite level is finished. Disable hides
 * the whole table.
 */
using UnityEngine;

public class CSLevelControlScript : MonoBehaviour 
{
	public UILabel[] m_RankText;
	public UILabel[] m_Rank;
	public GameObject[] m_BuyButton;
	public UILabel[] m_Price;
	public GameObject[] m_LockIcon;
	public UISprite[] m_ScenePhoto;
	public UISprite[] m_RefereePhoto;	
	public GameObject[] m_RankGroup;
	public CSRefereeButtonScript[] m_RefereeButton;

	public void Enable(CSGlobalDefineScript.SCENE_TYPE type)
	{
		gameObject.SetActiveRecursively(true);

		CSDataBaseScript.CSSceneData sceneData = CSDataBaseScript.GetInstance().GetSceneData(type);
		// With no scene data, the table stays active but its rows keep their previous content.
		if(sceneData == null)
		{
			return;
		}
		
		CSSaveDataScript.CSThemeSceneSaveData themeSaveData = CSSaveDataScript.m_ThemeSceneSaveData[(int)type];

		for(int i = 0 ; i < sceneData.m_LevelDataArray.Length ; ++ i)
		{
			// Each UI array is indexed by level, so every array must hold at least as many entries
			// as m_LevelDataArray. The level button is the parent of the row's buy button.
			CSLevelButtonScript levelButtonScript = m_BuyButton[i].transform.parent.GetComponent<CSLevelButtonScript>();
			levelButtonScript.m_SceneType = type;
			
			CSLevelSceneSwitchScript sceneSwitchScript = m_ScenePhoto[i].GetComponent<CSLevelSceneSwitchScript>();
			
			if(themeSaveData.m_LevelUnLock[i])
			{	
				sceneSwitchScript.SwitchPhoto(sceneData.m_SceneIconName, Color.white);
				
				m_BuyButton[i].SetActiveRecursively(false);
				m_LockIcon[i].SetActiveRecursively(false);
				
				m_RankGroup[i].SendMessage("SetRank", themeSaveData.m_BestRank[i], SendMessageOptions.DontRequireReceiver);
				
				m_RankText[i].gameObject.SetActiveRecursively(false);
				m_Rank[i].gameObject.SetActiveRecursively(false);					
				
				CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData(sceneData.m_LevelDataArray[i].m_RefereeType);
				m_RefereePhoto[i].transform.parent.gameObject.SetActiveRecursively(true);
				m_RefereePhoto[i].spriteName = refereeData.m_RefereePhotoName;
				m_RefereeButton[i].m_RefereeType = sceneData.m_LevelDataArray[i].m_RefereeType;
			}
			else
			{	
				sceneSwitchScript.SwitchPhoto(sceneData.m_SceneIconName, Color.gray);
								
				m_LockIcon[i].SetActiveRecursively(true);
				
				// Locked rows get RANK_MAX as their rank. The rank text and rank labels are hidden
				// in both branches.
				m_RankGroup[i].SendMessage("SetRank", CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX, SendMessageOptions.DontRequireReceiver);
				
				m_RankText[i].gameObject.SetActiveRecursively(false);
				m_Rank[i].gameObject.SetActiveRecursively(false);								
				
				
				// m_PreSceneLevel is 1-based and is checked against this theme's own
				// m_IsFinishFirst; for example, a prerequisite of 2 reads index 1.
				if(themeSaveData.m_IsFinishFirst[sceneData.m_LevelDataArray[i].m_PreSceneLevel - 1])
				{
					m_BuyButton[i].SetActiveRecursively(true);
					m_Price[i].text = sceneData.m_LevelDataArray[i].m_Price.ToString();
				}
				else
				{				
					m_BuyButton[i].SetActiveRecursively(false);
				}
				
				m_RefereePhoto[i].transform.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void Disable()
	{
		gameObject.SetActiveRecursively(false);
	}
}

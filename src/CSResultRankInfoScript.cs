/*
 * Fills one row of the results ranking, either the player's own row or one of five friend rows, as
 * chosen by m_RankType. It reads scores from save data or from the friend score list and the
 * player's rank from CSSaveDataScript.m_ScoreRank. It requests profile pictures, which arrive
 * through the shared GetProfilePictureHandler event. Initial places the row by its final order and
 * slides it in after a delay that grows with that order. OnDestroy removes the handler that
 * Initial adds.
 */
using UnityEngine;
using System;
using System.Collections;

public class CSResultRankInfoScript : MonoBehaviour
{	
	/// <summary>
	/// The friend values 0 to 4 are used as indexes into the friend score list before the shift
	/// around the player's own entry.
	/// </summary>
	public enum RANK_TYPE
	{
		FRIEND_1,
		FRIEND_2,
		FRIEND_3,
		FRIEND_4,
		FRIEND_5,
		PLAYER,
	}
	
	public RANK_TYPE	m_RankType;	
	public UITexture	m_PlayerPhoto;
	public UILabel		m_RankOrder;
	public UILabel		m_Score;
	public UISprite		m_RankStar1;
	public UISprite		m_RankStar2;
	public UISprite		m_RankStar3;
	
	public UISprite		m_TempPhoto;
	
	/// <summary>
	/// Initial sets this to "0" and replaces it with the row's id only when a picture is requested.
	/// The picture callback compares against it.
	/// </summary>
	protected string	m_FacebookID;
	protected int		m_PlayerRank;

	void OnDestroy()
	{
		// Removing a handler that was never added leaves the event unchanged, so this also holds
		// for rows that never subscribed.
		CSFacebookEventHandler.Instance.GetProfilePictureHandler -= new Action<string, Texture2D>(GetProfilePictureHandlerCB);
		
	}	
	
	/// <summary>
	/// Empties the row: the score script (if present) gets 0, the label shows a dash placeholder,
	/// and the photo and rank are hidden.
	/// </summary>
	void NoData()
	{
		CSHUDScoreScript scoreScript = m_Score.GetComponent<CSHUDScoreScript>();
		if(scoreScript != null)
		{
			scoreScript.SetScore(0);
		}
		
		m_Score.text = "- - - - - - - - - - - -";
		m_TempPhoto.gameObject.SetActiveRecursively(false);
		m_PlayerPhoto.gameObject.SetActiveRecursively(false);
		m_RankOrder.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Maps the selected scene to a slot in the per-scene rank and friend lists, four slots per
	/// theme: SCENE_SEA 0–3, SCENE_TITANIC 4–7, SCENE_SKYPARK 8–11, SCENE_SPACE 12–15. For example,
	/// SCENE_SKYPARK level 2 gives 8 + 1 = 9. Any other scene type, such as the tutorial, gives 0.
	/// </summary>
	public static int SceneOrder()
	{
		int nSceneOrder = 0;
		
		if(CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA)
		{	
			nSceneOrder = (CSSelectScript.m_SelectScene.m_SceneLevel - 1);
		}
		else if(CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC)
		{
			nSceneOrder = (4 + (CSSelectScript.m_SelectScene.m_SceneLevel - 1));
		}
		else if(CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SKYPARK)
		{
			nSceneOrder = (8 + (CSSelectScript.m_SelectScene.m_SceneLevel - 1));
		}
		else if(CSSelectScript.m_SelectScene.m_SceneType == CSGlobalDefineScript.SCENE_TYPE.SCENE_SPACE)
		{
			nSceneOrder = (12 + (CSSelectScript.m_SelectScene.m_SceneLevel - 1));
		}
		
		return nSceneOrder;
	}
	
	/// <summary>
	/// order is the row position passed in; it is replaced by the player's or friend's rank below
	/// when one is found.
	/// </summary>
	void Initial(int order)
	{
		m_TempPhoto.gameObject.SetActiveRecursively(false);
		m_FacebookID = "0";
		bool bAction = false;		
		int nOrder = order;
		
		if(m_RankType == RANK_TYPE.PLAYER)
		{
			// Until the tutorial ends, the player row shows the last gameplay score with no rank;
			// after that it shows the best score of the selected level.
			if(CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END)	
			{
				int nScore = CSSaveDataScript.m_GameplayScore;		
				
				CSHUDScoreScript scoreScript = m_Score.GetComponent<CSHUDScoreScript>();
				if(scoreScript != null)
				{
					scoreScript.SetScore(nScore);
				}				
				
				if(CSFacebookEventHandler.s_IsLoggedIn)
				{
					m_RankOrder.text = string.Empty;
					// Uses the profile image already loaded under the player's own id instead of
					// requesting one.
					Texture2D texture = CSFacebookEventHandler.Instance.m_ProfileImages[CSFacebookEventHandler.Instance.m_FbID];
					
					NGUITools.SetActive(m_PlayerPhoto.gameObject, false);
					m_PlayerPhoto.material.SetTexture("_MainTex", texture);
					m_PlayerPhoto.MarkAsChanged();
					NGUITools.SetActive(m_PlayerPhoto.gameObject, true);					
				}				
				else
				{
					m_RankOrder.text = string.Empty;
					m_TempPhoto.gameObject.SetActiveRecursively(true);
					m_PlayerPhoto.gameObject.SetActiveRecursively(false);	

				}
			}
			else
			{
				int nScore = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSSelectScript.m_SelectScene.m_SceneType].m_BestScore[(CSSelectScript.m_SelectScene.m_SceneLevel - 1)];
				int nSceneOrder = SceneOrder();				
				
				CSHUDScoreScript scoreScript = m_Score.GetComponent<CSHUDScoreScript>();
				if(scoreScript != null)
				{
					scoreScript.SetScore(nScore);
				}
				
				if(CSFacebookEventHandler.s_IsLoggedIn)
				{
					m_PlayerRank = CSSaveDataScript.m_ScoreRank[nSceneOrder];				
					m_RankOrder.text = (CSSaveDataScript.m_ScoreRank[nSceneOrder]).ToString();
					m_FacebookID = CSFacebookEventHandler.Instance.m_FbID;
					CSFacebookEventHandler.Instance.GetProfilePictureHandler += new Action<string, Texture2D>(GetProfilePictureHandlerCB);
					CSFacebookEventHandler.Instance.GetProfilePicture(m_FacebookID);
					
					// For example, rank 3 puts the row at order 2, while ranks 6 and above all
					// land on the bottom order 5.
					if(m_PlayerRank > 6)
					{
						nOrder = 5;
					}
					else
					{
						nOrder = m_PlayerRank - 1;
					}
					
					if(CSSaveDataScript.m_ScoreRank[nSceneOrder] <= 5)
					{
					}
				}
				else
				{
					m_RankOrder.text = string.Empty;
					m_TempPhoto.gameObject.SetActiveRecursively(true);
					m_PlayerPhoto.gameObject.SetActiveRecursively(false);					
				}				
			}			
		}		
		else
		{
			// Friend rows need a finished tutorial and a login; otherwise they show NoData.
			if(CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END || !CSFacebookEventHandler.s_IsLoggedIn)
			{
				NoData();
			}
			else
			{
				int nSceneOrder = SceneOrder();	
				
				if(nSceneOrder < CSFacebookEventHandler.Instance.m_FriendScoreList.Count)
				{
					ArrayList friendList = CSFacebookEventHandler.Instance.m_FriendScoreList[nSceneOrder] as ArrayList;
					
					if((int)m_RankType < friendList.Count)
					{
						// Skips the player's own entry: when the player's index is at or before
						// this row's index, the row takes the next entry. For example, with player
						// rank 2 (index 1), FRIEND_1 reads entry 0, FRIEND_2 reads entry 2 and
						// FRIEND_3 reads entry 3.
						int nPlayerRank = CSSaveDataScript.m_ScoreRank[nSceneOrder] - 1;
						int nFriendRank = (int)m_RankType;
						
						if(nPlayerRank <= nFriendRank)
						{
							nFriendRank = nFriendRank + 1;						
						}				
						
						if(nFriendRank < friendList.Count)
						{
							Hashtable user = friendList[nFriendRank] as Hashtable;
							
							// Each entry is a Hashtable whose "sc" value must parse as an int for
							// SetScore below.
							string	score  = user["sc"].ToString();
							string	fid	   = user["fid"].ToString();
							Debug.Log("Score: " + score);				
							Debug.Log("FID: " + fid);		
							
							CSHUDScoreScript scoreScript = m_Score.GetComponent<CSHUDScoreScript>();
							if(scoreScript != null)
							{
								scoreScript.SetScore(int.Parse(score));
							}
							
							// The shown rank and the row order both follow the entry index, so the
							// row sits at the friend's rank position.
							m_RankOrder.text = (nFriendRank + 1).ToString();
							m_FacebookID = fid;
							CSFacebookEventHandler.Instance.GetProfilePictureHandler += new Action<string, Texture2D>(GetProfilePictureHandlerCB);
							CSFacebookEventHandler.Instance.GetProfilePicture(m_FacebookID);
							
							nOrder = nFriendRank;
						}
						else
						{
							NoData();
						}
					}
					else
					{
						NoData();
					}
				}
				else
				{
					NoData();
				}
			}
		}
			
		order = nOrder;
		// y = 200 − 80 × order, so order 0 sits at 200 and order 5 at −200. The slide to x = 0
		// starts after order × 0.3 s, for example 1.5 s for order 5.
		float y = 200 + -80 * order;
		transform.localPosition = new Vector3(transform.localPosition.x, y, -1f);		
		
		if(bAction)
		{
			CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0f, transform.localPosition.y, -1f), 0.75f, Holoville.HOTween.EaseType.EaseOutSine, FadeInOverThenChangeRankPosition, order * 0.3f);
		}
		else
		{
			CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0f, transform.localPosition.y, -1f), 0.75f, Holoville.HOTween.EaseType.EaseOutSine, null, order * 0.3f);
		}		
	}
	
	void FadeInOverThenChangeRankPosition()
	{
		// Sends the player's rank to the parent as ReOrder; no error occurs if nothing handles it.
		transform.parent.gameObject.SendMessage("ReOrder", m_PlayerRank, SendMessageOptions.DontRequireReceiver);
	}
		
	void GetProfilePictureHandlerCB(string fid, Texture2D texture)
	{	
		// The event fires for every requested picture, so each row keeps only the one matching its
		// own id.
		if(!m_FacebookID.Equals(fid))
		{
			return ;
		}
		
		NGUITools.SetActive(m_PlayerPhoto.gameObject, false);
		m_PlayerPhoto.material.SetTexture("_MainTex", texture);
		m_PlayerPhoto.MarkAsChanged();
		NGUITools.SetActive(m_PlayerPhoto.gameObject, true);		
	}	
}

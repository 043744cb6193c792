/*
 * Shows the daily login reward panel and grants the day's reward. Rewards come from m_Array, which
 * holds four groups of seven days; the saved m_RewardGroupIndex picks the group and m_RewardIndex
 * picks the day. Start rolls over to the next group after a full week, marks the days already
 * claimed, and fills each item's icon and count. FadeIn leads to FadeInFinish, which scrolls to
 * today's item and then calls Reward; Reward grants the item, advances m_RewardIndex and saves.
 * FadeOut ends by destroying the panel.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSLoginRewardControlScript : MonoBehaviour {
	[Serializable]
	public class RewardData {
		public CSGlobalDefineScript.REWARD_TYPE		m_Type;
		public CSGlobalDefineScript.BIKINI_TYPE		m_BikiniType;
		public CSGlobalDefineScript.SWIMRING_TYPE	m_SwimringType;
		public CSGlobalDefineScript.ITEM_TYPE		m_ItemType;
		public int					m_Index;
		public int					m_Count;
		public bool 				m_Marked;
	}
	[Serializable]
	public class RewardDataArray {
		public RewardData[]			m_DataArray = new RewardData[7];
	}
	
	public CSLoginRewardItemScript[]				m_RewardItemScript;
	public UIPanel					m_MyPanel;
	public UIPanel					m_SceondPanel;
	public UIPanel					m_ItemPanel;
	
	public RewardDataArray[]		m_Array = new RewardDataArray[4];

	void Start() {
		foreach (CSLoginRewardItemScript _item in m_RewardItemScript) {
			_item.ShowMarked(false);
		}
		// A saved index of 7 or more means the whole week was claimed. The next group starts at
		// day 0, group 3 wraps back to group 0, and no day is marked.
		if (CSSaveDataScript.m_RewardIndex >= 7) {
			CSSaveDataScript.m_RewardGroupIndex++;
			if (CSSaveDataScript.m_RewardGroupIndex >= 4) {
				CSSaveDataScript.m_RewardGroupIndex = 0;	
			}
			CSSaveDataScript.m_RewardIndex = 0;
		} else if (CSSaveDataScript.m_RewardIndex > 0) {
			// Days before the saved index were already claimed; an index of 3 marks days 0, 1 and
			// 2.
			for (int i = 0; i < CSSaveDataScript.m_RewardIndex; i++) {
				m_RewardItemScript[i].ShowMarked(true);
			}
		}
		
		int numOfItem = 0;
		// Items and data entries are paired by position, so m_RewardItemScript must hold no more
		// entries than the group's m_DataArray.
		foreach (CSLoginRewardItemScript _item in m_RewardItemScript) {
			// Coin rewards keep an index of 0; every other reward uses its bikini, swimring or
			// item enum value as the index.
			int _index = 0;
			if (m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_Type == CSGlobalDefineScript.REWARD_TYPE.BIKINI) {
				_index = (int)m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_BikiniType;
			} else if (m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_Type == CSGlobalDefineScript.REWARD_TYPE.SWIMRING) {
				_index = (int)m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_SwimringType;
			} else if (m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_Type == CSGlobalDefineScript.REWARD_TYPE.ITEM) {
				_index = (int)m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_ItemType;
			}
			
			_item.SetItem(m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_Type, _index, m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[numOfItem].m_Count);
			numOfItem++;
		}
	}
	
	void FadeIn() {
		transform.localScale = Vector3.one * 0.5f;
		CSCommonFunctionScript.LocalScaleTo(transform, Vector3.one, 0.5f, EaseType.EaseOutSine);
		
		m_MyPanel.alpha = 0.0f;
		CSCommonFunctionScript.BlendingToOne(m_MyPanel, "alpha", 0.5f, EaseType.EaseOutQuart, FadeInFinish);
		
		m_SceondPanel.alpha = 0.0f;
		CSCommonFunctionScript.BlendingToOne(m_SceondPanel, "alpha", 0.5f, EaseType.EaseOutQuart);
		
		// The item strip stays invisible until FadeInFinish has scrolled it into place.
		m_ItemPanel.alpha = 0.0f;
	}
	
	void FadeInFinish() {
		CSCommonFunctionScript.BlendingToOne(m_ItemPanel, "alpha", 0.5f, EaseType.EaseOutQuart, Reward);
		// The strip moves left by 330 per day while the clip centre moves right by the same
		// amount, which keeps the clip window over today's item. On day 2 the strip sits at x =
		// -660 and the clip at x = 660.
		m_ItemPanel.transform.localPosition = new Vector3(CSSaveDataScript.m_RewardIndex * -330.0f, 0.0f, -1.0f);
		m_ItemPanel.clipRange = new Vector4(CSSaveDataScript.m_RewardIndex * 330.0f, m_ItemPanel.clipRange.y, m_ItemPanel.clipRange.z, m_ItemPanel.clipRange.w);
	}
	
	void Reward() {
		m_RewardItemScript[CSSaveDataScript.m_RewardIndex].GetReward();
		RewardData _rewardData = m_Array[CSSaveDataScript.m_RewardGroupIndex].m_DataArray[CSSaveDataScript.m_RewardIndex];
		if (_rewardData.m_Type == CSGlobalDefineScript.REWARD_TYPE.COIN) {
			CSSaveDataScript.m_TotalCoins += _rewardData.m_Count;
			CSSaveDataScript.SaveCoins();
		} else if (_rewardData.m_Type == CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN) {
			CSSaveDataScript.m_TotalChildhoodCoins += _rewardData.m_Count;
			CSSaveDataScript.SaveCoins();
		} else if (_rewardData.m_Type == CSGlobalDefineScript.REWARD_TYPE.BIKINI) {
			// A saved count of -1 is left as it is, and nothing is added for that reward.
			if (CSSaveDataScript.m_BikiniSaveArray[(int)_rewardData.m_BikiniType].m_Count != -1) {
				CSSaveDataScript.m_BikiniSaveArray[(int)_rewardData.m_BikiniType].m_Count += _rewardData.m_Count;
				CSSaveDataScript.SaveBikini();
			}
		} else if (_rewardData.m_Type == CSGlobalDefineScript.REWARD_TYPE.SWIMRING) {
			if (CSSaveDataScript.m_SwimringSaveArray[(int)_rewardData.m_SwimringType].m_Count != -1) {
				CSSaveDataScript.m_SwimringSaveArray[(int)_rewardData.m_SwimringType].m_Count += _rewardData.m_Count;
				CSSaveDataScript.SaveSwimring();
			}
		} else if (_rewardData.m_Type == CSGlobalDefineScript.REWARD_TYPE.ITEM) {
			if (CSSaveDataScript.m_ItemSaveArray[(int)_rewardData.m_ItemType].m_Count != -1) {
				CSSaveDataScript.m_ItemSaveArray[(int)_rewardData.m_ItemType].m_Count += _rewardData.m_Count;
				CSSaveDataScript.SaveItem();
			}
		}
		
		// The index moves on only after the grant. Saving it means the next Start opens one day
		// later, or rolls over to the next group after day 6.
		CSSaveDataScript.m_RewardIndex++;
		CSSaveDataScript.SaveLoginReward();
	}
	
	void FadeOut() {
		CSCommonFunctionScript.LocalScaleTo(transform, Vector3.one * 0.5f, 0.5f, EaseType.EaseOutSine, FadeOutFinish, 0.0f, true);
		
		CSCommonFunctionScript.BlendingToZero(m_MyPanel, "alpha", 0.5f, EaseType.EaseOutQuart);
		CSCommonFunctionScript.BlendingToZero(m_SceondPanel, "alpha", 0.5f, EaseType.EaseOutQuart);
		CSCommonFunctionScript.BlendingToZero(m_ItemPanel, "alpha", 0.5f, EaseType.EaseOutQuart);
	}
	
	void FadeOutFinish() {
		Destroy(gameObject);
		// The time scale is set back to 1 when the panel closes.
		Time.timeScale = 1.0f;
		
		CSSaveDataScript.SaveTutorial();
	}
}

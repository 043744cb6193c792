/*
 * Displays one day of the login reward strip and plays its claim effect. SetItem picks the icon
 * from the reward type and an index, which it reads as the matching bikini, swimring or item enum,
 * and writes the count label. GetReward shows the day's mark with a bounce. When the bounce ends,
 * RewardFinish spawns the reward notification and enables the close button.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class CSLoginRewardItemScript : MonoBehaviour {
	public UISprite					m_ItemIcon;
	public UILabel					m_Count;
	public UISprite					m_Marked;
	public UIButton					m_CloseButton;
	public GameObject				m_RewardNotification;
	
	void Start() {
		// The close button stays disabled until RewardFinish has shown the notification.
		m_CloseButton.isEnabled = false;
	}
	
	public void SetItem(CSGlobalDefineScript.REWARD_TYPE type, int index, int count) {
		if (type == CSGlobalDefineScript.REWARD_TYPE.COIN) {
			m_ItemIcon.spriteName = "UICOIN";	
		} else if (type == CSGlobalDefineScript.REWARD_TYPE.CHILDHOOD_COIN) {
			m_ItemIcon.spriteName = "UICHCoin";	
		} else if (type == CSGlobalDefineScript.REWARD_TYPE.BIKINI) {
			CSDataBaseScript.CSBikiniData _bikiniData = CSDataBaseScript.GetInstance().GetBikiniData((CSGlobalDefineScript.BIKINI_TYPE)index);
			m_ItemIcon.spriteName = _bikiniData.m_BikiniIconName;	
		} else if (type == CSGlobalDefineScript.REWARD_TYPE.SWIMRING) {
			CSDataBaseScript.CSSwimringData _swimringData = CSDataBaseScript.GetInstance().GetSwimringData((CSGlobalDefineScript.SWIMRING_TYPE)index);
			m_ItemIcon.spriteName = _swimringData.m_SwimringIconName;
		} else if (type == CSGlobalDefineScript.REWARD_TYPE.ITEM) {
			// An item type other than these three keeps whatever sprite the icon already had.
			CSGlobalDefineScript.ITEM_TYPE _type = (CSGlobalDefineScript.ITEM_TYPE)index;
			if (_type == CSGlobalDefineScript.ITEM_TYPE.ITEM_WING) {
				m_ItemIcon.spriteName = "UIItemWing";	
			} else if (_type == CSGlobalDefineScript.ITEM_TYPE.ITEM_BUBBLE) {
				m_ItemIcon.spriteName = "UIItemBubble";	
			} else if (_type == CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE) {
				m_ItemIcon.spriteName = "UIItemMegnete";	
			}
		}
		// Icons are drawn at twice the inner size of their atlas sprite.
		m_ItemIcon.transform.localScale = new Vector3(m_ItemIcon.GetAtlasSprite().inner.width * 2.0f
									  ,m_ItemIcon.GetAtlasSprite().inner.height * 2.0f, 0.0f);
		
		m_Count.text = count.ToString();
	}
	
	public void GetReward() {
		m_Marked.color = Color.white;
		
		Vector3 _orglocalScale = m_Marked.transform.localScale;
		// The mark starts at ten times its size and bounces back to its original scale over 0.75
		// s.
		m_Marked.transform.localScale = _orglocalScale * 10;
		CSCommonFunctionScript.LocalScaleTo(m_Marked.transform, _orglocalScale, 0.75f, EaseType.EaseOutBounce, RewardFinish);
	}
	
	public void RewardFinish() {
		if (m_RewardNotification != null) {
			GameObject _item = Instantiate(m_RewardNotification, Vector3.zero, Quaternion.identity) as GameObject;
			// The notification is placed under the object tagged UIAnchor at z = -15. It receives
			// an ArrayList holding the sprite name and the count, which is read back from the
			// label SetItem wrote.
			_item.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
			_item.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);
			_item.transform.localScale = Vector3.one;
			
			System.Collections.ArrayList _dataarray = new System.Collections.ArrayList();
			_dataarray.Add(m_ItemIcon.spriteName);
			_dataarray.Add(int.Parse(m_Count.text));
			_item.SendMessage("Show", _dataarray, SendMessageOptions.DontRequireReceiver);
			
			m_CloseButton.isEnabled = true;
		}
	}
	
	public void ShowMarked(bool show) {
		if (show == true) {
			m_Marked.color = Color.white;
		} else {
			// A hidden mark is made fully transparent instead of being deactivated, so GetReward
			// only has to restore its colour.
			m_Marked.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);	
		}
	}
}

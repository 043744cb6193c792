/*
 * Fills one row of the item store from the store data table and sells that row's pack for
 * childhood coins. CSItemStoreScript sends InitialItem with the row's table index, which sets the
 * labels, icon and m_ItemType and stores m_DataIndex. OnClick reads the same table entry again
 * through m_DataIndex, so InitialItem has to run before a click. A purchase changes the saved coin
 * and item totals and can advance the tutorial.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSItemStoreItemScript : MonoBehaviour {
	public UILabel				m_ItemCount;
	public UILabel				m_ItemName;
	public UILabel				m_ItemDesc;
	public UILabel				m_CHCoinCount;
	public UISprite				m_ItemIcon;
	public CSGlobalDefineScript.ITEMSTORE_TYPE			m_ItemType;
	public int					m_DataIndex;
	
	void Start() {
		// Any UIPanel on the row is removed both here and at the end of InitialItem, whichever of
		// the two runs first.
		UIPanel _myPanel = gameObject.GetComponent<UIPanel>();
		if (_myPanel != null) {
			Destroy(_myPanel);	
		}
	}
	
	void InitialItem(int index) {
		m_DataIndex = index;
		CSDataBaseScript.CSItemStoreData _itemstoreData = CSDataBaseScript.GetInstance().m_ItemStoreDataArray[index];
		// A null entry returns before anything else is set, so m_ItemType and the labels keep
		// their old values while m_DataIndex already points at the new entry.
		if (_itemstoreData == null ) {
			return;	
		}
		m_ItemType = _itemstoreData.m_ItemType;
		
		m_ItemCount.text = "x" + _itemstoreData.m_ItemCount.ToString();
		m_CHCoinCount.text = "x" + _itemstoreData.m_CHCoinCount.ToString();
		
		if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.ENGLISH) {
			m_ItemName.text = _itemstoreData.m_ItemNameENG;
			m_ItemDesc.text = _itemstoreData.m_ItemDescENG;
		} else if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE) {
			m_ItemName.text = _itemstoreData.m_ItemNameCHT;
			m_ItemDesc.text = _itemstoreData.m_ItemDescCHT;
		} else {
			m_ItemName.text = string.Empty;
			m_ItemDesc.text = string.Empty;
		}
		
		m_ItemIcon.spriteName = _itemstoreData.m_ItemIconName;
		// The icon is scaled to the inner width and height of its atlas sprite, so it shows at the
		// sprite's own size.
		m_ItemIcon.transform.localScale = new Vector3(m_ItemIcon.GetAtlasSprite().inner.width
									  ,m_ItemIcon.GetAtlasSprite().inner.height, 0.0f);
		UIPanel _myPanel = gameObject.GetComponent<UIPanel>();
		
		if (_myPanel) {
			Destroy(_myPanel);
		}
	}
	
	/// <summary>
	/// Buys the row's pack for its price in childhood coins: its count goes to the item it holds
	/// (entry = item * 3 + pack). At BUY_SPEEDWING the tutorial moves on to PLAY_LV2.
	/// </summary>
	void OnClick() {
		CSDataBaseScript.CSItemStoreData _itemstoreData = CSDataBaseScript.GetInstance().m_ItemStoreDataArray[m_DataIndex];
		// When the check fails, nothing is spent or granted.
		if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(_itemstoreData.m_CHCoinCount, true)) {
			return;
		}
		// The coins are taken and the items added before either save, so both totals are written
		// in the same click.
		CSSaveDataScript.m_TotalChildhoodCoins -= _itemstoreData.m_CHCoinCount;
		CSSaveDataScript.m_ItemSaveArray[(int)m_ItemType / 3].m_Count += _itemstoreData.m_ItemCount;
		CSSaveDataScript.SaveCoins();
		CSSaveDataScript.SaveItem();
		
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING) {
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2;
			CSSaveDataScript.SaveStepTutorial();
			CSTutorialStepScript.ChangeStep(true);
		}
	}
}

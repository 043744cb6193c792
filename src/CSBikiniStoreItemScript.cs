/*
 * Fills one bikini store row from the database entry at a given index and from the save record for
 * that bikini type, and decides which of the select, rent and buy controls appear. InitialItem is
 * private, but the store list reaches it by name through SendMessage. The list passes the row's
 * index when it first builds the row, and passes m_DataIndex again when it is re-enabled. The
 * entry's purchase mode and the saved count together decide the layout. Select and
 * SelectFadeOutFinish animate the chosen-marker icon in and out, and the hide waits for the end of
 * the shrink tween.
 */
using UnityEngine;
using Holoville.HOTween.Core;

public class CSBikiniStoreItemScript : MonoBehaviour {
	public	UISprite	m_BikiniPhoto;
	public	UILabel		m_BikiniName;
	public	UIButton		m_SelectButton;
	public	UIButton		m_RentButton;
	public	UIButton		m_BuyButton;
	public	UISprite		m_MoeIcon;
	public	UISprite		m_ArtIcon;
	public	UISprite		m_CreativeIcon;
	public	UISprite		m_SexyIcon;
	public	UILabel		m_MoePlus;
	public	UILabel		m_ArtPlus;
	public	UILabel		m_CreativePlus;
	public	UILabel		m_SexyPlus;
	public	UILabel		m_RentCount;
	public	UILabel		m_BuyPrice;
	public	UILabel		m_RentPrice;
	public	UISprite		m_BuyCoinIcon;
	public	UISprite		m_BuyCoinFrame;
	public	GameObject	m_RentGroup;
	public	GameObject	m_SelectIcon;
	public	GameObject	m_GetCircle;
	/// <summary>
	/// Copied from the data entry. It indexes CSSaveDataScript.m_BikiniSaveArray, and the store's
	/// select and deselect lookups match rows by it.
	/// </summary>
	public	CSGlobalDefineScript.BIKINI_TYPE	m_BikiniType;
	/// <summary>
	/// Kept so the store can rebuild the same row later from the same entry.
	/// </summary>
	public	int	m_DataIndex;
	
	void Start(){
		UIPanel _panel = this.GetComponent<UIPanel>();
		// Removes any UIPanel attached to this row's object; rows without one are left as they
		// are.
		if(_panel){ Destroy(_panel); }
	}
	
	/// <summary>
	/// A value of zero or less greys the icon at half transparency and hides its label. A positive
	/// value, e.g. 3, shows the icon white and the label as "x3".
	/// </summary>
	private void SetAttribute(UISprite atticon, UILabel attplus, int val){
		if(val <= 0){ 
			atticon.color = new Color(0.5f, 0.5f, 0.5f, 0.5f); attplus.gameObject.SetActiveRecursively(false); 
		}else{ 
			atticon.color = Color.white; attplus.gameObject.SetActiveRecursively(true); attplus.text = "x"+val.ToString(); 
		}
	}
	
	private void InitialItem(int index){
		CSDataBaseScript.CSBikiniData _data = CSDataBaseScript.GetInstance().m_BikiniDataArray[index];
		m_DataIndex = index;
		// Hidden up front because only some branches below turn it back on; otherwise a row that
		// is rebuilt would keep it from an earlier call.
		m_GetCircle.SetActiveRecursively(false);
		
		// An empty entry gets a darkened photo, every button disabled, the name hidden and all
		// four attributes greyed, as SetAttribute does for 0.
		if(_data == null){
			m_BikiniPhoto.color = new Color(0.25f, 0.25f, 0.25f, 1f);
			m_SelectButton.isEnabled = false;
			m_RentButton.isEnabled = false;
			m_BuyButton.isEnabled = false;
			m_BikiniName.gameObject.SetActiveRecursively(false);
			SetAttribute(m_MoeIcon, m_MoePlus, 0);
			SetAttribute(m_ArtIcon, m_ArtPlus, 0);
			SetAttribute(m_CreativeIcon, m_CreativePlus, 0);
			SetAttribute(m_SexyIcon, m_SexyPlus, 0);
			if(m_SelectIcon != null){ m_SelectIcon.gameObject.SetActiveRecursively(false); }
		}
		else{
			m_BikiniType = _data.m_BikiniType;
			SetAttribute(m_MoeIcon, m_MoePlus, _data.m_BikiniMoeValue);
			SetAttribute(m_ArtIcon, m_ArtPlus, _data.m_BikiniArtValue);
			SetAttribute(m_CreativeIcon, m_CreativePlus, _data.m_BikiniCreativeValue);
			SetAttribute(m_SexyIcon, m_SexyPlus, _data.m_BikiniSexyValue);
			
			m_BikiniPhoto.spriteName = _data.m_BikiniIconName;
			m_BikiniName.text = _data.m_BikiniNameCHT;
			
			// 判斷是不是被選取
			if(m_BikiniType == CSSelectScript.m_SelectBikini.m_BikiniType){
				if(m_SelectIcon != null){ m_SelectIcon.gameObject.SetActiveRecursively(true); }
			}else{
				if(m_SelectIcon != null){ m_SelectIcon.gameObject.SetActiveRecursively(false); }
			}
			
			// 贈品
			if(_data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE){
				m_RentButton.gameObject.SetActiveRecursively(false);
				m_BuyButton.gameObject.SetActiveRecursively(false);
				m_RentGroup.SetActiveRecursively(false);
				// The save array is indexed by bikini type, not by m_DataIndex.
				if(CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1){		//尚未取得
					m_GetCircle.SetActiveRecursively(true);
					m_SelectButton.isEnabled = true;
				}else{
					m_GetCircle.SetActiveRecursively(false);
					m_SelectButton.isEnabled = false;
				}
			}
			
			else if(
				_data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BOTH_TYPE
				||_data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE
			){
				if(CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1){	//尚未購買
					m_RentButton.gameObject.SetActiveRecursively(false);
					m_BuyButton.gameObject.SetActiveRecursively(false);
					m_RentGroup.SetActiveRecursively(false);
					m_GetCircle.SetActiveRecursively(true);
					m_SelectButton.isEnabled = true;
				}else{
					// buytype == rentbuy by coin 比基尼商店改為全部由 Point 來換啦!
					if(_data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE){
						m_BuyCoinIcon.spriteName = "UICOIN";
						// The scale is set to the new sprite's inner size in the atlas, so the
						// sprite is drawn at its own dimensions rather than those of the sprite it
						// replaced.
						m_BuyCoinIcon.transform.localScale = new Vector3(m_BuyCoinIcon.GetAtlasSprite().inner.width, m_BuyCoinIcon.GetAtlasSprite().inner.height, 0f);
						m_BuyCoinFrame.spriteName = "UICOIN_Line";	
						m_BuyCoinFrame.transform.localScale = new Vector3(m_BuyCoinFrame.GetAtlasSprite().inner.width, m_BuyCoinFrame.GetAtlasSprite().inner.height, 0f);
					}
					
					m_RentButton.gameObject.SetActiveRecursively(true);
					m_RentPrice.text = _data.m_RentPrice.ToString();
					m_BuyButton.gameObject.SetActiveRecursively(true);
					m_BuyPrice.text = _data.m_BuyPrice.ToString();
					m_RentGroup.SetActiveRecursively(true);
					m_RentCount.text = CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count.ToString();
					// A count of 0 still shows "0" and the rent and buy buttons but leaves select
					// disabled; any positive count enables it.
					if(CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count > 0){
						m_SelectButton.isEnabled = true;
					}else{
						m_SelectButton.isEnabled = false;
					}
				}
			}
			else if(_data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE){
				m_RentGroup.SetActiveRecursively(false);
				m_RentButton.gameObject.SetActiveRecursively(false);
				
				m_BuyCoinIcon.spriteName = "UICOIN";
				m_BuyCoinIcon.transform.localScale = new Vector3(m_BuyCoinIcon.GetAtlasSprite().inner.width, m_BuyCoinIcon.GetAtlasSprite().inner.height, 0f);
				m_BuyCoinFrame.spriteName = "UICOIN_Line";
				m_BuyCoinFrame.transform.localScale = new Vector3(m_BuyCoinFrame.GetAtlasSprite().inner.width, m_BuyCoinFrame.GetAtlasSprite().inner.height, 0f);
				
				if(CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1){			//尚未購買
					m_BuyButton.gameObject.SetActiveRecursively(false);
					m_GetCircle.SetActiveRecursively(true);
					m_SelectButton.isEnabled = true;
				}else{
					m_BuyButton.gameObject.SetActiveRecursively(true);
					m_BuyPrice.text = _data.m_BuyPrice.ToString();
					m_SelectButton.isEnabled = false;
				}
			}
			else if(_data.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCHCOIN_TYPE){
				// Unlike the coin mode above, this branch leaves the coin sprites as they are.
				m_RentGroup.SetActiveRecursively(false);
				m_RentButton.gameObject.SetActiveRecursively(false);
				if(CSSaveDataScript.m_BikiniSaveArray[(int)m_BikiniType].m_Count == -1){			//尚未購買
					
					m_BuyButton.gameObject.SetActiveRecursively(false);
					m_GetCircle.SetActiveRecursively(true);
					m_SelectButton.isEnabled = true;
				}else{
					m_BuyButton.gameObject.SetActiveRecursively(true);
					m_BuyPrice.text = _data.m_BuyPrice.ToString();
					m_SelectButton.isEnabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing when the row has no marker icon.
	/// </summary>
	public void Select(bool enable){ 
		if(m_SelectIcon == null)	return;
		
		if(enable){
			m_SelectIcon.gameObject.SetActiveRecursively(true);
			// Starts from 0.3 so the bounce up to full size is visible even if the icon was
			// already active.
			m_SelectIcon.transform.localScale = Vector3.one * 0.3f;
			CSCommonFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one, 0.5f, Holoville.HOTween.EaseType.EaseOutBounce, null, 0f, false);
		}
		else{
			// The icon stays active while it shrinks, and SelectFadeOutFinish hides it only when
			// the tween completes; hiding it here directly would cut the animation off.
			CSCommonFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one * 0.3f, 0.5f, Holoville.HOTween.EaseType.EaseOutQuad, new TweenDelegate.TweenCallback(SelectFadeOutFinish), 0f, false);
		}
	}
	
	private void SelectFadeOutFinish(){
		if(m_SelectIcon != null)	m_SelectIcon.gameObject.SetActiveRecursively(false);
	}
}

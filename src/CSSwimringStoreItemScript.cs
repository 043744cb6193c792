/*
 * Fills one swimring store entry from the database row at a given index, using the player's saved
 * count for that ring type. The buy type and saved count decide which of the rent, buy, select and
 * get-circle controls show or are enabled. Select then animates the selected-ring icon in or out
 * for whichever item the store list picks.
 */
using UnityEngine;

public class CSSwimringStoreItemScript : MonoBehaviour {

	public UISprite m_SwimringPhoto;
	public UILabel m_SwimringName;
	public UILabel m_SwimringDesc;
	
	//button
	public UIButton m_SelectButton;
	public UIButton m_RentButton;
	public UIButton m_BuyButton;
	
	public UILabel m_RentCount;
	public UILabel m_RentPrice;
	public UILabel m_BuyPrice;
	public UISprite m_BuyCoinIcon;
	public UISprite m_BuyCoinFrame;
	
	public GameObject m_RentGroup;

	//selected icon
	public GameObject m_SelectIcon;
	
	public GameObject m_GetCircle; //present to get 
	
	public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;
	public int m_DataIndex;
	
	private void Start () {
		UIPanel panel = GetComponent<UIPanel>();
		if (panel) {
			Destroy (panel);
		}
	}
	
	/// <summary>
	/// Received by message with a data index. A null row greys the photo and disables every button;
	/// otherwise the buy-type branches below set up the controls.
	/// </summary>
	private void InitialItem(int index) {
		
		m_DataIndex = index;
		
		CSDataBaseScript.CSSwimringData swimring = CSDataBaseScript.GetInstance().m_SwimringDataArray[index];
		
		// Cleared first, so a null row, or a buy type that matches no branch below, leaves the get
		// circle hidden.
		m_GetCircle.SetActiveRecursively(false);
		
		if (swimring == null) {	
			m_SwimringPhoto.color = new Color(0.25f,0.25f,0.25f,1);
			
			m_SelectButton.isEnabled = false;
			m_RentButton.isEnabled = false;
			m_BuyButton.isEnabled = false;
			
			m_SwimringName.gameObject.SetActiveRecursively(false);
			m_SwimringDesc.gameObject.SetActiveRecursively(false);
			if (m_SelectIcon!=null) {
				m_SelectIcon.gameObject.SetActiveRecursively(false);
			}
		} else {
			m_SwimringType = swimring.m_SwimringType;
			m_SwimringPhoto.spriteName = swimring.m_SwimringIconName;
			// Only English and Chinese are handled; any other language leaves the labels' current
			// text unchanged.
			if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.ENGLISH) {
				m_SwimringName.text = swimring.m_SwimringNameENG;
				m_SwimringDesc.text = swimring.m_SwimringDescENG;
			} else if (CSSaveDataScript.m_Language == CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE) {
				m_SwimringName.text = swimring.m_SwimringNameCHT;
				m_SwimringDesc.text = swimring.m_SwimringDescCHT;
			}
			
			// Only the item whose type matches the currently selected ring keeps its icon, shown
			// at full scale; every other item hides its icon.
			if (m_SwimringType == CSSelectScript.m_SelectSwimring.m_SwimringType) {
				if (m_SelectIcon!=null) {
					m_SelectIcon.transform.localScale = Vector3.one;	
				}
			} else {
				if (m_SelectIcon!=null) {
					m_SelectIcon.gameObject.SetActiveRecursively(false);	
				}
			}
			
			if (swimring.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE) {
				m_RentButton.gameObject.SetActiveRecursively(false );
				m_BuyButton.gameObject.SetActiveRecursively(false);
				m_RentGroup.SetActiveRecursively(false);
				// In each branch, a saved count of -1 hides the purchase controls, shows the get
				// circle and enables Select. Any other count keeps the ring purchasable.
				if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1){
					m_GetCircle.SetActiveRecursively(true);
					m_SelectButton.isEnabled = true;
				} else {
					m_GetCircle.SetActiveRecursively(false);
					m_SelectButton.isEnabled = false;
				}
			}
			else if (swimring.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BOTH_TYPE) {
				//if buy
				if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1) {
					m_RentButton.gameObject.SetActiveRecursively(false);
					m_BuyButton.gameObject.SetActiveRecursively(false);	
					m_RentGroup.SetActiveRecursively(false);
					
					m_GetCircle.SetActiveRecursively(true);
					
					m_SelectButton.isEnabled = true;
				} else {
					//disable button
					m_RentButton.gameObject.SetActiveRecursively(true);
					m_RentPrice.text = swimring.m_RentPrice.ToString();
					// Mirrors the buy button's y onto the rent button, so the two sit
					// symmetrically about y = 0. For example, a buy button at y = -40 puts the
					// rent button at y = 40.
					m_RentButton.transform.localPosition 
						= new Vector3(m_RentButton.transform.localPosition.x, 
										-m_BuyButton.transform.localPosition.y, 
										m_RentButton.transform.localPosition.z);
					m_BuyButton.gameObject.SetActiveRecursively(true);
					m_BuyPrice.text = swimring.m_BuyPrice.ToString();
					//show rent icon
					m_RentGroup.SetActiveRecursively(true);
					// For rentable rings the saved count is shown as the remaining rentals. Select
					// is enabled only while the count is above 0, so a count of 0 shows the rent
					// group but blocks selection.
					m_RentCount.text = CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count.ToString();
					
					if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count > 0) {
						//show select
						m_SelectButton.isEnabled = true;
					} else {
						m_SelectButton.isEnabled = false;
					}
				}
				
			} else if (swimring.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE) {
				m_RentGroup.SetActiveRecursively(false);
				m_RentButton.gameObject.SetActiveRecursively(false);
				
				m_BuyCoinIcon.spriteName = "UICOIN";
				// Sizes the coin icon and its frame by setting localScale to each sprite's inner
				// size in the atlas, so the new sprite names display at their native pixel size.
				m_BuyCoinIcon.transform.localScale = new Vector3(m_BuyCoinIcon.GetAtlasSprite().inner.width, m_BuyCoinIcon.GetAtlasSprite().inner.height,0); 
				
				m_BuyCoinFrame.spriteName = "UICOIN_Line";
				m_BuyCoinFrame.transform.localScale = new Vector3(m_BuyCoinFrame.GetAtlasSprite().inner.width, m_BuyCoinFrame.GetAtlasSprite().inner.height,0); 
				
				if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1) {

					m_BuyButton.gameObject.SetActiveRecursively(false);
					m_GetCircle.SetActiveRecursively(true);
					
					m_SelectButton.isEnabled = true;
				} else {
					//disable button
					m_BuyButton.gameObject.SetActiveRecursively(true);

					m_BuyPrice.text = swimring.m_BuyPrice.ToString();

					m_SelectButton.isEnabled = false;
				}
			}
			else if (swimring.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCHCOIN_TYPE) {
				m_RentGroup.SetActiveRecursively(false);
				m_RentButton.gameObject.SetActiveRecursively(false);
				
				if (CSSaveDataScript.m_SwimringSaveArray[(int)m_SwimringType].m_Count == -1) {

					m_BuyButton.gameObject.SetActiveRecursively(false);
					m_GetCircle.SetActiveRecursively(true);
					
					m_SelectButton.isEnabled = true;
				} else {
					//disable button
					m_BuyButton.gameObject.SetActiveRecursively(true);
					
					m_BuyPrice.text = swimring.m_BuyPrice.ToString();
					
					m_SelectButton.isEnabled = false;
				}
			}
			
		}
	}
	
	/// <summary>
	/// With no select icon, this does nothing. Enabling shows the icon at 0.3 scale and bounces it
	/// up to full size over 0.5 s. Disabling shrinks it to 0.3, and SelectFadeOutFinish hides it
	/// when the tween ends.
	/// </summary>
	public void Select(bool enable) {
		
		if (m_SelectIcon == null) {
			return;
		}
		
		if (enable) {
			m_SelectIcon.gameObject.SetActiveRecursively(true);
			m_SelectIcon.transform.localScale = Vector3.one * 0.3f;
			CSCommonFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one, 0.50f, Holoville.HOTween.EaseType.EaseOutBounce, null);
		} else {
			CSCommonFunctionScript.LocalScaleTo(m_SelectIcon.transform, Vector3.one*0.3f, 0.50f, Holoville.HOTween.EaseType.EaseOutQuad, SelectFadeOutFinish);
		}
	}
	
	private void SelectFadeOutFinish() {
		//switch
		m_SelectIcon.gameObject.SetActiveRecursively(false);
	}
	
}

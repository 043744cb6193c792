/*
 * Buys the angel shown on this button and then selects it. Start shows the price from the angel
 * database. OnClick checks the balance and deducts the price from regular coins or childhood
 * coins, depending on the angel's buy type. It then marks the angel as owned, saves, updates
 * missions and switches the on-screen angel to the new purchase.
 */
using UnityEngine;

using Holoville.HOTween;

public class CSCharacterBuyScript : MonoBehaviour
{
	public UILabel m_BuyPrice;
	public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;
	
	void Start()
	{
		CSDataBaseScript.CSAngelData angelData = CSDataBaseScript.GetInstance().GetAngelData(m_AngelType);
		if (angelData == null)
			return;
		
		m_BuyPrice.text = angelData.m_BuyPrice.ToString();
	}
	
	void OnClick()
	{
		// An m_Count of -1 marks the angel as owned, so further clicks after a purchase do
		// nothing.
		if (CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == -1)
			return;
		
		CSDataBaseScript.CSAngelData angelData = CSDataBaseScript.GetInstance().GetAngelData(m_AngelType);
		if (angelData == null)
			return;
		
		// The coin and rent-by-coin buy types charge regular coins. Any other buy type charges
		// childhood coins, which is why the check below passes true.
		if (angelData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE ||
			angelData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE)
		{
			if (CSPanelControllerScript.CheckCoinEnoughToBuySomething(angelData.m_BuyPrice, false) == false)
				return;
			
			CSSaveDataScript.m_TotalCoins -= angelData.m_BuyPrice;
			CSMissionScript.Instance.CountSpendCoinsRecord(angelData.m_BuyPrice);
		}
		else
		{
			if (CSPanelControllerScript.CheckCoinEnoughToBuySomething(angelData.m_BuyPrice, true) == false)
				return;
			
			CSSaveDataScript.m_TotalChildhoodCoins -= angelData.m_BuyPrice;
			CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(angelData.m_BuyPrice);
		}
			
		// The purchase is recorded before the save calls below, so the saved state already holds
		// the new owner.
		CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count = -1;
		
		// Buying ANGEL_02 or ANGEL_03 also grants the bikini with the same number.
		if (m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
		{
			CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02].m_Count = -1;
		}
		else if (m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
		{
			CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03].m_Count = -1;
		}
		
		CSFlurryEventHandler.Instance.Chara_Buy((int)m_AngelType);
		CSSaveDataScript.SaveBikini();
		CSSaveDataScript.SaveAngel();
		CSSaveDataScript.SaveCoins();
		
		CSMissionScript.Instance.UpdateMission(false);

		// DontRequireReceiver means no error is raised if the parent has no EnableSelect handler.
		transform.parent.gameObject.SendMessage("EnableSelect", SendMessageOptions.DontRequireReceiver);

		CSAudioManager.PlaySound(SOUND_INFO.SE_CMN_BT_02);
		
		// If no object tagged Angel exists, the purchase still stands, but the angel is neither
		// switched nor given its voice sound.
		GameObject angelroot = GameObject.FindGameObjectWithTag("Angel");
		if (angelroot == null)
			return;
		
		CSAngelScript angelscript = angelroot.GetComponent<CSAngelScript>();
		if (angelscript == null)
			return;
		
		CSSelectScript.m_SelectAngel.m_AngelType = m_AngelType;
		angelscript.SwitchAngel(m_AngelType, true);
		
		if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01)
		{
			CSAudioManager.PlaySound(SOUND_INFO.SE_ANGEL_CH_01);
		}
		else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02)
		{
			CSAudioManager.PlaySound(SOUND_INFO.SE_ANGEL_CH_02);
		}
		else if (CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03)
		{
			CSAudioManager.PlaySound(SOUND_INFO.SE_ANGEL_CH_03);
		}
	}
}

/*
 * Mirrors one saved coin total, chosen by m_CoinType, into the UILabel on the same GameObject,
 * refreshing the text every frame.
 */
using UnityEngine;

public class CSGoldInfoScript : MonoBehaviour
{
	public enum COIN_TYPE
	{
		GAMEGOLD, 
		CHILDHOODGOLD
	}
	
	public COIN_TYPE m_CoinType;
	
	
	protected UILabel m_GoldInfo;
	
	// Use this for initialization
	void Start ()
	{
		
		// Update needs this label, so the object must carry a UILabel.
		m_GoldInfo = this.GetComponent<UILabel>();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if( m_CoinType == COIN_TYPE.GAMEGOLD )
		{
			m_GoldInfo.text = CSSaveDataScript.m_TotalCoins.ToString();
		}else if( m_CoinType == COIN_TYPE.CHILDHOODGOLD )
		{
			m_GoldInfo.text = CSSaveDataScript.m_TotalChildhoodCoins.ToString();
		}
		
	}
}

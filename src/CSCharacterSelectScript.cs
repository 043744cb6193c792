/*
 * Controls one angel slot in the character select menu, which shows one of three looks. An owned
 * slot that is selected is bright white with a glow. An owned slot that is not selected is gray.
 * An unowned slot (m_Count 0) is black with a lock. Clicking an unowned slot shows its buy button
 * and dialog but does not change the selected angel. Clicking an owned slot switches the displayed
 * angel and plays its voice. The static m_CurrentSelect is shared by all slots and names the last
 * slot clicked or the one selected at Start.
 */
using UnityEngine;

using Holoville.HOTween;

public class CSCharacterSelectScript : MonoBehaviour
{
	public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;
	public UISprite m_AngelPic;
	public UISprite m_Glow;
	public UISprite m_AngelName;
	public GameObject m_BuyButton;
	public GameObject m_DialogRoot;

	public UISprite m_Background;
	public GameObject m_LockRoot;

	/// <summary>
	/// Set only in Start from the save data. Later ownership changes are read straight from
	/// m_AngelSaveArray instead.
	/// </summary>
	protected bool m_IsBuy;

	/// <summary>
	/// Can point to an unowned slot after one is clicked. DisableSelect then gives that slot the
	/// locked look again.
	/// </summary>
	protected static CSCharacterSelectScript m_CurrentSelect;

	void Start()
	{
		if (CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == -1)
			m_IsBuy = true;
		else
			m_IsBuy = false;
		
		if (!m_IsBuy)
		{
			DisableNoBuy();
		}
		else
		{
			if (CSSelectScript.m_SelectAngel.m_AngelType == m_AngelType)
			{
				m_CurrentSelect = this;
				EnableSelect();
			}
			else
			{
				DisableSelect();
			}
		}
		
		if (m_DialogRoot)
			m_DialogRoot.SetActiveRecursively(false);
		
		// Lets the angel model check its worn items against the current selection once the slot is
		// set up.
		GameObject angel = GameObject.FindGameObjectWithTag("Angel");
		if (angel != null)
		{
			CSAngelScript angelscript = angel.GetComponent<CSAngelScript>();
			if (angelscript != null)
				angelscript.CheckWearOnSelect();
		}
	}

	void OnClick()
	{
		// Clicking the current slot again does nothing.
		if (m_CurrentSelect == this)
			return;
		
		GameObject angel = GameObject.FindGameObjectWithTag("Angel");
		if (angel == null)
			return;
		
		CSAngelScript angelscript = angel.GetComponent<CSAngelScript>();
		if (angelscript == null)
			return;

		// An unowned slot deselects the previous slot and offers the purchase. CSSelectScript's
		// selected angel is left unchanged.
		if (CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == 0)
		{
			m_CurrentSelect.DisableSelect();
			EnableNoBuy();
			m_CurrentSelect = this;

			CSAudioManager.PlaySound(SOUND_INFO.SE_CMN_BT_02);
		}
		else
		{
			m_CurrentSelect.DisableSelect();
			EnableSelect();

			CSSelectScript.m_SelectAngel.m_AngelType = m_AngelType;
			angelscript.SwitchAngel(m_AngelType, true);
			m_CurrentSelect = this;
			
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

	/// <summary>
	/// Depth 2 puts the picture above the glow at depth 1. The picture and name fade to white, and
	/// the buy button and dialog are hidden.
	/// </summary>
	void EnableSelect()
	{
		m_AngelPic.depth = 2;
		CSCommonFunctionScript.ColorTo(m_AngelPic, Color.white, 0.75f, EaseType.EaseOutQuad, null, 0.0f, false);

		m_Glow.depth = 1;
		m_Glow.gameObject.SetActiveRecursively(true);
		
		m_BuyButton.SetActiveRecursively(false);
		CSCommonFunctionScript.ColorTo(m_AngelName, Color.white, 0.5f, EaseType.EaseOutQuad, null, 0.0f, false);
		
		if (m_DialogRoot)
			m_DialogRoot.SetActiveRecursively(false);
		
		m_Background.spriteName = "UIExchange01_art02";
		m_LockRoot.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// An unowned slot falls back to the locked look. An owned slot is dimmed to gray with its name
	/// faded out.
	/// </summary>
	void DisableSelect()
	{
		if (CSSaveDataScript.m_AngelSaveArray[(int)m_AngelType].m_Count == 0)
		{
			DisableNoBuy();
		}
		else
		{
			m_AngelPic.depth = 1;
			CSCommonFunctionScript.ColorTo(m_AngelPic, Color.gray, 0.75f, EaseType.EaseOutQuad, null, 0.0f, false);

			m_Glow.depth = 0;
			m_Glow.gameObject.SetActiveRecursively(false);
			
			m_BuyButton.SetActiveRecursively(false);
			CSCommonFunctionScript.ColorTo(m_AngelName, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.5f, EaseType.EaseOutQuad, null, 0.0f, false);
			
			if (m_DialogRoot)
				m_DialogRoot.SetActiveRecursively(false);
			
			m_LockRoot.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Keeps the picture black but raises it and shows the glow. The buy button grows from half
	/// scale over 0.25s, and the dialog bounces in over 0.75s.
	/// </summary>
	void EnableNoBuy()
	{
		m_AngelPic.depth = 2;
		CSCommonFunctionScript.ColorTo(m_AngelPic, Color.black, 0.75f, EaseType.EaseOutQuad, null, 0.0f, false);

		m_Glow.depth = 1;
		m_Glow.gameObject.SetActiveRecursively(true);
		
		m_BuyButton.SetActiveRecursively(true);
		m_BuyButton.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		CSCommonFunctionScript.LocalScaleTo(m_BuyButton.transform, Vector3.one, 0.25f, EaseType.EaseOutQuad, null, 0.0f, false);
		CSCommonFunctionScript.ColorTo(m_AngelName, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.5f, EaseType.EaseOutQuad, null, 0.0f, false);
		
		if (m_DialogRoot)
		{
			m_DialogRoot.SetActiveRecursively(true);
			m_DialogRoot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			CSCommonFunctionScript.LocalScaleTo(m_DialogRoot.transform, Vector3.one, 0.75f, EaseType.EaseOutBounce, null, 0.0f, false);
		}
	}
	
	/// <summary>
	/// The resting look for an unowned slot: black picture, lock background, lock icon shown, buy
	/// button and dialog hidden.
	/// </summary>
	void DisableNoBuy()
	{
		m_AngelPic.depth = 1;
		CSCommonFunctionScript.ColorTo(m_AngelPic, Color.black, 0.75f, EaseType.EaseOutQuad, null, 0.0f, false);

		m_Glow.depth = 0;
		m_Glow.gameObject.SetActiveRecursively(false);
		
		m_BuyButton.SetActiveRecursively(false);
		CSCommonFunctionScript.ColorTo(m_AngelName, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.5f, EaseType.EaseOutQuad, null, 0.0f, false);
		
		if (m_DialogRoot)
			m_DialogRoot.SetActiveRecursively(false);

		m_Background.spriteName = "UIShopCHLockbk";
		m_LockRoot.SetActiveRecursively(true);
	}
}

/*
 * Drives the tab buttons of the character select menu. Clicking a non-PLAY tab moves the
 * highlight: the previous button loses its highlighted background and slides back 15 units, and
 * this button gains it and slides 15 units right. The click may also advance the tutorial.
 * Clicking PLAY advances the tutorial and turns on Update, which waits 0.4s and then starts a 2s
 * fade. When that fade completes, FadeInFinish changes to the level-1 stage and destroys both
 * menus. The static m_IsFade and m_CurrentScript are shared by every button, so they block clicks
 * during the delay and track the highlighted tab.
 */
using UnityEngine;

using Holoville.HOTween;

public class CSCharacterSelectButtonScript : MonoBehaviour
{
	public enum CHARACTERBUTTON_TYPE
	{
		ANGEL,
		BIKINI,
		ITEM,
		PLAY,
		SWIMRING,
		MAX,
	}
	
	public CHARACTERBUTTON_TYPE m_ButtonType;
	public GameObject m_UIRoot;

	public UISprite m_Background;

	/// <summary>
	/// Shared by every button. It is set on a PLAY click and cleared when Update's 0.4s delay ends,
	/// and it blocks every button's clicks in between.
	/// </summary>
	protected static bool m_IsFade = false;

	/// <summary>
	/// Time.time at the PLAY click, read by Update to time the 0.4s delay.
	/// </summary>
	protected float m_DelayTime;

	/// <summary>
	/// The button whose background is currently highlighted and slid right. The ANGEL button claims
	/// it at Start.
	/// </summary>
	protected static CSCharacterSelectButtonScript m_CurrentScript;

	void Start()
	{
		// Update stays off until a PLAY click turns it on.
		enabled = false;

		// The ANGEL tab starts highlighted and shifted 15 units right. Every other tab starts with
		// the plain frame.
		if (m_ButtonType == CHARACTERBUTTON_TYPE.ANGEL)
		{
			m_Background.spriteName = "UIGOUPBK";
			CSCommonFunctionScript.LocalMoveTo(m_Background.transform, m_Background.transform.localPosition + new Vector3(15.0f, 0.0f, 0.0f), 0.75f, EaseType.EaseOutSine, null, 0.0f);
			
			m_CurrentScript = this;
		}
		else if (m_Background != null)
		{
			m_Background.spriteName = "UIFRAME";
		}
	}

	void Update()
	{
		// Example: a PLAY click at Time.time 10.0 fires this block on the first frame at or after
		// 10.4. Update then disables itself, so the block runs once per click.
		if (Time.time - m_DelayTime >= 0.4f)
		{
			enabled = false;

			if (m_ButtonType == CHARACTERBUTTON_TYPE.PLAY)
			{
				CSFadeUIScript.Instance.SetActiveRecursively(true);
				// FadeInFinish runs when this fade-in completes.
				CSFadeUIScript.CallFadeIn(FadeInFinish, 2.0f);
				CSAudioManager.PlaySound(SOUND_INFO.SE_CMN_BT_01);
				
				CSCallSubPanelScript.m_IsGoToGamePlay = true;
			}

			m_IsFade = false;
		}
	}

	void OnClick()
	{
		if (m_IsFade == true)
			return;
		
		// Clicks are ignored while a fade is running.
		if (CSFadeUIScript.FadeType != CSFadeUIScript.FADE_TYPE.FADE_NONE)
			return;
		
		// Clicking the tab that is already current does nothing.
		if (CSCharacterSelectMenuControlScript.m_CurrentButtonType == m_ButtonType)
			return;
		
		CSAudioManager.PlaySound(SOUND_INFO.SE_CMN_BT_02);

		if (m_ButtonType == CHARACTERBUTTON_TYPE.PLAY)
		{
			// PLAY clicks leave the highlight alone and start the delayed fade instead.
			CSPanelControllerScript.HideSubPanel();

			if (m_UIRoot)
				m_UIRoot.SendMessage("MaxButtonMove", m_ButtonType, SendMessageOptions.DontRequireReceiver);

			m_DelayTime = Time.time;
			enabled = true;
			m_IsFade = true;

			// Reaching PLAY during the tutorial moves it on to the level-1 run and reports the
			// chosen swimsuit and swim ring.
			if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_BUTTON)
			{
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN;
				CSTutorialStepScript.ChangeStep(true);
				
				CSDataBaseScript.CSRefereeData refereedata = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
				CSDataBaseScript.CSBikiniData bikinidata = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
				
				Debug.Log("refer type:" + refereedata.m_Prefer);
				Debug.Log("bikini art value:" + bikinidata.m_BikiniArtValue + " , createive value:" + bikinidata.m_BikiniCreativeValue + " , moe value:" + bikinidata.m_BikiniMoeValue + " , sexy value:" + bikinidata.m_BikiniSexyValue);
				
				// The bikini's attribute is whichever of the four values is strictly largest. On a
				// tie nothing matches and ART stays. Example: art 3, sexy 3, moe 1, creative 1
				// gives ART.
				CSGlobalDefineScript.ATTRIBUTE_TYPE bikiniAttribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.ART;
				if (bikinidata.m_BikiniArtValue > bikinidata.m_BikiniCreativeValue && bikinidata.m_BikiniArtValue > bikinidata.m_BikiniMoeValue && bikinidata.m_BikiniArtValue > bikinidata.m_BikiniSexyValue)
				{
					bikiniAttribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.ART;
				}
				else if (bikinidata.m_BikiniCreativeValue > bikinidata.m_BikiniArtValue && bikinidata.m_BikiniCreativeValue > bikinidata.m_BikiniMoeValue && bikinidata.m_BikiniCreativeValue > bikinidata.m_BikiniSexyValue)
				{
					bikiniAttribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE;
				}
				else if (bikinidata.m_BikiniMoeValue > bikinidata.m_BikiniArtValue && bikinidata.m_BikiniMoeValue > bikinidata.m_BikiniCreativeValue && bikinidata.m_BikiniMoeValue > bikinidata.m_BikiniSexyValue)
				{
					bikiniAttribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE;
				}
				else if (bikinidata.m_BikiniSexyValue > bikinidata.m_BikiniArtValue && bikinidata.m_BikiniSexyValue > bikinidata.m_BikiniCreativeValue && bikinidata.m_BikiniSexyValue > bikinidata.m_BikiniMoeValue)
				{
					bikiniAttribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY;
				}
					
				// The second argument reports whether the referee's preferred attribute equals the
				// bikini's dominant attribute.
				CSFlurryEventHandler.Instance.SwimSuit_Used((int)CSSelectScript.m_SelectBikini.m_BikiniType, refereedata.m_Prefer == bikiniAttribute);
				CSFlurryEventHandler.Instance.SwimRing_Used((int)CSSelectScript.m_SelectSwimring.m_SwimringType);
			}
			else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2)
			{
				CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER;
				CSTutorialStepScript.ChangeStep(false);
				
				CSFlurryEventHandler.Instance.Tutorial02_End();
			}
			
			CSFadeMaskButtonScript.Enable(true);
		}
		else
		{
			if (m_UIRoot)
				m_UIRoot.SendMessage("MiniButtonMove", m_ButtonType, SendMessageOptions.DontRequireReceiver);

			// The previously highlighted tab gets the plain frame back and slides 15 units left,
			// which undoes its earlier shift.
			if (m_CurrentScript != null)
			{
				m_CurrentScript.m_Background.spriteName = "UIFRAME";
				CSCommonFunctionScript.LocalMoveTo(m_CurrentScript.m_Background.transform, m_CurrentScript.m_Background.transform.localPosition - new Vector3(15.0f, 0.0f, 0.0f), 0.75f, EaseType.EaseOutSine, null, 0.0f);
			}
			
			if (m_Background != null)
			{
				m_Background.spriteName = "UIGOUPBK";
			}
			CSCommonFunctionScript.LocalMoveTo(m_Background.transform, m_Background.transform.localPosition + new Vector3(15.0f, 0.0f, 0.0f), 0.75f, EaseType.EaseOutSine, null, 0.0f);
			
			// This tab becomes the highlighted one, so the next tab click undoes this tab's shift.
			m_CurrentScript = this;
			
			if (m_ButtonType == CHARACTERBUTTON_TYPE.BIKINI)
			{
				if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI;
					CSTutorialStepScript.ChangeStep(true);
				}
				else if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_BIKINISTORE2)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK;
					CSTutorialStepScript.ChangeStep(true);
				}
			}
			else if (m_ButtonType == CHARACTERBUTTON_TYPE.ITEM)
			{
				if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_ITEMSTORE)
				{
					CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING;
					CSTutorialStepScript.ChangeStep(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs when the PLAY fade-in completes, while the screen is covered. It changes to the level-1
	/// stage, unregisters itself so a later fade-in does not call it again, fades back out over 2s,
	/// and destroys both menus by tag.
	/// </summary>
	void FadeInFinish()
	{
		CSModuleSystemInterface.Instance.ChangeModule(CSModuleSystemInterface.STAGE_TYPE.STAGE_LV1);

		CSFadeUIScript.DestroyFadeInAction(FadeInFinish);
		CSFadeUIScript.CallFadeOut(null, 2.0f);
		
		GameObject root = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
		Destroy(root);
		
		root = GameObject.FindGameObjectWithTag("LevelMenu");
		Destroy(root);

		CSFadeMaskButtonScript.Enable(false);
	}
}

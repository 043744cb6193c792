/*
 * Runs the main menu's intro and button animation. Start hides three angel sprites, then tweens
 * them back into place one after another; when the last one finishes, the buttons slide in. When
 * the slide ends, FadeFinish switches the menu state, may open an announcement web view once, may
 * show the login reward panel, and clears the fading flags that Start and MainButtonFadeInOut set.
 * UpdateMissionNotification turns the mission badge on when any mission is completed.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSMainMenuControlScript : MonoBehaviour
{
	/// <summary>
	/// FADEOUT means the buttons have not slid in yet; FadeFinish switches between the two states
	/// after each completed slide.
	/// </summary>
	public enum MAINMENU_TYPE
	{
		NONE = 0,
		MAINBUTTON_FADEIN,
		MAINBUTTON_FADEOUT,
	};
	
	public GameObject m_PlayButton;
	public GameObject m_CouponButton;
	public GameObject m_CollectButton;
	public UISprite m_Angel1;
	public UISprite m_Angel2;
	public UISprite m_Angel3;
	public float m_BlendingTime = 0.75f;
    /// <summary>
    /// Static, so the announcement web view opens at most once while the app runs, even when the
    /// menu is created again.
    /// </summary>
    private static bool m_didShowBulletin = false;
	/// <summary>
	/// Starts at FADEOUT, so the first toggle calls MainButtonFadeIn.
	/// </summary>
	protected MAINMENU_TYPE m_Type = MAINMENU_TYPE.MAINBUTTON_FADEOUT;
	protected float m_AngelBlendingTime = 0.5f;
	public Vector3 m_FadeOffset;
	protected float m_ButtonX = 250f;
    public GameObject m_MissionNotification;
    public GameObject m_CouponNotification;
    /// <summary>
    /// Set while a button tween runs, so MainButtonFadeInOut ignores repeated calls; FadeFinish
    /// clears it.
    /// </summary>
    protected bool m_IsFading;
	protected CSAccessoryButtonPanelControlScript m_AccessoryButtonPanelControlScript;
	
	void Start ()
	{
		// During either press-play tutorial step, only the play button stays usable.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND)
		{
			UIButton button = m_CollectButton.GetComponent<UIButton>();
			button.isEnabled = false;
			button = m_CouponButton.GetComponent<UIButton>();
			button.isEnabled = false;
		}
		else
		{
			UIButton button = m_CollectButton.GetComponent<UIButton>();
			button.isEnabled = true;
			button = m_CouponButton.GetComponent<UIButton>();
			button.isEnabled = true;
		}
		
		// Keeps the angel's final pose, then moves it to x=0 at 1.5 times its scale and fully
		// transparent. It tweens back over 0.5s after a 0.5s delay; for example, a scale of 1
		// starts at 1.5.
		Vector3 position = m_Angel3.transform.localPosition;
		Vector3 scale = m_Angel3.transform.localScale;
		m_Angel3.transform.localPosition = new Vector3(0.0f, m_Angel3.transform.localPosition.y, 0.0f);
		m_Angel3.transform.localScale = m_Angel3.transform.localScale * 1.5f;
		m_Angel3.color = new Color(1f, 1f, 1f, 0f);
		
		CSCommonFunctionScript.LocalMoveTo(m_Angel3.transform, position, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.5f);
		CSCommonFunctionScript.LocalScaleTo(m_Angel3.transform, scale, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.5f, false);
		CSCommonFunctionScript.ColorTo(m_Angel3, Color.white, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.5f, false);
		
		// Same as the angel above, but with a 0.75s delay so the two appear one after the other.
		position = m_Angel2.transform.localPosition;
		scale = m_Angel2.transform.localScale;
		m_Angel2.transform.localPosition = new Vector3(0.0f, m_Angel2.transform.localPosition.y, 0.0f);
		m_Angel2.transform.localScale = m_Angel2.transform.localScale * 1.5f;
		m_Angel2.color = new Color(1f, 1f, 1f, 0f);
		
		CSCommonFunctionScript.LocalMoveTo(m_Angel2.transform, position, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.75f);
		CSCommonFunctionScript.LocalScaleTo(m_Angel2.transform, scale, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.75f, false);
		CSCommonFunctionScript.ColorTo(m_Angel2, Color.white, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 0.75f, false);
		
		// Keeps its position and starts at double scale with a 1s delay. Its color tween calls
		// GameLogoFadeInFinish when done, which starts the button slide.
		scale = m_Angel1.transform.localScale;
		m_Angel1.transform.localScale = m_Angel1.transform.localScale * 2;
		m_Angel1.color = new Color(1f, 1f, 1f, 0f);
		
		CSCommonFunctionScript.LocalScaleTo(m_Angel1.transform, scale, m_AngelBlendingTime, EaseType.EaseInOutQuart, null, 1f, false);
		CSCommonFunctionScript.ColorTo(m_Angel1, Color.white, m_AngelBlendingTime, EaseType.EaseInOutQuart, this.GameLogoFadeInFinish, 1f, false);
		
		// Stays true until FadeFinish runs after the buttons have slid in.
		CSPanelControllerScript.IsMenuFading = true;
		
		// The accessory panel is optional; MainButtonFadeIn checks it for null before use.
		GameObject accessoryButton = GameObject.FindGameObjectWithTag("AccessoryButton");
		if (accessoryButton != null)
		{
			m_AccessoryButtonPanelControlScript = accessoryButton.GetComponent<CSAccessoryButtonPanelControlScript>();
		}

        m_CouponNotification.SetActiveRecursively(false);

        // The badge starts hidden here; UpdateMissionNotification turns it on.
        CSMissionScript.Instance.UpdateMission(false);
        m_MissionNotification.SetActiveRecursively(false);

        CSPanelControllerScript.ShowGameLogoBG();
        // The fade mask stays on during the intro and is switched off at the end of FadeFinish.
        CSFadeMaskButtonScript.Enable(true);
	}

    /// <summary>
    /// Checks daily missions first, then the tutorial mission, then challenge missions, and stops
    /// at the first completed one. Daily and challenge entries are checked only where their index
    /// is valid. If nothing is completed, the badge stays hidden.
    /// </summary>
    public void UpdateMissionNotification()
    {
        m_MissionNotification.SetActiveRecursively(false);

        for(int i = 0; i < CSMissionScript.Instance.GetDailyMissionCount(); i++)
        {
            if (CSMissionScript.Instance.IsDailyMissionValid(i))
            {
                CSMissionInfo missionInfo = CSMissionScript.Instance.GetDailyMissionInfo(i);
                if (missionInfo.m_completed)
                {
                    m_MissionNotification.SetActiveRecursively(true);
                    return;
                }
            }
        }

        CSMissionInfo tutorialInfo = CSMissionScript.Instance.GetTutorialMissionInfo();
        if(tutorialInfo.m_completed)
        {
            m_MissionNotification.SetActiveRecursively(true);
            return;
        }

        for (int i = 0; i < CSMissionScript.Instance.GetChallengeMissionCount(); i++)
        {
            if (CSMissionScript.Instance.IsChallengeMissionValid(i))
            {
                CSMissionInfo missionInfo = CSMissionScript.Instance.GetChallengeMissionInfo(i);
                if (missionInfo.m_completed)
                {
                    m_MissionNotification.SetActiveRecursively(true);
                    return;
                }
            }
        }
    }
	
	
	/// <summary>
	/// Buttons slide to x=m_ButtonX, keeping their y, with delays of 0, 0.25 and 0.5s. Only the
	/// last tween calls FadeFinish, at 0.5+0.75=1.25s with the default blending time. The angels
	/// move to fixed spots at the same time.
	/// </summary>
	public void MainButtonFadeIn ()
	{

		Vector3 target;
		target = new Vector3(m_ButtonX, m_PlayButton.transform.localPosition.y, 0f);
		CSCommonFunctionScript.LocalMoveTo(m_PlayButton.transform, target, m_BlendingTime, EaseType.EaseInOutCirc, null, 0f);
		
		target = new Vector3(m_ButtonX, m_CouponButton.transform.localPosition.y, 0f);
		CSCommonFunctionScript.LocalMoveTo(m_CouponButton.transform, target, m_BlendingTime, EaseType.EaseInOutCirc, null, 0.25f);
		
		target = new Vector3(m_ButtonX, m_CollectButton.transform.localPosition.y, 0f);
		CSCommonFunctionScript.LocalMoveTo(m_CollectButton.transform, target, m_BlendingTime, EaseType.EaseInOutCirc, this.FadeFinish, 0.5f);
		
		CSCommonFunctionScript.LocalMoveTo(m_Angel1.transform, new Vector3(130f, -200f, 0f), m_BlendingTime, EaseType.EaseInOutQuart, null, 0f);
		CSCommonFunctionScript.LocalMoveTo(m_Angel2.transform, new Vector3(300f, -200f, 0f), m_BlendingTime, EaseType.EaseInOutQuart, null, 0f);
		CSCommonFunctionScript.LocalMoveTo(m_Angel3.transform, new Vector3(440f, -200f, 0f), m_BlendingTime, EaseType.EaseInOutQuart, null, 0f);
		
		if (m_AccessoryButtonPanelControlScript != null)
		{
			m_AccessoryButtonPanelControlScript.FadeInOption();
		}

        // In the press-play tutorial steps, moves to the next tutorial step and logs both tutorial
        // start events.
        if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST || CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND)
        {
            CSTutorialStepScript.ChangeStep(true);

            CSFlurryEventHandler.Instance.Tutorial01_Start();

            CSFlurryEventHandler.Instance.Tutorial02_Start();
        }
	}
	
	public void MainButtonFadeOut ()
	{
	}
	
	/// <summary>
	/// Does nothing while a fade is still running; otherwise it picks the direction from m_Type and
	/// marks a fade as running.
	/// </summary>
	public void MainButtonFadeInOut ()
	{
		if (m_IsFading)
		{
			return;
		}
		
		if (m_Type == MAINMENU_TYPE.MAINBUTTON_FADEOUT)
		{
			MainButtonFadeIn();
		}
		else if (m_Type == MAINMENU_TYPE.MAINBUTTON_FADEIN)
		{
			MainButtonFadeOut();
		}
		
		m_IsFading = true;
	}
	
	private void FadeFinish ()
	{
		if (m_Type == MAINMENU_TYPE.MAINBUTTON_FADEOUT)
		{
			m_Type = MAINMENU_TYPE.MAINBUTTON_FADEIN;

            // Opens only for a non-empty announcement URL, and only on the first switch to FADEIN
            // while the app runs.
            if(!m_didShowBulletin
                && CSSaveDataScript.m_AnnounceUrl != null
                && CSSaveDataScript.m_AnnounceUrl.Length > 0
              )
            {
                m_didShowBulletin = true;
                EtceteraAndroid.showWebView(CSSaveDataScript.m_AnnounceUrl);
            }
		}
		else if (m_Type == MAINMENU_TYPE.MAINBUTTON_FADEIN)
		{
			m_Type = MAINMENU_TYPE.MAINBUTTON_FADEOUT;
        }
		
		
		m_IsFading = false;
		
		CSPanelControllerScript.IsMenuFading = false;
		
		// Once the tutorial is over, m_RewardDate holds DateTime ticks as text. If it is empty,
		// the reward panel shows. Otherwise the panel shows only after one whole day has passed:
		// 23 hours gives Days 0, 25 hours gives 1. long.Parse throws on text that is not a number.
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
		{
			if (CSSaveDataScript.m_RewardDate.Length == 0)
			{
				CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.LOGINREWARD_PANEL);
			}
			else
			{
				long ticks = long.Parse(CSSaveDataScript.m_RewardDate);
				System.DateTime rewardDate = new System.DateTime(ticks);
				if ((System.DateTime.Now - rewardDate).Days >= 1)
				{
					CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.LOGINREWARD_PANEL);
				}
			}
		}

        CSFadeMaskButtonScript.Enable(false);
    }
	
	/// <summary>
	/// Slides the whole menu back to the origin at z=30 and shows the logo background.
	/// </summary>
	private void FadeIn ()
	{
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0f, 0f, 30f), 0.75f, EaseType.EaseOutQuad, null, 0f);
		
		CSPanelControllerScript.ShowGameLogoBG();
	}
	
	/// <summary>
	/// The out variants slide the menu 1500 units away: right here (and hide the logo background),
	/// down for the store, left for the credits.
	/// </summary>
	private void FadeOut ()
	{
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(1500f, 0f, 30f), 0.75f, EaseType.EaseInQuad, null, 0f);
		
		CSPanelControllerScript.HideGameLogoBG();
	}
	
	private void FadeOutForStore ()
	{
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0f, -1500f, 30f), 0.75f, EaseType.EaseInQuad, null, 0f);
	}
	
	private void FadeOutForCredit ()
	{
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(-1500f, 0f, 30f), 0.75f, EaseType.EaseInQuad, null, 0f);
	}
	
	/// <summary>
	/// The completion callback of Angel1's color tween, which links the intro to the button slide.
	/// </summary>
	private void GameLogoFadeInFinish ()
	{
		MainButtonFadeIn();
	}
}

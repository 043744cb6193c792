/*
 * Drives the character select menu. It slides the whole menu in and out with tweens, cross-fades
 * its four tab panels (angel, bikini, item, swimring), and stages the 3D angel model in front of a
 * dedicated view camera. Start sets the preview icons from the shared selection, then shows only
 * the angel panel. A tab switch goes through MiniButtonMove, which picks m_Next and fades out
 * m_Current; PanelFadeOutFinish then fades m_Next in and makes it current. While a tween runs,
 * IsMenuFading is true and the fade mask button is enabled to block input; the finish callbacks
 * clear both and set MenuType.
 */
using UnityEngine;

public class CSCharacterSelectMenuControlScript : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared across instances and outlives a destroyed menu; Start resets it to
    /// ANGEL.
    /// </summary>
    public static CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;

    /// <summary>
    /// 預覽比基尼視窗
    /// </summary>
    public UISprite     m_BikiniPreView;

    /// <summary>
    /// 預覽道具視窗
    /// </summary>
    public UISprite     m_SwimringPreView;

    /// <summary>
    /// 比基尼按鈕
    /// </summary>
    public GameObject   m_BikiniButton;

    /// <summary>
    /// 道具按鈕
    /// </summary>
    public GameObject   m_SwimringButton;

    /// <summary>
    /// 道具商店按鈕
    /// </summary>
    public GameObject   m_ItemButton;
    public GameObject   m_PlayButton;

    public UIPanel		m_AngelPanel;
    public UIPanel		m_BikiniPanel;
    public UIPanel		m_ItemPanel;
    public UIPanel		m_SwimringPanel;
    public UIPanel		m_ItemCountPanel;
    /// <summary>
    /// m_Current is the visible panel and m_Next the target of a pending switch; only
    /// MiniButtonMove assigns m_Next.
    /// </summary>
    protected UIPanel   m_Current;
    protected UIPanel   m_Next;

    /// <summary>
    /// 前一個選單物件
    /// </summary>
    public GameObject PreMenu
    {
        get
        {
            return m_PreMenu;
        }
        set
        {
            m_PreMenu = value;
        }
    }
    /// <summary>
    /// The menu shown before this one; FadeIn and FadeOut tell it to fade the other way, and the
    /// home button path destroys it.
    /// </summary>
    protected GameObject    m_PreMenu;

    /// <summary>
    /// Object tagged AngelViewCamera; its camera renders the model and its Dummy and Dummy2
    /// children mark where the model stands.
    /// </summary>
    protected GameObject m_AngelView;

    protected CSAngelScript m_AngelScript;

    void Start()
    {
        CSGlobalDefineScript.BIKINI_TYPE    bikiniType      = CSSelectScript.m_SelectBikini.m_BikiniType;
        CSGlobalDefineScript.SWIMRING_TYPE  swimringType    = CSSelectScript.m_SelectSwimring.m_SwimringType;

        // When the selected bikini has a count of 0, the preview falls back to the current angel's
        // starting bikini; only the three listed angel types are mapped. Only the preview changes
        // here, not m_SelectBikini.
        if ( CSSaveDataScript.m_BikiniSaveArray[(int)bikiniType].m_Count == 0 )
        {
            if ( CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01 )
            {
                bikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
            }
            else if ( CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02 )
            {
                bikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02;
            }
            else if ( CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03 )
            {
                bikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03;
            }
        }

        if ( CSSaveDataScript.m_SwimringSaveArray[(int)swimringType].m_Count == 0 )
        {
            swimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
        }

        ChangeBikiniPreView(bikiniType);
        ChangeSwimringPreView(swimringType);

        // Both lookups must happen before ShowAngel3DModel, which uses them.
        m_AngelView = GameObject.FindGameObjectWithTag("AngelViewCamera");

        GameObject angel = GameObject.FindGameObjectWithTag("Angel");
        m_AngelScript = angel.GetComponent<CSAngelScript>();

        ShowAngel3DModel(true);

        // Alphas are set directly, without a tween, so the menu opens on the angel tab.
        m_AngelPanel.alpha	    = 1.0f;
        m_BikiniPanel.alpha		= 0.0f;
        m_ItemPanel.alpha		= 0.0f;
        m_SwimringPanel.alpha	= 0.0f;
        m_ItemCountPanel.alpha	= 0.0f;
        m_Current				= m_AngelPanel;
        m_CurrentButtonType		= CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;
    }

    void FadeIn()
    {
        // Slides the menu to local (0, 0, 30) over 0.75 seconds, then FadeInFinish runs.
        CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, 0.0f, 30.0f), 0.75f, Holoville.HOTween.EaseType.EaseOutQuad, FadeInFinish);

        if ( m_PreMenu != null )
        {
            m_PreMenu.SendMessage("FadeOutFromSelect");
        }

        // The flag and the mask stay on until FadeInFinish clears them.
        CSPanelControllerScript.IsMenuFading = true;

        CSFadeMaskButtonScript.Enable(true);
    }

    void FadeOut()
    {
        // Slides the menu up to y 1500, off screen, before FadeOutFinish destroys it.
        CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, 1500.0f, 30.0f), 0.75f, Holoville.HOTween.EaseType.EaseInQuad, FadeOutFinish);

        if ( m_PreMenu != null )
        {
            m_PreMenu.SendMessage("FadeInFromSelect");
        }

        CSPanelControllerScript.IsMenuFading = true;

        CSFadeMaskButtonScript.Enable(true);
    }

    void FadeOutFinish()
    {
        CSPanelControllerScript.IsMenuFading        = false;
        CSPanelControllerScript.MenuType            = CSPanelControllerScript.MENU_TYPE.LEVEL_MENU;
        // Destroy takes effect at the end of the frame in Unity, so the line below still runs.
        Destroy(gameObject);

        CSFadeMaskButtonScript.Enable(false);
    }

    void FadeInFinish()
    {
        CSPanelControllerScript.IsMenuFading        = false;
        CSPanelControllerScript.MenuType            = CSPanelControllerScript.MENU_TYPE.SELECT_MENU;

        CSFadeMaskButtonScript.Enable(false);
    }

    void FadeOutForHomeButton()
    {
        // Home button exit: the previous menu is destroyed at once instead of faded, and MenuType
        // ends at MAIN_MENU.
        CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0.0f, 1500.0f, 30.0f), 0.75f, Holoville.HOTween.EaseType.EaseInQuad, FadeOutFinishForHomeButton);

        Destroy(m_PreMenu);

        CSPanelControllerScript.IsMenuFading        = true;
    }

    void FadeOutFinishForHomeButton()
    {
        CSPanelControllerScript.IsMenuFading        = false;
        CSPanelControllerScript.MenuType            = CSPanelControllerScript.MENU_TYPE.MAIN_MENU;
        Destroy(gameObject);
    }

    /// <summary>
    /// Tweens a button to pos plus the offset from its CSResetPositionScript, if it has one. For
    /// example, pos (0, 100, 0) with offset (10, 0, 0) moves it to (10, 100, 0).
    /// </summary>
    void MoveButton(Vector3 pos, GameObject button)
    {
        if ( button == null )
        {
            return;
        }

        CSResetPositionScript   resetPositionScript = button.GetComponent<CSResetPositionScript>();
        Vector3                 offset              = Vector3.zero;

        if ( resetPositionScript )
        {
            offset = resetPositionScript.GetOffset();
        }

        Vector3 position    = pos + offset;

        CSCommonFunctionScript.LocalMoveTo(button.transform, position, 0.75f, Holoville.HOTween.EaseType.EaseOutQuart);
    }

    void ShowAngel3DModel(bool posed)
    {
        // Stops any tween still running on the angel's parent, such as the one from
        // RunOutOfScreen, so it cannot move the model away from the placement set below.
        Holoville.HOTween.HOTween.Kill(m_AngelScript.transform.parent);

        m_AngelView.camera.enabled			= true;

        GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");
        // The main light is attached to the view camera with no offset, so the model is lit from
        // the camera's side.
        mainLight.transform.parent			= m_AngelView.transform;
        mainLight.transform.localPosition   = Vector3.zero;
        mainLight.transform.localRotation   = Quaternion.identity;

        Transform dummyTransform = null;
        // The posed layout (angel, bikini and item tabs) stands at Dummy; the swimring tab uses
        // Dummy2 with a sliding animation.
        if ( posed == true )
        {
            dummyTransform = CSCommonFunctionScript.GetChildByEquals(m_AngelView.transform, "Dummy");
        }
        else
        {
            dummyTransform = CSCommonFunctionScript.GetChildByEquals(m_AngelView.transform, "Dummy2");
        }

        m_AngelScript.gameObject.SetActiveRecursively(true);

        // The dummy's world position and rotation are written as the parent's local values.
        m_AngelScript.transform.parent.localPosition    = dummyTransform.position;
        m_AngelScript.transform.parent.localRotation    = dummyTransform.rotation;
        if ( posed )
        {
            m_AngelScript.ReadyToFly();
            m_AngelScript.PlaySelectPose(false);
        }
        else
        {
            m_AngelScript.StartSliding(false);
        }
    }

    void HideAngel3DModel()
    {
        // Reverses ShowAngel3DModel: disables the view camera, resets the model's parent to the
        // origin and hands the light back to the main camera.
        m_AngelView.camera.enabled					= false;

        m_AngelScript.ReadyToFly();
        m_AngelScript.transform.parent.localPosition   = Vector3.zero;
        m_AngelScript.transform.parent.localRotation   = Quaternion.identity;

        GameObject mainLight = GameObject.FindGameObjectWithTag("MainLight");
        mainLight.transform.parent			= Camera.mainCamera.transform;
        mainLight.transform.localPosition   = Vector3.zero;
        mainLight.transform.localRotation   = Quaternion.identity;
    }

    void RunOutOfScreen()
    {
        m_AngelScript.ReadyToFly();
        m_AngelScript.PlayRunPose();

        // Moves the parent 5 units along its forward direction over 2 seconds and calls
        // HideAngel3DModel when done; for example, a parent at (0, 0, 0) facing (0, 0, 1) ends at
        // (0, 0, 5).
        CSCommonFunctionScript.LocalMoveTo(m_AngelScript.transform.parent, m_AngelScript.transform.parent.localPosition + m_AngelScript.transform.parent.forward * 5.0f, 2.0f, Holoville.HOTween.EaseType.EaseOutSine, HideAngel3DModel);
    }

    #region Angel Panel BikiniPanel ItemPanel And SwimringPanel Function
    /// <summary>
    /// Runs when the old panel has faded out. During some tutorial steps, the next panel's y
    /// position and its clip centre are moved by opposite amounts (670, 900 or 2325), so the
    /// clipping window stays put while the content inside scrolls.
    /// </summary>
    void PanelFadeOutFinish()
    {
        if ( m_Next != null )
        {
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI)
            {
                m_Next.transform.localPosition = new Vector3 (m_Next.transform.localPosition.x, 670.0f, m_Next.transform.localPosition.z);
                m_Next.clipRange = new Vector4(0.0f, -670.0f, m_Next.clipRange.z, m_Next.clipRange.w);
            }
            else if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK )
            {
                m_Next.transform.localPosition = new Vector3 (m_Next.transform.localPosition.x, 900.0f, m_Next.transform.localPosition.z);
                m_Next.clipRange = new Vector4(0.0f, -900.0f, m_Next.clipRange.z, m_Next.clipRange.w);
            }
            else if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.BUY_SPEEDWING )
            {
				m_Next.transform.localPosition = new Vector3 (m_Next.transform.localPosition.x, 2325.0f, m_Next.transform.localPosition.z);
				m_Next.clipRange = new Vector4(0.0f, -2325.0f, m_Next.clipRange.z, m_Next.clipRange.w);
            }
					
            CSCommonFunctionScript.BlendingToOne(m_Next, "alpha", 0.5f, Holoville.HOTween.EaseType.EaseOutSine, PanelFadeInFinish);

            // The item count panel always fades along with the item panel.
            if ( m_Next == m_ItemPanel )
            {
                CSCommonFunctionScript.BlendingToOne(m_ItemCountPanel, "alpha", 0.5f, Holoville.HOTween.EaseType.EaseOutSine); 
            }

            // m_Current changes only after the old panel has fully faded out.
            m_Current = m_Next;
        }
    }

    /// <summary>
    /// Input is unblocked only when the new panel is fully visible.
    /// </summary>
    void PanelFadeInFinish()
    {
        CSFadeMaskButtonScript.Enable(false);
    }

    void MiniButtonMove(CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE type)
    {
        // A repeated click on the active tab is ignored; a type outside the four tabs leaves
        // m_Next unchanged.
        if ( m_CurrentButtonType == type )
        {
            return;
        }
        m_CurrentButtonType = type;

        if ( type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.BIKINI )
        {
            m_Next = m_BikiniPanel;
            ShowAngel3DModel(true);
        }
        else if (type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.SWIMRING)
        {
            m_Next = m_SwimringPanel;
            ShowAngel3DModel(false);
        }
        else if (type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ITEM)
        {
            m_Next = m_ItemPanel;
            ShowAngel3DModel(true);
        }
        else if ( type == CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL )
        {
            m_Next = m_AngelPanel;
            ShowAngel3DModel(true);
        }

        if (m_Current != null)
        {
            CSFadeMaskButtonScript.Enable(true);

            CSCommonFunctionScript.BlendingToZero(m_Current, "alpha", 0.5f, Holoville.HOTween.EaseType.EaseOutSine, PanelFadeOutFinish);

            if ( m_Current == m_ItemPanel )
            {
                CSCommonFunctionScript.BlendingToZero(m_ItemCountPanel, "alpha", 0.5f, Holoville.HOTween.EaseType.EaseOutSine);
            }
        }
    }
    #endregion

    #region Max Button Function
    /// <summary>
    /// Marking the type as MAX means any later tab click counts as a change; the angel then runs
    /// off screen.
    /// </summary>
    void MaxButtonMove()
    {
        m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.MAX;
        RunOutOfScreen();
    }

    #endregion

    /// <summary>
    /// Shows the bikini's icon and scales the sprite to the inner size of its atlas sprite, since
    /// this NGUI sprite takes its size from localScale.
    /// </summary>
    public void ChangeBikiniPreView(CSGlobalDefineScript.BIKINI_TYPE type)
    {
        if ( m_BikiniPreView == null )
        {
            return;
        }

        CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData(type);

        m_BikiniPreView.spriteName = bikiniData.m_BikiniIconName;

        m_BikiniPreView.transform.localScale = new Vector3(m_BikiniPreView.GetAtlasSprite().inner.width, m_BikiniPreView.GetAtlasSprite().inner.height, 0.0f);
    }

    /// <summary>
    /// Same as ChangeBikiniPreView, for the swimring icon.
    /// </summary>
    public void ChangeSwimringPreView(CSGlobalDefineScript.SWIMRING_TYPE type)
    {
        if ( m_SwimringPreView == null )
        {
            return;
        }

        CSDataBaseScript.CSSwimringData swimringData = CSDataBaseScript.GetInstance().GetSwimringData(type);

        m_SwimringPreView.spriteName = swimringData.m_SwimringIconName;

        m_SwimringPreView.transform.localScale = new Vector3(m_SwimringPreView.GetAtlasSprite().inner.width, m_SwimringPreView.GetAtlasSprite().inner.height, 0.0f);
    }
}

using UnityEngine;
using System.Reflection;
using Holoville.HOTween;

/// <summary>
/// Shows and hides the panels that sit over the menus. Each panel is a copy of its prefab put
/// under the object tagged UIAnchor and faded in; hiding fades it out and destroys it. A panel
/// with its own FadeIn/FadeOut does its fading itself (FadeOut destroys it); any other panel has
/// its UIPanel alpha faded here. A prefab left unset shows nothing.
/// </summary>
public class CSPanelControllerScript : MonoBehaviour {

	public enum MENU_TYPE {
		MAIN_MENU = 0,
		THEME_MENU,
		LEVEL_MENU,
		SELECT_MENU,
	}

	public GameObject m_LogoPanel;
	public GameObject m_ConnectServerPanel;
	public GameObject m_FailPanel;
	public GameObject m_NotificationPanel;
	public GameObject m_GameLogoBGPanel;
	/// <summary>
	/// The tutorial step hints; shown from the start while the tutorial is not over.
	/// </summary>
	public GameObject m_TutorialPanel;
	/// <summary>
	/// Indexed by CSGlobalDefineScript.PANEL_TYPE.
	/// </summary>
	public GameObject[] m_SubPanels = new GameObject[0];
	public float m_FadeTime = 0.5f;

	protected static CSPanelControllerScript s_This;

	protected GameObject m_Logo;
	protected GameObject m_ConnectServer;
	protected GameObject m_Fail;
	protected GameObject m_GameLogoBG;
	protected GameObject m_Tutorial;

	/// <summary>
	/// The sub-panel on show, or null.
	/// </summary>
	public static GameObject CurrentPanel;
	/// <summary>
	/// Set by the menus while they move, so buttons ignore clicks meanwhile.
	/// </summary>
	public static bool IsMenuFading = false;
	public static MENU_TYPE MenuType = MENU_TYPE.MAIN_MENU;

	void Awake() {
		s_This = this;
		CurrentPanel = null;
		IsMenuFading = false;
		MenuType = MENU_TYPE.MAIN_MENU;
	}

	void Start() {
		if (CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END) {
			m_Tutorial = Create(m_TutorialPanel);
		}
	}

	public static void ShowLogo() {
		s_This.m_Logo = s_This.Show(s_This.m_Logo, s_This.m_LogoPanel);
	}

	public static void HideLogo() {
		s_This.m_Logo = s_This.Hide(s_This.m_Logo);
	}

	public static void ShowConnectServer() {
		s_This.m_ConnectServer = s_This.Show(s_This.m_ConnectServer, s_This.m_ConnectServerPanel);
	}

	public static void HideConnectServer() {
		s_This.m_ConnectServer = s_This.Hide(s_This.m_ConnectServer);
	}

	public static void ShowFail() {
		s_This.m_Fail = s_This.Show(s_This.m_Fail, s_This.m_FailPanel);
	}

	public static void HideFail() {
		s_This.m_Fail = s_This.Hide(s_This.m_Fail);
	}

	public static void ShowGameLogoBG() {
		s_This.m_GameLogoBG = s_This.Show(s_This.m_GameLogoBG, s_This.m_GameLogoBGPanel);
	}

	public static void HideGameLogoBG() {
		s_This.m_GameLogoBG = s_This.Hide(s_This.m_GameLogoBG);
	}

	/// <summary>
	/// A new notification each call; the caller sends it "Show", and its OK button hides it.
	/// </summary>
	public static GameObject ShowNotification() {
		return s_This.Create(s_This.m_NotificationPanel);
	}

	/// <summary>
	/// Replaces the sub-panel on show, if any, with the one of this type.
	/// </summary>
	public static void ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE type) {
		HideSubPanel();
		if ((int)type < s_This.m_SubPanels.Length) {
			CurrentPanel = s_This.Show(null, s_This.m_SubPanels[(int)type]);
		}
	}

	public static void HideSubPanel() {
		CurrentPanel = s_This.Hide(CurrentPanel);
	}

	public static void DestroyTutorialPanel() {
		if (s_This.m_Tutorial != null) {
			Destroy(s_This.m_Tutorial);
		}
	}

	/// <summary>
	/// True when the coins (or, with childhood, the childhood coins) cover price. Otherwise the
	/// player is told so in a notification; nothing is spent either way.
	/// </summary>
	public static bool CheckCoinEnoughToBuySomething(int price, bool childhood = false) {
		int balance = childhood ? CSSaveDataScript.m_TotalChildhoodCoins : CSSaveDataScript.m_TotalCoins;
		if (price <= balance) {
			return true;
		}
		GameObject notification = ShowNotification();
		if (notification != null) {
			notification.GetComponent<CSRewardNotificationScript>().m_RewardText = CSStringTableManagerScript.GetString(childhood ? 406 : 405);
			notification.SendMessage("Show", childhood ? "UICHCoin" : "UICOIN", SendMessageOptions.DontRequireReceiver);
		}
		return false;
	}

	protected GameObject Create(GameObject prefab) {
		if (prefab == null) {
			return null;
		}
		GameObject anchor = GameObject.FindGameObjectWithTag("UIAnchor");
		GameObject panel = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		panel.transform.parent = anchor.transform;
		panel.transform.localPosition = prefab.transform.localPosition;
		panel.transform.localScale = Vector3.one;
		return panel;
	}

	/// <summary>
	/// Keeps a panel already on show; otherwise makes and fades in a new one.
	/// </summary>
	protected GameObject Show(GameObject current, GameObject prefab) {
		if (current != null) {
			return current;
		}
		GameObject panel = Create(prefab);
		if (panel == null) {
			return null;
		}
		if (HasMethod(panel, "FadeIn")) {
			panel.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		}
		else if (panel.GetComponent<UIPanel>() != null) {
			panel.GetComponent<UIPanel>().alpha = 0f;
			// On real time: panels also show over a stopped game (the fail panel).
			HOTween.To(panel.GetComponent<UIPanel>(), m_FadeTime, new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseOutQuart).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
		return panel;
	}

	/// <summary>
	/// Returns null, for the caller to forget the panel.
	/// </summary>
	protected GameObject Hide(GameObject panel) {
		if (panel == null) {
			return null;
		}
		if (HasMethod(panel, "FadeOut")) {
			panel.SendMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
		}
		else if (panel.GetComponent<UIPanel>() != null) {
			HOTween.Kill(panel.GetComponent<UIPanel>());
			HOTween.To(panel.GetComponent<UIPanel>(), m_FadeTime, new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseOutQuart).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(delegate() { Destroy(panel); }));
		}
		else {
			Destroy(panel);
		}
		return null;
	}

	/// <summary>
	/// Whether a script of the panel's root has a parameterless method of this name.
	/// </summary>
	protected static bool HasMethod(GameObject panel, string name) {
		foreach (MonoBehaviour script in panel.GetComponents<MonoBehaviour>()) {
			if (script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null) {
				return true;
			}
		}
		return false;
	}
}

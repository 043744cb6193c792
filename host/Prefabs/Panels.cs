using UnityEngine;

/// <summary>
/// The panel controller (CSPanelControllerScript) and the panels it shows whose content no other
/// area owns: the logo, the game-logo background, the fail panel (with its Home button) and the notification; also the
/// click mask the menus raise while they move, and the string manager (Strings). The other areas
/// put their prefabs in Controller's fields (m_ConnectServerPanel, m_TutorialPanel,
/// m_SubPanels[(int)PANEL_TYPE]); an empty one shows nothing.
/// </summary>
public static class Panels
{
	public static CSPanelControllerScript Controller;
	/// <summary>The notification prefab (CSRewardNotificationScript), also for the reward senders.</summary>
	public static GameObject Notification;

	public static void Make(Transform anchor)
	{
		Controller = Build.Go<CSPanelControllerScript>("PanelController");
		Controller.m_LogoPanel = Plain("LogoPanel", "GameLogo");
		Controller.m_GameLogoBGPanel = Plain("GameLogoBG", "GameLogoBG");
		Controller.m_FailPanel = Plain("FailPanel", "Fail");
		Build.Button("HomeButton", Controller.m_FailPanel.transform, new Vector3(0f, -150f, 0f)).AddComponent<CSHomeButtonScript>();
		Build.Prefab(Controller.m_FailPanel);
		Controller.m_SubPanels = new GameObject[System.Enum.GetValues(typeof(CSGlobalDefineScript.PANEL_TYPE)).Length];
		Notification = NotificationPanel();
		Controller.m_NotificationPanel = Notification;

		GameObject mask = Build.Button("FadeMask", anchor);
		mask.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0f);
		mask.AddComponent<CSFadeMaskButtonScript>();

		Strings.Make();
	}

	/// <summary>A panel that only shows a sprite, faded by the controller.</summary>
	static GameObject Plain(string name, string sprite)
	{
		GameObject panel = Build.Go<UIPanel>(name).gameObject;
		Build.Go<UISprite>(sprite, panel.transform).spriteName = sprite;
		return Build.Prefab(panel);
	}

	/// <summary>Icon and text over an OK button that hides it; m_RewardText is a string id.</summary>
	static GameObject NotificationPanel()
	{
		CSRewardNotificationScript script = Build.Go<CSRewardNotificationScript>("Notification");
		script.m_MyPanel = script.gameObject.AddComponent<UIPanel>();
		script.m_Root = Build.Go("Root", script.transform).transform;
		script.m_RewardIcon = Build.Go<UISprite>("Icon", script.m_Root);
		script.m_RewardDesc = Build.Go<UILabel>("Desc", script.m_Root);
		script.m_RewardText = "401";
		Build.Button("OKButton", script.m_Root).AddComponent<CSRewardOKButtonScript>().m_RewardUIRoot = script.gameObject;
		return Build.Prefab(script.gameObject);
	}
}

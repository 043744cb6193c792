using UnityEngine;

/// <summary>
/// The mission panel, a sub-panel shown by CSPanelControllerScript.ShowSubPanel(TASK_PANEL): the
/// panel (CSTaskControlScript, slides in from the left), its list (CSTaskContentManagerScript; its
/// first child only marks where row 0 goes) and the row prefab (CSTaskContentScript) whose claim
/// button (CSTaskButtonScript) pops the shared reward notification (Panels.Notification).
/// </summary>
public static class Missions
{
	public static void Make()
	{
		CSTaskControlScript panel = Build.Go<CSTaskControlScript>("TaskPanel");
		panel.gameObject.AddComponent<UIPanel>();
		panel.m_Title = Build.Go<UILabel>("Title", panel.transform);
		panel.m_Title.text = "任務";

		CSTaskContentManagerScript list = Build.Go<CSTaskContentManagerScript>("List", panel.transform);
		list.gameObject.AddComponent<BoxCollider>();
		list.m_TaskContent = Row();
		list.m_Offset = new Vector3(0f, -120f, 0f);
		list.m_DialyMissionName = "402";
		list.m_ChallengeMissionName = "403";
		list.m_TutorialMissionName = "404";
		Build.Go("FirstRow", list.transform).transform.localPosition = new Vector3(0f, 200f, 0f);

		Panels.Controller.m_SubPanels[(int)CSGlobalDefineScript.PANEL_TYPE.TASK_PANEL] = Build.Prefab(panel.gameObject);
	}

	/// <summary>
	/// One mission: name, text, reward icon and count, and either the claim button or a disabled
	/// one in its place.
	/// </summary>
	static GameObject Row()
	{
		CSTaskContentScript row = Build.Go<CSTaskContentScript>("Row");
		row.m_TaskFrame = Build.Go<UISprite>("Frame", row.transform);
		row.m_TaskFrame.spriteName = "UIFRAME";
		row.m_TaskLabel = Build.Go<UISprite>("Label", row.transform);
		row.m_TaskName = Build.Go<UILabel>("Name", row.transform);
		row.m_TaskDesc = Build.Go<UILabel>("Desc", row.transform);
		row.m_RewardIcon = Build.Go<UISprite>("RewardIcon", row.transform);
		row.m_RewardCount = Build.Go<UILabel>("RewardCount", row.transform);

		GameObject claim = Build.Button("RewardButton", row.transform);
		row.m_RewardButton = claim.GetComponent<UIButton>();
		row.m_RewardButtonSprite = claim.GetComponent<UISprite>();
		row.m_RewardButtonLabel = Build.Go<UILabel>("ButtonLabel", claim.transform);
		row.m_RewardButtonLabel.text = "領取";
		CSTaskButtonScript button = claim.AddComponent<CSTaskButtonScript>();
		button.m_RewardIcon = row.m_RewardIcon;
		button.m_RewardNotification = Panels.Notification;

		row.m_NoButton = Build.Button("NoButton", row.transform).GetComponent<UIButton>();
		return Build.Prefab(row.gameObject);
	}
}

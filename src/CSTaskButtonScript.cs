/*
 * Claims a completed mission's reward on click. It spawns a reward notification, grants the
 * reward, rebuilds the task list and the main menu notification, and advances the tutorial if it
 * is waiting on this claim.
 */
using UnityEngine;
using System.Collections;

public class CSTaskButtonScript : MonoBehaviour 
{
    public GameObject m_RewardNotification;
    public UISprite m_RewardIcon;

    protected CSMissionInfo m_MissionInfo;

    public CSMissionInfo MissionInfo { get { return m_MissionInfo; } set { m_MissionInfo = value; } }

    void OnClick()
    {
        // MissionInfo is set by CSTaskContentScript.InitialMission; a click on an unfinished
        // mission is ignored.
        if (!MissionInfo.m_completed)
        {
            return;
        }

        if (m_RewardNotification != null)
        {
            GameObject msgBox = Instantiate(m_RewardNotification, Vector3.zero, Quaternion.identity) as GameObject;
            msgBox.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
            msgBox.transform.localPosition = new Vector3(0.0f, 0.0f, -15.0f);
            msgBox.transform.localScale = Vector3.one;

            // Order matters: CSRewardNotificationScript.Show reads index 0 as the sprite name and
            // casts index 1 back to int.
            ArrayList param = new ArrayList();
            param.Add(m_RewardIcon.spriteName);
            param.Add(MissionInfo.m_rewardCount);
            msgBox.SendMessage("Show", param, SendMessageOptions.DontRequireReceiver);
        }

        CSMissionScript.Instance.ObtainMissionReward(MissionInfo);

        // Refresh destroys every row, including the one holding this button, so this button goes
        // away at the end of the frame.
        CSTaskContentManagerScript.m_Instance.Refresh();
        GameObject mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
        if (mainMenu != null)
        {
            mainMenu.SendMessage("UpdateMissionNotification", SendMessageOptions.DontRequireReceiver);
        }

        if(CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.GET_MISSIONREWARD)
        {
            CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.TASK_COLSE;
            CSTutorialStepScript.ChangeStep(true);
        }
    }

}

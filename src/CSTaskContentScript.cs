/*
 * Fills one mission row: title, description, which of two buttons is active, the reward icon sized
 * to its atlas sprite, and the reward count. InitialMission also hands the mission to the reward
 * button's CSTaskButtonScript so that a click can claim it.
 */
using UnityEngine;

public class CSTaskContentScript : MonoBehaviour 
{
    public UISprite m_TaskLabel;
    public UISprite m_TaskFrame;

    public UILabel m_TaskName;
    public UILabel m_TaskDesc;

    public UISprite m_RewardIcon;
    public UILabel m_RewardCount;

    public UIButton m_RewardButton;
    public UISprite m_RewardButtonSprite;
    public UILabel m_RewardButtonLabel;

    public UIButton m_NoButton;

	void Start () 
    {
        // A row instance keeps no UIPanel of its own; any found on it is destroyed.
        UIPanel panelScript = GetComponent<UIPanel>();
        if (panelScript)
            Destroy(panelScript);
    }

    public void InitialTask(int taskID)
    {
        // Even ids get an enabled button and the lock icon, odd ids a disabled button and the coin
        // icon; id 3 shows "Task 3" and "x 3".
        if (taskID % 2 == 0)
        {
            m_RewardButton.isEnabled = true;
            m_RewardIcon.spriteName = "UILock";  
        }
        else
        {
            m_RewardButton.isEnabled = false;
            m_RewardIcon.spriteName = "UICOIN";
        }

        m_TaskName.text = "Task " + taskID;
        m_RewardCount.text = "x " + taskID;
    }

    public void InitialMission(CSMissionInfo mission, string title)
    {
        m_TaskName.text = title;
        m_TaskDesc.text = mission.m_descript;

        // Only a completed mission shows the reward button; otherwise the other button is shown
        // but disabled, so it cannot be clicked.
        if (mission.m_completed)
        {
            m_RewardButton.gameObject.SetActiveRecursively(true);
            m_NoButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_RewardButton.gameObject.SetActiveRecursively(false);
            m_NoButton.gameObject.SetActiveRecursively(true);
            m_NoButton.isEnabled = false;
        }

        CSTaskButtonScript taskButton = m_RewardButton.GetComponent<CSTaskButtonScript>();
        if (taskButton != null)
            taskButton.MissionInfo = mission;

        // Each branch picks the icon sprite for the reward class, then resizes it to the sprite's
        // inner atlas size; a class not listed here keeps the prefab's icon and scale.
        if (mission.m_rewardClass == MISSION_REWARD.BIKINI)
        {
            CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData((CSGlobalDefineScript.BIKINI_TYPE)mission.m_rewardEnum);
            m_RewardIcon.spriteName = bikiniData.m_BikiniIconName;
            m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        }
        else if (mission.m_rewardClass == MISSION_REWARD.COIN)
        {
            m_RewardIcon.spriteName = "UICOIN";
            m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        }
        else if (mission.m_rewardClass == MISSION_REWARD.CHILDHOODCOIN)
        {
            m_RewardIcon.spriteName = "UICHCoin";
            m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        }
        else if (mission.m_rewardClass == MISSION_REWARD.ITEM)
        {
            // Item rewards look up the item store table at three times m_rewardEnum; e.g.
            // m_rewardEnum 2 looks up entry 6.
            int itemIndex = mission.m_rewardEnum * 3;
            CSDataBaseScript.CSItemStoreData itemData = CSDataBaseScript.GetInstance().GetItemStoreData((CSGlobalDefineScript.ITEMSTORE_TYPE)itemIndex);
            m_RewardIcon.spriteName = itemData.m_ItemIconName;
            m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        }
        else if (mission.m_rewardClass == MISSION_REWARD.SWIMRING)
        {
            CSDataBaseScript.CSSwimringData swimringData = CSDataBaseScript.GetInstance().GetSwimringData((CSGlobalDefineScript.SWIMRING_TYPE)mission.m_rewardEnum);
            m_RewardIcon.spriteName = swimringData.m_SwimringIconName;
            m_RewardIcon.transform.localScale = new Vector3(m_RewardIcon.GetAtlasSprite().inner.width, m_RewardIcon.GetAtlasSprite().inner.height, 0.0f);
        }

        // A zero count hides the label; otherwise it reads e.g. "x5" for a count of 5, with no
        // space, unlike InitialTask.
        if (mission.m_rewardCount == 0)
        {
            m_RewardCount.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_RewardCount.gameObject.SetActiveRecursively(true);
            m_RewardCount.text = "x" + mission.m_rewardCount;
        }
    }
}

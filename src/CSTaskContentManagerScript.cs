/*
 * Builds the mission list as rows under this object from one prefab: the tutorial mission first if
 * there is one, then each valid daily mission, then each valid challenge mission. Rows are placed
 * at a fixed step from the position of the scene's first child, which Start records and destroys.
 * A BoxCollider, if present, is resized to fit the row count. The static m_Instance lets task
 * buttons rebuild the list after a reward is claimed.
 */
using System.Collections;
using UnityEngine;

public class CSTaskContentManagerScript : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it points at whichever instance ran Awake last.
    /// </summary>
    public static CSTaskContentManagerScript m_Instance;

    public GameObject m_TaskContent;
    public Vector3 m_Offset;

    public string m_DialyMissionName;
    public string m_ChallengeMissionName;
    public string m_TutorialMissionName;

    /// <summary>
    /// Local position of the first row, taken from the template child in Start.
    /// </summary>
    Vector3 m_firstpos;

    void Awake()
    {
        m_Instance = this;
    }

	void Start () 
    {
        // The first child is only a layout template; its position must be read before Refresh
        // builds rows, so that row 0 lands where the template stood.
        Transform template = transform.GetChild(0);
        m_firstpos = template.localPosition;
        Destroy(template.gameObject);
        Refresh();
	}

    /// <summary>
    /// Coroutine form of Refresh that yields one frame after each daily and each challenge index,
    /// spreading row creation over frames; it does not clear existing children, so it adds to any
    /// rows already present.
    /// </summary>
    IEnumerator DoRefresh()
    {
        CSMissionInfo missionInfo = null;
        CSTaskContentScript taskContent = null;
        int rowCount = 0;

        if (CSMissionScript.Instance.HasTutorialMission())
        {
            missionInfo = CSMissionScript.Instance.GetTutorialMissionInfo();
            GameObject taskButton = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
            taskContent = taskButton.GetComponent<CSTaskContentScript>();
            taskButton.transform.parent = transform;
            // Row n sits at m_firstpos + m_Offset * n; e.g. with m_Offset (0, -120, 0) the third
            // row (n = 2) is 240 units below the first.
            taskButton.transform.localPosition = m_firstpos + m_Offset * rowCount;
            taskButton.transform.localScale = Vector3.one;
            taskContent.InitialMission(missionInfo, CSStringTableManagerScript.GetString(m_TutorialMissionName));
            rowCount++;
        }

        // Invalid missions are skipped without leaving a gap, because rowCount only advances for
        // rows that are shown.
        for (int i = 0; i < CSMissionScript.Instance.GetDailyMissionCount(); i++)
        {
            if (CSMissionScript.Instance.IsDailyMissionValid(i))
            {
                missionInfo = CSMissionScript.Instance.GetDailyMissionInfo(i);
                GameObject taskButton = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
                taskContent = taskButton.GetComponent<CSTaskContentScript>();
                taskButton.transform.parent = transform;
                taskButton.transform.localPosition = m_firstpos + m_Offset * rowCount;
                taskButton.transform.localScale = Vector3.one;
                taskContent.InitialMission(missionInfo, CSStringTableManagerScript.GetString(m_DialyMissionName));
                rowCount++;
            }
            yield return null;
        }
        for (int i = 0; i < CSMissionScript.Instance.GetChallengeMissionCount(); i++)
        {
            if (CSMissionScript.Instance.IsChallengeMissionValid(i))
            {
                GameObject taskButton = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
                taskContent = taskButton.GetComponent<CSTaskContentScript>();

                missionInfo = CSMissionScript.Instance.GetChallengeMissionInfo(i);
                taskContent.InitialMission(missionInfo, CSStringTableManagerScript.GetString(m_ChallengeMissionName));

                taskButton.transform.parent = transform;
                taskButton.transform.localPosition = m_firstpos + m_Offset * rowCount;
                taskButton.transform.localScale = Vector3.one;
                rowCount++;
            }
            yield return null;
        }
        BoxCollider box = GetComponent<BoxCollider>();
        if (box)
            box.size = new Vector3(Mathf.Abs(m_Offset.x) * rowCount * 2 + 700, Mathf.Abs(m_Offset.y) * rowCount * 2 + 600, 0.0f);
        yield return null;
    }

	public void Refresh()
	{
        // Destroy takes effect at the end of the frame. Row positions come from rowCount, not
        // child count, so the old rows do not shift the new ones.
        foreach (Transform child in this.transform)
		{
            Destroy(child.gameObject);
		}

        CSMissionInfo missionInfo = null;
        CSTaskContentScript taskContent = null;
        int rowCount = 0;

        // The tutorial row, when present, always takes index 0 and pushes the daily and challenge
        // rows down by one.
        if (CSMissionScript.Instance.HasTutorialMission())
        {
            missionInfo = CSMissionScript.Instance.GetTutorialMissionInfo();
            GameObject taskButton = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
            taskContent = taskButton.GetComponent<CSTaskContentScript>();
            taskButton.transform.parent = transform;
            taskButton.transform.localPosition = m_firstpos + m_Offset * rowCount;
            taskButton.transform.localScale = Vector3.one;
            // Each row's title comes from the string table, using the key for its mission kind
            // rather than anything in the mission itself.
            taskContent.InitialMission(missionInfo, CSStringTableManagerScript.GetString(m_TutorialMissionName));
            rowCount++;
        }

        for (int i = 0; i < CSMissionScript.Instance.GetDailyMissionCount(); i++)
        {
            if (CSMissionScript.Instance.IsDailyMissionValid(i))
            {
                missionInfo = CSMissionScript.Instance.GetDailyMissionInfo(i);
                GameObject taskButton = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
                taskContent = taskButton.GetComponent<CSTaskContentScript>();
                taskButton.transform.parent = transform;
                taskButton.transform.localPosition = m_firstpos + m_Offset * rowCount;
                taskButton.transform.localScale = Vector3.one;
                taskContent.InitialMission(missionInfo, CSStringTableManagerScript.GetString(m_DialyMissionName));
                rowCount++;
            }
        }
        // Challenge rows continue the same rowCount, so they follow directly after the last daily
        // row shown.
        for (int i = 0; i < CSMissionScript.Instance.GetChallengeMissionCount(); i++)
        {
            if (CSMissionScript.Instance.IsChallengeMissionValid(i))
            {
                GameObject taskButton = Instantiate(m_TaskContent, Vector3.zero, Quaternion.identity) as GameObject;
                taskContent = taskButton.GetComponent<CSTaskContentScript>();

                missionInfo = CSMissionScript.Instance.GetChallengeMissionInfo(i);
                taskContent.InitialMission(missionInfo, CSStringTableManagerScript.GetString(m_ChallengeMissionName));

                taskButton.transform.parent = transform;
                taskButton.transform.localPosition = m_firstpos + m_Offset * rowCount;
                taskButton.transform.localScale = Vector3.one;
                rowCount++;
            }
        }
        BoxCollider box = GetComponent<BoxCollider>();
        if (box)
            box.size = new Vector3(Mathf.Abs(m_Offset.x) * rowCount * 2 + 700, Mathf.Abs(m_Offset.y) * rowCount * 2 + 600, 0.0f);
	}
}

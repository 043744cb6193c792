using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// The missions: one tutorial mission (offered while the tutorial runs), the daily missions and
/// the challenge missions, read from Resources/Mission.json when the scene starts. The game feeds
/// the counters; UpdateMission completes each mission whose counter has reached its target, and
/// ObtainMissionReward pays a completed mission and retires it. The counters live for the session;
/// what is completed and claimed is recorded in CSSaveDataScript's three mission status strings,
/// one character per mission ('0' open, '1' completed, '2' claimed), the daily one after the day it
/// belongs to ("yyyyMMdd:...").
/// </summary>
public class CSMissionScript : MonoBehaviour
{
	public static CSMissionScript Instance;

	public int m_spendCoinsCount;
	public int m_spendChildhoodCoinsCount;
	public int m_hitObstacleCount;
	public int m_getItemCount;

	protected CSMissionInfo m_tutorialMission;
	protected CSMissionInfo[] m_dailyMissions;
	protected CSMissionInfo[] m_challengeMissions;

	void Awake()
	{
		Instance = this;

		TextAsset file = Resources.Load("Mission", typeof(TextAsset)) as TextAsset;
		Hashtable data = (Hashtable)MiniJSON.jsonDecode(file.text);
		m_tutorialMission = ReadMission((Hashtable)data["Tutorial"]);
		m_dailyMissions = ReadMissions((ArrayList)data["Daily"]);
		m_challengeMissions = ReadMissions((ArrayList)data["Challenge"]);

		// The keys CSSaveDataScript.SaveMissionRecord writes.
		CSSaveDataScript.m_dailyMissionStatus = PlayerPrefs.GetString("CompletedDailyMission", string.Empty);
		CSSaveDataScript.m_tutorialMissionStatus = PlayerPrefs.GetString("CompletedTutorialMission", string.Empty);
		CSSaveDataScript.m_challengeMissionStatus = PlayerPrefs.GetString("CompletedChallengeMission", string.Empty);
		LoadMissionRecordFromServer();
	}

	static CSMissionInfo[] ReadMissions(ArrayList list)
	{
		CSMissionInfo[] missions = new CSMissionInfo[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			missions[i] = ReadMission((Hashtable)list[i]);
		}
		return missions;
	}

	static CSMissionInfo ReadMission(Hashtable row)
	{
		CSMissionInfo mission = new CSMissionInfo();
		mission.m_descript = (string)row["m_descript"];
		mission.m_counter = (CSMissionInfo.COUNTER_TYPE)Enum.Parse(typeof(CSMissionInfo.COUNTER_TYPE), (string)row["m_counter"]);
		mission.m_target = Convert.ToInt32(row["m_target"]);
		mission.m_rewardClass = (MISSION_REWARD)Enum.Parse(typeof(MISSION_REWARD), (string)row["m_rewardClass"]);
		mission.m_rewardEnum = Convert.ToInt32(row["m_rewardEnum"]);
		mission.m_rewardCount = Convert.ToInt32(row["m_rewardCount"]);
		return mission;
	}

	static string Today()
	{
		return DateTime.Now.ToString("yyyyMMdd");
	}

	/// <summary>
	/// Takes the missions' states from CSSaveDataScript's three status strings. A daily record of
	/// another day counts as empty: the daily missions start over each day.
	/// </summary>
	public void LoadMissionRecordFromServer()
	{
		ReadState(m_tutorialMission, CSSaveDataScript.m_tutorialMissionStatus, 0);

		string daily = CSSaveDataScript.m_dailyMissionStatus;
		string day = Today() + ":";
		if (!daily.StartsWith(day))
		{
			daily = day;
		}
		for (int i = 0; i < m_dailyMissions.Length; i++)
		{
			ReadState(m_dailyMissions[i], daily, day.Length + i);
		}

		for (int i = 0; i < m_challengeMissions.Length; i++)
		{
			ReadState(m_challengeMissions[i], CSSaveDataScript.m_challengeMissionStatus, i);
		}
	}

	static void ReadState(CSMissionInfo mission, string record, int index)
	{
		char state = index < record.Length ? record[index] : '0';
		mission.m_completed = state == '1';
		mission.m_obtained = state == '2';
	}

	static char State(CSMissionInfo mission)
	{
		return mission.m_obtained ? '2' : (mission.m_completed ? '1' : '0');
	}

	void SaveMissionRecord()
	{
		CSSaveDataScript.m_tutorialMissionStatus = State(m_tutorialMission).ToString();

		StringBuilder daily = new StringBuilder(Today() + ":");
		foreach (CSMissionInfo mission in m_dailyMissions)
		{
			daily.Append(State(mission));
		}
		CSSaveDataScript.m_dailyMissionStatus = daily.ToString();

		StringBuilder challenge = new StringBuilder();
		foreach (CSMissionInfo mission in m_challengeMissions)
		{
			challenge.Append(State(mission));
		}
		CSSaveDataScript.m_challengeMissionStatus = challenge.ToString();

		CSSaveDataScript.SaveMissionRecord();
	}

	public void CountSpendCoinsRecord(int coins)
	{
		m_spendCoinsCount += coins;
	}

	public void CountSpendChildhoodCoinsRecord(int coins)
	{
		m_spendChildhoodCoinsCount += coins;
	}

	int Counter(CSMissionInfo.COUNTER_TYPE type)
	{
		switch (type)
		{
		case CSMissionInfo.COUNTER_TYPE.SPEND_COINS:
			return m_spendCoinsCount;
		case CSMissionInfo.COUNTER_TYPE.SPEND_CHILDHOOD_COINS:
			return m_spendChildhoodCoinsCount;
		case CSMissionInfo.COUNTER_TYPE.HIT_OBSTACLE:
			return m_hitObstacleCount;
		default:
			return m_getItemCount;
		}
	}

	bool Reach(CSMissionInfo mission)
	{
		if (mission.m_completed || mission.m_obtained || Counter(mission.m_counter) < mission.m_target)
		{
			return false;
		}
		mission.m_completed = true;
		return true;
	}

	/// <summary>
	/// Completes the missions whose counter has reached the target and records them. With notify,
	/// the main menu (when on show) updates its mission badge.
	/// </summary>
	public void UpdateMission(bool notify = true)
	{
		// A new day since the record was written.
		if (!CSSaveDataScript.m_dailyMissionStatus.StartsWith(Today()))
		{
			LoadMissionRecordFromServer();
		}

		bool changed = false;
		// The tutorial mission counts only while it is offered.
		if (HasTutorialMission())
		{
			changed |= Reach(m_tutorialMission);
		}
		else
		{
			m_tutorialMission.m_completed = false;
		}
		foreach (CSMissionInfo mission in m_dailyMissions)
		{
			changed |= Reach(mission);
		}
		foreach (CSMissionInfo mission in m_challengeMissions)
		{
			changed |= Reach(mission);
		}
		if (changed)
		{
			SaveMissionRecord();
		}

		if (notify)
		{
			GameObject mainMenu = GameObject.FindGameObjectWithTag("MainMenu");
			if (mainMenu != null)
			{
				mainMenu.SendMessage("UpdateMissionNotification", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Pays a completed mission's reward, saves it, and retires the mission.
	/// </summary>
	public void ObtainMissionReward(CSMissionInfo mission)
	{
		if (!mission.m_completed)
		{
			return;
		}

		switch (mission.m_rewardClass)
		{
		case MISSION_REWARD.COIN:
			CSSaveDataScript.m_TotalCoins += mission.m_rewardCount;
			CSSaveDataScript.SaveCoins();
			break;
		case MISSION_REWARD.CHILDHOODCOIN:
			CSSaveDataScript.m_TotalChildhoodCoins += mission.m_rewardCount;
			CSSaveDataScript.SaveCoins();
			break;
		case MISSION_REWARD.ITEM:
			CSSaveDataScript.m_ItemSaveArray[mission.m_rewardEnum].m_Count += mission.m_rewardCount;
			CSSaveDataScript.SaveItem();
			break;
		case MISSION_REWARD.BIKINI:
			// -1 is a swimsuit (or swimring) owned for good.
			CSSaveDataScript.m_BikiniSaveArray[mission.m_rewardEnum].m_Count = -1;
			CSSaveDataScript.SaveBikini();
			break;
		case MISSION_REWARD.SWIMRING:
			CSSaveDataScript.m_SwimringSaveArray[mission.m_rewardEnum].m_Count = -1;
			CSSaveDataScript.SaveSwimring();
			break;
		}

		mission.m_completed = false;
		mission.m_obtained = true;
		SaveMissionRecord();
	}

	/// <summary>
	/// Offers the tutorial mission again, unclaimed. At the tutorial's first step it also starts
	/// from nothing; later (the game restarted mid-tutorial) what it reached is kept, so it can
	/// still be claimed.
	/// </summary>
	public void ResetTutorialMission()
	{
		m_tutorialMission.m_obtained = false;
		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST)
		{
			m_tutorialMission.m_completed = false;
		}
		SaveMissionRecord();
	}

	public bool HasTutorialMission()
	{
		return CSSaveDataScript.m_TutorialStep != CSSaveDataScript.TUTORIALSTEP_TYPE.END && !m_tutorialMission.m_obtained;
	}

	public CSMissionInfo GetTutorialMissionInfo()
	{
		return m_tutorialMission;
	}

	public int GetDailyMissionCount()
	{
		return m_dailyMissions.Length;
	}

	public CSMissionInfo GetDailyMissionInfo(int index)
	{
		return m_dailyMissions[index];
	}

	public bool IsDailyMissionValid(int index)
	{
		return !m_dailyMissions[index].m_obtained;
	}

	public int GetChallengeMissionCount()
	{
		return m_challengeMissions.Length;
	}

	public CSMissionInfo GetChallengeMissionInfo(int index)
	{
		return m_challengeMissions[index];
	}

	public bool IsChallengeMissionValid(int index)
	{
		return !m_challengeMissions[index].m_obtained;
	}
}

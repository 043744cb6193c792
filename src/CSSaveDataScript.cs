/*
 * Holds the game's progress, options and shop counts in static fields, fills them from PlayerPrefs
 * at start-up, and keeps them in step with a socket server. Awake allocates every array with
 * default values and hooks the socket events, then Start loads PlayerPrefs into those existing
 * elements, so the arrays must exist before any Load or Save method runs. Each Save method writes
 * PlayerPrefs first and sends an "update" message with short keys only while the socket is
 * connected. The "login" reply handled in OnReceiveData merges server values into the same fields
 * and writes them back to PlayerPrefs. The tutorial step decides which server values are kept and
 * which are reset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class CSSaveDataScript : MonoBehaviour {
	/// <summary>
	/// Progress for one scene. Awake sizes every array to LEVEL_COUNT, and callers index them with
	/// a 1-based level number minus one.
	/// </summary>
	[System.Serializable]
	public class CSThemeSceneSaveData {
		public bool m_IsBuy;
		public bool[] m_LevelUnLock;
		/// <summary>
		/// Lower enum values win: every update keeps the smaller value, and RANK_MAX marks a level
		/// with no rank yet, so any real rank replaces it.
		/// </summary>
		public CSGlobalDefineScript.STARRNAK_TYPE[] m_BestRank;
		public bool[] m_IsFinishFirst;
		public int[] m_BestScore;
		/// <summary>
		/// A value of 0 or below means no time is recorded. Otherwise updates keep the smaller,
		/// faster time.
		/// </summary>
		public float[] m_BestTime;
		public int[] m_BestCombo;
		public int[] m_BestCoin;
	}

	/// <summary>
	/// Mirrored into the "Music Enable", "Sound Enable" and "Accelerometer Enable" PlayerPrefs keys
	/// as 1 or 0 by OptionSave and SettingLoad.
	/// </summary>
	[System.Serializable]
	public class CSOptionSaveData {
		public bool m_MusicOn;
		public bool m_SoundOn;
		public bool m_UseAccelerometer;
	}

	/// <summary>
	/// Owned count for one bikini type. The BIKINI_01 entry is pinned to -1 by LoadBikini,
	/// ClearAllData and the login merge, whatever was stored.
	/// </summary>
	[System.Serializable]
	public class CSBikiniSaveData {
		public int m_Count;
	}

	/// <summary>
	/// The SWIMRING_01 entry is pinned to -1 by LoadSwimring and ClearAllData.
	/// </summary>
	[System.Serializable]
	public class CSSwimringSaveData {
		public int m_Count;
	}

	/// <summary>
	/// Item counts are forced to 0 while the tutorial step is not END, both in LoadItem and in the
	/// login merge.
	/// </summary>
	[System.Serializable]
	public class CSItemSaveData {
		public int m_Count;
	}

	/// <summary>
	/// The ANGEL_01 entry is pinned to -1 by LoadAngel and ClearAllData.
	/// </summary>
	[System.Serializable]
	public class CSAngelSaveData {
		public int m_Count;
	}

	/// <summary>
	/// Two reward flags for one angel and bikini pair. SaveCollect stores each under a key built
	/// from both enum names.
	/// </summary>
	[System.Serializable]
	public class CSCollectRewardSaveData {
		public bool m_SilverRewardGet;
		public bool m_GoldRewardGet;
	}

	/// <summary>
	/// Whatever PlayerPrefs holds, SettingLoad and ClearAllData both leave this as CHINESE.
	/// </summary>
	public static CSGlobalDefineScript.LANGUAGE_TYPE m_Language = CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE;
	/// <summary>
	/// Indexed by (int)SCENE_TYPE, with SCENE_COUNT entries allocated in Awake.
	/// </summary>
	public static CSSaveDataScript.CSThemeSceneSaveData[] m_ThemeSceneSaveData;
	public static CSSaveDataScript.CSOptionSaveData m_OptionSaveData = new CSSaveDataScript.CSOptionSaveData();
	public static CSSaveDataScript.CSItemSaveData[] m_ItemSaveArray;
	public static CSSaveDataScript.CSBikiniSaveData[] m_BikiniSaveArray;
	public static CSSaveDataScript.CSSwimringSaveData[] m_SwimringSaveArray;
	public static CSSaveDataScript.CSAngelSaveData[] m_AngelSaveArray;
	/// <summary>
	/// First index is the angel type and second the bikini type, giving ANGEL_COUNT by BIKINI_COUNT
	/// entries.
	/// </summary>
	public static CSSaveDataScript.CSCollectRewardSaveData[,] m_CollectBikiniRewardArray;

	/// <summary>
	/// Raised after a getTKRank reply is handled. GetSingleRank also raises it directly when it
	/// cannot send a request, so listeners hear back in both cases.
	/// </summary>
	public static event Action m_OnSingleRankBack;

	/// <summary>
	/// Overwritten by the server's "cc" and "gc" values on login and on getCoin, and written back
	/// by SaveCoins.
	/// </summary>
	public static int m_TotalChildhoodCoins = 0;
	public static int m_TotalCoins = 0;
	public static int m_TotalDistance = 0;
	public static float m_TotalTime = 0;
	public static int m_TotalCount = 0;
	/// <summary>
	/// Results of the last run. SceneSave and the login re-upload merge these into the selected
	/// level's best values.
	/// </summary>
	public static int m_GameplayCoins = 0;
	public static int m_GameplayCombo = 0;
	public static int m_GameplayMaxCombo = 0;
	public static int m_GameplayFever = 0;
	public static int m_GameplayScore = 0;
	public static int m_GameplayDistance = 0;
	public static float m_GameplayTime = 0;
	public static int m_GameplayPhotoPluse = 0;
	public static int m_GameplaySceneTotalCoins = 0;
	public static bool m_GameplayUseItem = false;
	public static int m_GameplayReward = 0;
	public static CSGlobalDefineScript.STARRNAK_TYPE m_GameplayRank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR;
	/// <summary>
	/// When true, the next "login" reply re-applies the last run to CSSelectScript.m_SelectScene's
	/// level, adds m_GameplayReward to the coins and saves both. The handler clears the flag first.
	/// </summary>
	public static bool m_ReUploadData = false;

	/// <summary>
	/// Step values are stored as ints in the "TutorialStep" PlayerPrefs key and sent to the server
	/// as "tu". Renumbering them changes what already-saved data means.
	/// </summary>
	public enum TUTORIALSTEP_TYPE {
		PRESS_PLAY_FIRST = 0,
		SELECT_TUTORIAL_THEME = 1,
		VIEW_REFEREE = 2,
		SELECT_TUTORIAL_SCENELV1 = 3,
		PRESS_BIKINISTORE = 4,
		RENT_BIKINI = 5,
		SELECT_BIKINI = 6,
		PRESS_PLAY_BUTTON = 7,
		TUTORIAL_LV1_RUN = 8,
		SELECT_PHOTO = 9,
		PRESS_HOME_BUTTON = 10,
		PRESS_PLAY_SECOND = 11,
		PRESS_MISSION_BUTTON = 12,
		GET_MISSIONREWARD = 13,
		TASK_COLSE = 14,
		SELECT_TUTORIAL_THEME2 = 15,
		TUTORIAL_LV2 = 16,
		BUY_TUTORIALSCENELV2 = 17,
		SELECT_TUTORIALSCENELV2 = 18,
		PRESS_BIKINISTORE2 = 19,
		SELECT_BIKINIFROMTASK = 20,
		PRESS_ITEMSTORE = 21,
		BUY_SPEEDWING = 22,
		PLAY_LV2 = 23,
		TUTORIAL_OVER = 24,
		END = 25,
	};

	public static TUTORIALSTEP_TYPE m_TutorialStep = TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
	/// <summary>
	/// Integer copy of m_TutorialStep. SaveTutorialCompleted refreshes it and sends it as "tu".
	/// </summary>
	public static int m_tutorialCompleted = (int)TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;

	public static bool m_IsTutorialOver = false;

	/// <summary>
	/// Loaded and saved as a group by LoadLoginReward and SaveLoginReward.
	/// </summary>
	public static int m_RewardGroupIndex = 0;
	public static int m_RewardIndex = 0;
	public static string m_RewardDate = string.Empty;

	/// <summary>
	/// One rank per track. getRank fills it from keys "rnk01" upward, and getTKRank replaces a
	/// single entry.
	/// </summary>
	public static int[] m_ScoreRank = new int[CSGlobalDefineScript.TRACK_COUNT];
	public static int m_AnnounceCount = 0;
	public static string m_AnnounceUrl = string.Empty;
	public static string m_CouponUrl = string.Empty;

	public static bool m_fbHasPermission = false;

	/// <summary>
	/// Stored as three separate PlayerPrefs strings, but sent to the server joined with tabs under
	/// "msn", which the login handler splits again in the same order.
	/// </summary>
	public static string m_dailyMissionStatus = string.Empty;
	public static string m_tutorialMissionStatus = string.Empty;
	public static string m_challengeMissionStatus = string.Empty;

	protected void Awake() {
		// A "Tutorial" flag of 1 wins over any saved step and jumps straight to END. Without the
		// flag, the saved "TutorialStep" is used, defaulting to PRESS_PLAY_FIRST.
		Debug.Log("tutorial:" + PlayerPrefs.GetInt("Tutorial") + " step:" + PlayerPrefs.GetInt("TutorialStep"));
		if (PlayerPrefs.GetInt("Tutorial", 0) == 1)
			m_TutorialStep = TUTORIALSTEP_TYPE.END;
		else m_TutorialStep = (TUTORIALSTEP_TYPE)PlayerPrefs.GetInt("TutorialStep", (int)TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST);

		// The step must be set here, before Start runs, because LoadItem, LoadBikini and LoadCoins
		// branch on it.
		m_tutorialCompleted = (int)m_TutorialStep;

		// Every array is created with default elements before Start loads into them. The Load
		// methods only assign into existing elements, so they depend on this allocation.
		m_BikiniSaveArray = new CSSaveDataScript.CSBikiniSaveData[CSGlobalDefineScript.BIKINI_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.BIKINI_COUNT; i++) {
			m_BikiniSaveArray[i] = new CSSaveDataScript.CSBikiniSaveData();
			m_BikiniSaveArray[i].m_Count = 0;
		}

		m_SwimringSaveArray = new CSSaveDataScript.CSSwimringSaveData[CSGlobalDefineScript.SWIMRING_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.SWIMRING_COUNT; i++) {
			m_SwimringSaveArray[i] = new CSSaveDataScript.CSSwimringSaveData();
			m_SwimringSaveArray[i].m_Count = 0;
		}

		m_AngelSaveArray = new CSSaveDataScript.CSAngelSaveData[CSGlobalDefineScript.ANGEL_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			m_AngelSaveArray[i] = new CSSaveDataScript.CSAngelSaveData();
			m_AngelSaveArray[i].m_Count = 0;
		}

		m_ItemSaveArray = new CSSaveDataScript.CSItemSaveData[CSGlobalDefineScript.ITEM_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.ITEM_COUNT; i++) {
			m_ItemSaveArray[i] = new CSSaveDataScript.CSItemSaveData();
			m_ItemSaveArray[i].m_Count = 0;
		}

		// Each scene gets LEVEL_COUNT-sized arrays: all levels locked, unfinished, zero bests, and
		// rank RANK_MAX meaning "no rank".
		m_ThemeSceneSaveData = new CSSaveDataScript.CSThemeSceneSaveData[CSGlobalDefineScript.SCENE_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT; i++) {
			m_ThemeSceneSaveData[i] = new CSSaveDataScript.CSThemeSceneSaveData();
			m_ThemeSceneSaveData[i].m_IsBuy = false;
			m_ThemeSceneSaveData[i].m_LevelUnLock = new bool[CSGlobalDefineScript.LEVEL_COUNT];
			m_ThemeSceneSaveData[i].m_BestRank = new CSGlobalDefineScript.STARRNAK_TYPE[CSGlobalDefineScript.LEVEL_COUNT];
			m_ThemeSceneSaveData[i].m_BestScore = new int[CSGlobalDefineScript.LEVEL_COUNT];
			m_ThemeSceneSaveData[i].m_BestTime = new float[CSGlobalDefineScript.LEVEL_COUNT];
			m_ThemeSceneSaveData[i].m_BestCombo = new int[CSGlobalDefineScript.LEVEL_COUNT];
			m_ThemeSceneSaveData[i].m_BestCoin = new int[CSGlobalDefineScript.LEVEL_COUNT];
			m_ThemeSceneSaveData[i].m_IsFinishFirst = new bool[CSGlobalDefineScript.LEVEL_COUNT];
			for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
				m_ThemeSceneSaveData[i].m_LevelUnLock[j] = false;
				m_ThemeSceneSaveData[i].m_BestRank[j] = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX;
				m_ThemeSceneSaveData[i].m_BestScore[j] = 0;
				m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = false;
				m_ThemeSceneSaveData[i].m_BestTime[j] = 0.0f;
				m_ThemeSceneSaveData[i].m_BestCombo[j] = 0;
				m_ThemeSceneSaveData[i].m_BestCoin[j] = 0;
			}
		}
		// SCENE_SEA and SCENE_TUTORIAL start owned with their first level open. LoadScene, the
		// login merge and ClearAllData set the same four values again, so these two scenes are
		// always available.
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;

		// Collect flags start false for every angel and bikini pair. LoadCollect then replaces
		// them from PlayerPrefs.
		m_CollectBikiniRewardArray = new CSSaveDataScript.CSCollectRewardSaveData[CSGlobalDefineScript.ANGEL_COUNT, CSGlobalDefineScript.BIKINI_COUNT];
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			for (int j = 0; j < CSGlobalDefineScript.BIKINI_COUNT; j++) {
				m_CollectBikiniRewardArray[i, j] = new CSSaveDataScript.CSCollectRewardSaveData();
				m_CollectBikiniRewardArray[i, j].m_GoldRewardGet = false;
				m_CollectBikiniRewardArray[i, j].m_SilverRewardGet = false;
			}
		}

		// The handlers are static. OnDestroy removes exactly these three, so the client stops
		// calling them once this object is gone.
		CSSocketClient.Instance.OnError += OnError;
		CSSocketClient.Instance.OnConnected += OnConnected;
		CSSocketClient.Instance.OnReceiveData += OnReceiveData;
	}

	protected void OnDestroy() {
		CSSocketClient.Instance.OnError -= OnError;
		CSSocketClient.Instance.OnConnected -= OnConnected;
		CSSocketClient.Instance.OnReceiveData -= OnReceiveData;
	}

	// Use this for initialization
	void Start() {
		// SettingLoad runs first so audio is enabled or muted before anything else. The remaining
		// loads read PlayerPrefs into the arrays that Awake allocated.
		SettingLoad();
		LoadScene();
		LoadAngel();
		LoadItem();
		LoadBikini();
		LoadSwimring();
		LoadCoins();
		LoadTutorial();
		LoadLoginReward();
		LoadCollect();
	}

	private static void OnError(CSSocketClient.CSSocketErrorCode code, string message) {
		Debug.Log("error message:" + message);

		GameObject panelObj = null;
		// Unavailable or refused connections tell the tagged connect panel "ConnectFail" if one
		// exists. A broken socket shows a notification instead. OTHER_ERROR only gets the log line
		// above.
		switch (code) {
			case CSSocketClient.CSSocketErrorCode.NETWORK_NOT_AVAILABLE:
			case CSSocketClient.CSSocketErrorCode.CONNECTED_REFUSED:
				panelObj = GameObject.FindGameObjectWithTag("ConnectServerPanel");
				if (panelObj != null) {
					panelObj.SendMessage("ConnectFail", SendMessageOptions.DontRequireReceiver);
				}
			break;
			case CSSocketClient.CSSocketErrorCode.SOCKET_BROKEN:
				panelObj = CSPanelControllerScript.ShowNotification();
				if (panelObj != null) {
					// The notification text comes from string table entry 400.
					panelObj.GetComponent<CSRewardNotificationScript>().m_RewardText = CSStringTableManagerScript.GetString(400);
					panelObj.SendMessage("Show", string.Empty, SendMessageOptions.DontRequireReceiver);
				}
			break;
			case CSSocketClient.CSSocketErrorCode.OTHER_ERROR:
			break;
		}
	}

	private static void OnConnected() {

		// Sends the login request with the device identifier. The server's answer comes back
		// through OnReceiveData as method "login".
		Hashtable data = new Hashtable();
		data.Add("uid", SystemInfo.deviceUniqueIdentifier);
		data.Add("os", 2);

		CSSocketClient.Instance.SendData("login", MiniJSON.jsonEncode(data));

		// DontRequireReceiver keeps SendMessage from logging an error when the panel has no
		// ConnectSucceed handler.
		GameObject panelObj = GameObject.FindGameObjectWithTag("ConnectServerPanel");
		if (panelObj != null) {
			panelObj.SendMessage("ConnectSucceed", SendMessageOptions.DontRequireReceiver);
			Debug.Log("close connect server panel");
		}
	}

	private static void OnReceiveData(string methodName, object paramObj) {
		// Assumes the decoded JSON is a Hashtable; any other type throws here before any branch
		// runs.
		Hashtable jsonObj = (Hashtable)paramObj;
		Debug.Log("method:" + methodName);
		if (jsonObj.ContainsKey("ret")) {
			Debug.Log("ret:" + jsonObj["ret"].ToString());
		}
		//{"ret":0,"cc":123,"gc":1234567}
		if (methodName.Equals("login")) {
			// The server's tutorial step is taken only while the local step is still
			// PRESS_PLAY_FIRST and the server value is nonzero, so local progress is never rolled
			// back. For example, a local PRESS_PLAY_FIRST with "tu":25 becomes END and removes the
			// tutorial panel.
			if (jsonObj.ContainsKey("tu")) {
				if (m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) {// 未玩過教學
					int completed = int.Parse(jsonObj["tu"].ToString());
					if (completed != 0) {
						m_tutorialCompleted = completed;
						m_TutorialStep = (TUTORIALSTEP_TYPE)completed;
						if (m_TutorialStep == TUTORIALSTEP_TYPE.END) {
							CSPanelControllerScript.DestroyTutorialPanel();
						}
					}
				}
			}

			if (jsonObj.ContainsKey("fid")) {
				string fbId = jsonObj["fid"].ToString();
				if (fbId != null && fbId.Length > 0) {
					CSFacebookEventHandler.Instance.m_FbID = fbId;
				}
			}
			if (jsonObj.ContainsKey("cc")) {
				m_TotalChildhoodCoins = int.Parse(jsonObj["cc"].ToString());
			}
			if (jsonObj.ContainsKey("gc")) {
				m_TotalCoins = int.Parse(jsonObj["gc"].ToString());
			}

			// These overrides run after "tu" is applied, so a restored step skips them. A fresh
			// player gets 10 childhood coins and 500 game coins, and a player at PRESS_PLAY_SECOND
			// gets 10 and 300, regardless of the server's "cc" and "gc".
			if (m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) { // 未玩過教學
				m_TotalChildhoodCoins = 10;
				m_TotalCoins = 500;
				CSMissionScript.Instance.ResetTutorialMission();
			} else if (m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND) { // 教學中 
				m_TotalChildhoodCoins = 10;
				m_TotalCoins = 300;
				CSMissionScript.Instance.ResetTutorialMission();
			}


			// Whatever the coins became above is written to the same keys that LoadCoins reads.
			PlayerPrefs.SetInt("Childhood Coin", m_TotalChildhoodCoins);
			PlayerPrefs.SetInt("Game Coin", m_TotalCoins);

			if (jsonObj.ContainsKey("cul")) {
				m_CouponUrl = jsonObj["cul"].ToString() + SystemInfo.deviceUniqueIdentifier; ;
			}

			// Server item counts are used only once the tutorial is finished. Until then, all
			// three items are forced to 0 and saved as 0.
			if (m_TutorialStep == TUTORIALSTEP_TYPE.END) {
				if (jsonObj.ContainsKey("rk")) {
					m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_ROCKET].m_Count = int.Parse(jsonObj["rk"].ToString());
				}

				if (jsonObj.ContainsKey("bu")) {
					m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_BUBBLE].m_Count = int.Parse(jsonObj["bu"].ToString());
				}

				if (jsonObj.ContainsKey("ma")) {
					m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_MAGNET].m_Count = int.Parse(jsonObj["ma"].ToString());
				}
			}
			else {
				m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_ROCKET].m_Count = 0;
				m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_BUBBLE].m_Count = 0;
				m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_MAGNET].m_Count = 0;
			}
			PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.I_ROCKET.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_ROCKET].m_Count);
			PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.I_BUBBLE.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_BUBBLE].m_Count);
			PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.I_MAGNET.ToString(), m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_MAGNET].m_Count);

			// Keys are 1-based with two digits: index 0 reads "cl01" and index 9 reads "cl10". A
			// missing key keeps the count loaded from PlayerPrefs.
			for (int i = 0; i < CSGlobalDefineScript.BIKINI_COUNT; i++) {
				CSGlobalDefineScript.BIKINI_TYPE type = (CSGlobalDefineScript.BIKINI_TYPE)i;
				string key = string.Format("cl{0:00}", (i + 1));
				if (jsonObj.ContainsKey(key)) {
					m_BikiniSaveArray[i].m_Count = int.Parse(jsonObj[key].ToString());
				}
				// Before the tutorial is finished, every bikini count is zeroed even if the server
				// sent one.
				if (m_TutorialStep != TUTORIALSTEP_TYPE.END) {
					m_BikiniSaveArray[i].m_Count = 0;
				}
				// Set on every pass, so the BIKINI_01 entry always ends as -1 before it is saved,
				// overriding any server or zeroed value.
				m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01].m_Count = -1;
				PlayerPrefs.SetInt(type.ToString(), m_BikiniSaveArray[i].m_Count);
			}

			for (int i = 0; i < CSGlobalDefineScript.SWIMRING_COUNT; i++) {
				CSGlobalDefineScript.SWIMRING_TYPE type = (CSGlobalDefineScript.SWIMRING_TYPE)i;
				string key = string.Format("sr{0:00}", (i + 1));
				if (jsonObj.ContainsKey(key)) {
					m_SwimringSaveArray[i].m_Count = int.Parse(jsonObj[key].ToString());
				}
				PlayerPrefs.SetInt(type.ToString(), m_SwimringSaveArray[i].m_Count);
			}

			// "en" and "fi" are flat strings with one '1' or '0' per level, scene after scene, in
			// the same order SaveScene builds them. Both strings must hold at least four times
			// LEVEL_COUNT characters or the indexing below throws.
			if (jsonObj.ContainsKey("en") && jsonObj.ContainsKey("fi")) {
				char[] enAry = jsonObj["en"].ToString().ToCharArray();
				char[] fiAry = jsonObj["fi"].ToString().ToCharArray();
				// Maps the position in the flat strings to a SCENE_TYPE index. The loop bound
				// below must not exceed the four entries listed here.
				int[] sceneType = new int[] { (int)CSGlobalDefineScript.SCENE_TYPE.TAIWAN, (int)CSGlobalDefineScript.SCENE_TYPE.CHIAWU, (int)CSGlobalDefineScript.SCENE_TYPE.GUAM, 
					(int)CSGlobalDefineScript.SCENE_TYPE.HAWAII };

				for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT - 5; i++) {
					for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
						string key = string.Format("sc{0:00}", (i * CSGlobalDefineScript.LEVEL_COUNT + j + 1));
						// With LEVEL_COUNT of 3, for example, i = 1 and j = 1 read character 1*3+1
						// = 4 of each string and score key "sc05". Any character other than '1'
						// counts as locked or unfinished.
						m_ThemeSceneSaveData[sceneType[i]].m_LevelUnLock[j] = enAry[i * CSGlobalDefineScript.LEVEL_COUNT + j].Equals('1');
						m_ThemeSceneSaveData[sceneType[i]].m_IsFinishFirst[j] = fiAry[i * CSGlobalDefineScript.LEVEL_COUNT + j].Equals('1');
						if (jsonObj.ContainsKey(key)) {
							m_ThemeSceneSaveData[sceneType[i]].m_BestScore[j] = int.Parse(jsonObj[key].ToString());
						}
					}
				}

				// Only the first of CHIAWU, GUAM and HAWAII whose first level is open is marked
				// bought, because the branches are chained with else.
				if (m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.CHIAWU].m_LevelUnLock[0]) {
					m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.CHIAWU].m_IsBuy = true;
				}
				else if (m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.GUAM].m_LevelUnLock[0]) {
					m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.GUAM].m_IsBuy = true;
				}
				else if (m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.HAWAII].m_LevelUnLock[0]) {
					m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.HAWAII].m_IsBuy = true;
				}

				// The server strings may have cleared these two scenes' flags, so the defaults are
				// restored here.
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
				m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;
			}

			for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
				CSGlobalDefineScript.ANGEL_TYPE type = (CSGlobalDefineScript.ANGEL_TYPE)i;
				string key = string.Format("ro{0:00}", (i + 1));
				if (jsonObj.ContainsKey(key)) {
					m_AngelSaveArray[i].m_Count = int.Parse(jsonObj[key].ToString());
				}
				PlayerPrefs.SetInt(type.ToString(), m_AngelSaveArray[i].m_Count);
			}


			// Runs after the server values above are merged, so the last run is compared against
			// the server's bests. Unlike SceneSave, it marks the level finished whether or not the
			// run unlocked it.
			if (m_ReUploadData) {
				m_ReUploadData = false;
				CSSaveDataScript.CSThemeSceneSaveData themeData = m_ThemeSceneSaveData[(int)CSSelectScript.m_SelectScene.m_SceneType];
				int levelIndex = CSSelectScript.m_SelectScene.m_SceneLevel - 1;
				themeData.m_IsFinishFirst[levelIndex] = true;
				// Same best-value rules as SceneSave: the shorter recorded time is kept, and
				// larger combo, score and coin values are kept.
				if (themeData.m_BestTime[levelIndex] <= 0.0f || themeData.m_BestTime[levelIndex] > CSSaveDataScript.m_GameplayTime) {
					themeData.m_BestTime[levelIndex] = CSSaveDataScript.m_GameplayTime;
				}
				if (themeData.m_BestCombo[levelIndex] < CSSaveDataScript.m_GameplayMaxCombo) {
					themeData.m_BestCombo[levelIndex] = CSSaveDataScript.m_GameplayMaxCombo;
				}
				if (themeData.m_BestScore[levelIndex] < CSSaveDataScript.m_GameplayScore) {
					themeData.m_BestScore[levelIndex] = CSSaveDataScript.m_GameplayScore;
				}
				if (themeData.m_BestCoin[levelIndex] < CSSaveDataScript.m_GameplayReward) {
					themeData.m_BestCoin[levelIndex] = CSSaveDataScript.m_GameplayReward;
				}
				// A smaller rank value replaces the stored one, so RANK_MAX is beaten by any real
				// rank.
				if (themeData.m_BestRank[levelIndex] > CSSaveDataScript.m_GameplayRank) {
					themeData.m_BestRank[levelIndex] = CSSaveDataScript.m_GameplayRank;
				}
				// The reward is added to the coins taken from the server above, then both coins
				// and scenes are saved and, if connected, sent back.
				m_TotalCoins += m_GameplayReward;
				SaveCoins();
				SaveScene();
			}

			// The mission record is used only when the tutorial is finished. It must split on tabs
			// into at least three parts, in SaveMissionRecord's order, or the indexing throws.
			if (jsonObj.ContainsKey("msn")) {
				if (m_TutorialStep == TUTORIALSTEP_TYPE.END) {
					string record = jsonObj["msn"].ToString();
					if (!string.IsNullOrEmpty(record) && record != string.Empty) {
						string[] recordArray = record.Split('\t');
						if (recordArray != null) {
							m_dailyMissionStatus = recordArray[0];
							m_tutorialMissionStatus = recordArray[1];
							m_challengeMissionStatus = recordArray[2];
							CSMissionScript.Instance.LoadMissionRecordFromServer();
						}
					}
				}
				else {
					// A player still at either play step gets the tutorial missions reset instead
					// of using the server record.
					switch (m_TutorialStep) {
						case TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST:
						case TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND:
						CSMissionScript.Instance.ResetTutorialMission();
						break;
					}
				}
			}
		}
		else if (methodName.Equals("update")) {

		}
		else if (methodName.Equals("getAN")) {
			// Announcement count and URL. The URL gets "1" appended as received.
			if (jsonObj.ContainsKey("cnt")) {
				m_AnnounceCount = int.Parse(jsonObj["cnt"].ToString());
			}

			if (jsonObj.ContainsKey("url")) {
				m_AnnounceUrl = jsonObj["url"].ToString() + "1";
			}
		}
		else if (methodName.Equals("getFS")) {
			// "sc" is a list with one entry per track, each a list of tables holding "fid" and
			// "sc". The track lists are stored in order, so their positions match the track index
			// that getTKRank uses.
			if (jsonObj.ContainsKey("sc")) {
				CSFacebookEventHandler.Instance.m_FriendScoreList.Clear();
				ArrayList scList = (ArrayList)jsonObj["sc"];
				for (int i = 0; i < scList.Count; ++i) {
					ArrayList singleTrackScore = (ArrayList)scList[i];
					for(int j=0; j<singleTrackScore.Count; ++j) {
						Hashtable singleData = (Hashtable)singleTrackScore[j];
						Debug.Log("fid:" + singleData["fid"].ToString()+" , score:"+singleData["sc"].ToString());
					}
					CSFacebookEventHandler.Instance.m_FriendScoreList.Add(singleTrackScore);
				}
			}
			// Called even when the reply had no "sc" key.
			CSFacebookEventHandler.Instance.ChangeWork();
		}
		else if (methodName.Equals("getRank")) {
			// Tracks whose "rnk" key is missing keep their previous rank.
			for (int i = 0; i < CSGlobalDefineScript.TRACK_COUNT; ++i) {
				string key = string.Format("rnk{0:00}", (i + 1));
				if (jsonObj.ContainsKey(key)) {
					m_ScoreRank[i] = int.Parse(jsonObj[key].ToString());
				}
			}
		}
		else if (methodName.Equals("getTKRank")) {
			// Replaces the contents of the stored track list in place, so anything holding that
			// same list sees the new scores. Track indexes past the stored lists or m_ScoreRank
			// are ignored.
			if (jsonObj.ContainsKey("sc") && jsonObj.ContainsKey("tk") && jsonObj.ContainsKey("rnk")) {
				ArrayList trackScore = (ArrayList)jsonObj["sc"];
				int trackIndex = int.Parse(jsonObj["tk"].ToString());
				int rank = int.Parse(jsonObj["rnk"].ToString());
				if (CSFacebookEventHandler.Instance.m_FriendScoreList.Count > trackIndex) {
					ArrayList fsTrackList = CSFacebookEventHandler.Instance.m_FriendScoreList[trackIndex] as ArrayList;
					fsTrackList.Clear();
					Debug.Log("Get Friend Score index = " + trackIndex + ", count = " + fsTrackList.Count);
					for(int i=0; i<trackScore.Count; ++i) {
						fsTrackList.Add(trackScore[i]);
					}
				}
				if (m_ScoreRank.Length > trackIndex) {
					m_ScoreRank[trackIndex] = rank;
				}
			}

			// Fires even if the reply lacked any of the three keys, so a waiting caller is always
			// released.
			if (m_OnSingleRankBack != null) {
				m_OnSingleRankBack();
			}
		}
		else if (methodName.Equals("getCoin")) {
			if (jsonObj.ContainsKey("cc")) {
				m_TotalChildhoodCoins = int.Parse(jsonObj["cc"].ToString());
			}
			if (jsonObj.ContainsKey("gc")) {
				m_TotalCoins = int.Parse(jsonObj["gc"].ToString());
			}
		}
	}

	/// <summary>
	/// Requests ranks for every track. It sends nothing without a Facebook id, and the reply is
	/// handled by the getRank branch.
	/// </summary>
	public static void GetRank() {
		// {"fid":12345,"actk":"xxxxxx"}
		if (CSFacebookEventHandler.Instance.m_FbID == null || CSFacebookEventHandler.Instance.m_FbID.Length == 0)
			return;
		string accessToken = FacebookAndroid.getAccessToken();

		Hashtable data = new Hashtable();
		data.Add("fid", CSFacebookEventHandler.Instance.m_FbID);
		data.Add("actk", accessToken);
		string jsonData = MiniJSON.jsonEncode(data);
		CSSocketClient.Instance.SendData("getRank", jsonData);
	}

	public static void GetSingleRank(int trackIndex) {
		// {"tk":0,"fid":12345,"actk":"xxxxxx"}
		string accessToken = FacebookAndroid.getAccessToken();
		Debug.Log("_fb_access_token Length = " + (accessToken != null ? accessToken.Length : 0));
		// Sends only when connected and holding a non-empty token. Otherwise the callback fires at
		// once, so the caller is not left waiting for a reply that will never come.
		if (CSSocketClient.Instance.Connected() && accessToken != null && accessToken.Length > 0) {
			Hashtable data = new Hashtable();
			data.Add("tk", trackIndex);
			data.Add("fid", CSFacebookEventHandler.Instance.m_FbID);
			data.Add("actk", accessToken);
			string jsonData = MiniJSON.jsonEncode(data);
			CSSocketClient.Instance.SendData("getTKRank", jsonData);
		}
		else {
			if (m_OnSingleRankBack != null) {
				m_OnSingleRankBack();
			}
		}
	}

	/// <summary>
	/// The reply arrives as "getAN" and sets m_AnnounceCount and m_AnnounceUrl.
	/// </summary>
	public static void GetAnnounce() {
		Hashtable data = new Hashtable();
		data.Add("gid", "1");
		string jsonData = MiniJSON.jsonEncode(data);
		CSSocketClient.Instance.SendData("getAN", jsonData);
	}

	/// <summary>
	/// Missing keys default to music on, sound on and accelerometer off. Any stored value other
	/// than 1 counts as off.
	/// </summary>
	public static void SettingLoad() {
		int isMusicOn = PlayerPrefs.GetInt("Music Enable", 1);
		if (isMusicOn == 1) {
			CSAudioManager.EnableMusic(true);
			m_OptionSaveData.m_MusicOn = true;
		}
		else {
			CSAudioManager.EnableMusic(false);
			m_OptionSaveData.m_MusicOn = false;
		}

		int isSoundOn = PlayerPrefs.GetInt("Sound Enable", 1);
		if (isSoundOn == 1) {
			CSAudioManager.EnableSound(true);
			m_OptionSaveData.m_SoundOn = true;
		}
		else {
			CSAudioManager.EnableSound(false);
			m_OptionSaveData.m_SoundOn = false;
		}

		int isAccelerometer = PlayerPrefs.GetInt("Accelerometer Enable", 0);
		if (isAccelerometer == 1) {
			m_OptionSaveData.m_UseAccelerometer = true;
		}
		else {
			m_OptionSaveData.m_UseAccelerometer = false;
		}

		// The stored language is read, but the next line sets CHINESE regardless.
		m_Language = (CSGlobalDefineScript.LANGUAGE_TYPE)PlayerPrefs.GetInt("Language", (int)m_Language);
		m_Language = CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE;

		// In the editor the accelerometer option is forced on, whatever was saved.
		if (Application.isEditor == true) {
			m_OptionSaveData.m_UseAccelerometer = true;
		}
	}

	/// <summary>
	/// Writes the same keys that SettingLoad reads, storing true as 1 and false as 0.
	/// </summary>
	public static void OptionSave() {
		if (m_OptionSaveData.m_MusicOn) {
			PlayerPrefs.SetInt("Music Enable", 1);
		}
		else {
			PlayerPrefs.SetInt("Music Enable", 0);
		}

		if (m_OptionSaveData.m_SoundOn) {
			PlayerPrefs.SetInt("Sound Enable", 1);
		}
		else {
			PlayerPrefs.SetInt("Sound Enable", 0);
		}

		if (m_OptionSaveData.m_UseAccelerometer) {
			PlayerPrefs.SetInt("Accelerometer Enable", 1);
		}
		else {
			PlayerPrefs.SetInt("Accelerometer Enable", 0);
		}

		PlayerPrefs.SetInt("Language", (int)m_Language);
	}

	public static void SceneLoad() {

	}

	/// <summary>
	/// Records the last run (the m_Gameplay values) for a level (1-based, as m_SceneLevel) by the
	/// rules of the login merge above, then saves the scenes. unlock: the run reached the finish, so
	/// the level counts as finished (m_IsFinishFirst), which opens the levels that wait on it.
	/// </summary>
	public static void SceneSave(CSGlobalDefineScript.SCENE_TYPE type, bool unlock, int level) {
		// The level is 1-based, so level 1 maps to array index 0. A level of 0 or above
		// LEVEL_COUNT throws.
		CSSaveDataScript.CSThemeSceneSaveData themeData = m_ThemeSceneSaveData[(int)type];
		int levelIndex = level - 1;
		// Only a run that passes unlock marks the level finished, and a later failed run never
		// clears the mark.
		if (unlock) {
			themeData.m_IsFinishFirst[levelIndex] = true;
		}
		// A stored time of 0 or below means none yet, so the first time is always taken. After
		// that, only a smaller time replaces it, for example 42.5 replacing 50.0 but not 61.0.
		if (themeData.m_BestTime[levelIndex] <= 0.0f || themeData.m_BestTime[levelIndex] > m_GameplayTime) {
			themeData.m_BestTime[levelIndex] = m_GameplayTime;
		}
		// Combo, score and coin each keep the larger of the stored and new values independently,
		// so the bests may come from different runs.
		themeData.m_BestCombo[levelIndex] = Math.Max(themeData.m_BestCombo[levelIndex], m_GameplayMaxCombo);
		themeData.m_BestScore[levelIndex] = Math.Max(themeData.m_BestScore[levelIndex], m_GameplayScore);
		themeData.m_BestCoin[levelIndex] = Math.Max(themeData.m_BestCoin[levelIndex], m_GameplayReward);
		if (themeData.m_BestRank[levelIndex] > m_GameplayRank) {
			themeData.m_BestRank[levelIndex] = m_GameplayRank;
		}
		// Saves every scene, not just this one, and sends the server update if connected.
		SaveScene();
	}

	public static bool IsSceneUnlock(CSGlobalDefineScript.SCENE_TYPE type) {
		return false;
	}

	public static int GetSceneLevel(CSGlobalDefineScript.SCENE_TYPE type) {
		return 0;
	}

	public static string GetSceneDesc(CSGlobalDefineScript.SCENE_TYPE type) {
		return string.Empty;
	}

	public static float GetSceneBestTime(CSGlobalDefineScript.SCENE_TYPE type) {
		return 0.0f;
	}

	/// <summary>
	/// PlayerPrefs keys are the ITEM_TYPE names. The server receives only the rocket, bubble and
	/// magnet counts.
	/// </summary>
	public static void SaveItem() {
		for (int i = 0; i < CSGlobalDefineScript.ITEM_COUNT; i++) {
			CSGlobalDefineScript.ITEM_TYPE type = (CSGlobalDefineScript.ITEM_TYPE)i;
			PlayerPrefs.SetInt(type.ToString(), m_ItemSaveArray[i].m_Count);
		}
		if (CSSocketClient.Instance.Connected()) {
			Hashtable data = new Hashtable();

			data.Add("rk", m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_ROCKET].m_Count);
			data.Add("bu", m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_BUBBLE].m_Count);
			data.Add("ma", m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.I_MAGNET].m_Count);
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Before the tutorial ends, every item reads as 0 whatever is stored. PlayerPrefs itself is
	/// left unchanged.
	/// </summary>
	public static void LoadItem() {
		for (int i = 0; i < CSGlobalDefineScript.ITEM_COUNT; i++) {
			if (m_TutorialStep != TUTORIALSTEP_TYPE.END) {
				m_ItemSaveArray[i].m_Count = 0;
			}
			else {
				CSGlobalDefineScript.ITEM_TYPE type = (CSGlobalDefineScript.ITEM_TYPE)i;
				m_ItemSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
			}
		}
	}

	/// <summary>
	/// Uses the same "Childhood Coin" and "Game Coin" keys as LoadCoins and the login merge.
	/// </summary>
	public static void SaveCoins() {
		PlayerPrefs.SetInt("Childhood Coin", m_TotalChildhoodCoins);
		PlayerPrefs.SetInt("Game Coin", m_TotalCoins);
		if (CSSocketClient.Instance.Connected()) {
			//{"cc":123,gc":1234567}
			Hashtable data = new Hashtable();
			data.Add("cc", m_TotalChildhoodCoins);
			data.Add("gc", m_TotalCoins);
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// 666666666 is only the value returned when a key is missing. The tutorial overrides below
	/// replace the loaded totals for the first two play steps.
	/// </summary>
	public static void LoadCoins() {
		m_TotalChildhoodCoins = PlayerPrefs.GetInt("Childhood Coin", 666666666);
		m_TotalCoins = PlayerPrefs.GetInt("Game Coin", 666666666);
		if (m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST) { // 未玩過教學
			m_TotalChildhoodCoins = 10;
			m_TotalCoins = 500;
		} else if (m_TutorialStep == TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND) { // 教學中 
			m_TotalChildhoodCoins = 10;
			m_TotalCoins = 300;
		}
		
	}

	/// <summary>
	/// Local keys are BIKINI_TYPE names, and the server keys run from "cl01" up, so index 0 goes
	/// out as "cl01".
	/// </summary>
	public static void SaveBikini() {
		for (int i = 0; i < CSGlobalDefineScript.BIKINI_COUNT; i++) {
			CSGlobalDefineScript.BIKINI_TYPE type = (CSGlobalDefineScript.BIKINI_TYPE)i;
			PlayerPrefs.SetInt(type.ToString(), m_BikiniSaveArray[i].m_Count);
		}

		if (CSSocketClient.Instance.Connected()) {
			Hashtable data = new Hashtable();
			for (int i = 0; i < CSGlobalDefineScript.BIKINI_COUNT; i++) {
				string key = string.Format("cl{0:00}", (i + 1));
				data.Add(key, m_BikiniSaveArray[i].m_Count);
			}
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Counts load only after the tutorial is finished. BIKINI_01 is then set to -1 whatever was
	/// loaded.
	/// </summary>
	public static void LoadBikini() {
		for (int i = 0; i < CSGlobalDefineScript.BIKINI_COUNT; i++) {
			if (m_TutorialStep != TUTORIALSTEP_TYPE.END) {
				m_BikiniSaveArray[i].m_Count = 0;
			}
			else {
				CSGlobalDefineScript.BIKINI_TYPE type = (CSGlobalDefineScript.BIKINI_TYPE)i;
				m_BikiniSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
			}
		}
		m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01].m_Count = -1;
	}

	public static void SaveSwimring() {
		for (int i = 0; i < CSGlobalDefineScript.SWIMRING_COUNT; i++) {
			CSGlobalDefineScript.SWIMRING_TYPE type = (CSGlobalDefineScript.SWIMRING_TYPE)i;
			PlayerPrefs.SetInt(type.ToString(), m_SwimringSaveArray[i].m_Count);
		}
		if (CSSocketClient.Instance.Connected()) {
			Hashtable data = new Hashtable();
			for (int i = 0; i < CSGlobalDefineScript.SWIMRING_COUNT; i++) {
				string key = string.Format("sr{0:00}", (i + 1));
				data.Add(key, m_SwimringSaveArray[i].m_Count);
			}
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Unlike bikinis and items, swimring counts load regardless of the tutorial step. SWIMRING_01
	/// is then pinned to -1.
	/// </summary>
	public static void LoadSwimring() {
		for (int i = 0; i < CSGlobalDefineScript.SWIMRING_COUNT; i++) {
			CSGlobalDefineScript.SWIMRING_TYPE type = (CSGlobalDefineScript.SWIMRING_TYPE)i;
			m_SwimringSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
		}
		m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01].m_Count = -1;
	}

	public static void SaveAngel() {
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			CSGlobalDefineScript.ANGEL_TYPE type = (CSGlobalDefineScript.ANGEL_TYPE)i;
			PlayerPrefs.SetInt(type.ToString(), m_AngelSaveArray[i].m_Count);
		}
		if (CSSocketClient.Instance.Connected()) {
			Hashtable data = new Hashtable();
			for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
				string key = string.Format("ro{0:00}", (i + 1));
				data.Add(key, m_AngelSaveArray[i].m_Count);
			}
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Angel counts also ignore the tutorial step, and ANGEL_01 is pinned to -1 after loading.
	/// </summary>
	public static void LoadAngel() {
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			CSGlobalDefineScript.ANGEL_TYPE type = (CSGlobalDefineScript.ANGEL_TYPE)i;
			m_AngelSaveArray[i].m_Count = PlayerPrefs.GetInt(type.ToString(), 0);
		}
		m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01].m_Count = -1;
	}

	/// <summary>
	/// Local keys combine the enum name, a field word and the 0-based level index; for example,
	/// level 1 of TAIWAN stores its score under "TAIWANScore0". LoadScene reads the same names.
	/// </summary>
	public static void SaveScene() {
		for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT; i++) {
			CSGlobalDefineScript.SCENE_TYPE type = (CSGlobalDefineScript.SCENE_TYPE)i;
			if (m_ThemeSceneSaveData[i].m_IsBuy) {
				PlayerPrefs.SetInt(type.ToString(), 1);
			}
			else {
				PlayerPrefs.SetInt(type.ToString(), 0);
			}

			for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
				PlayerPrefs.SetInt(type.ToString() + "Rank" + j.ToString(), (int)m_ThemeSceneSaveData[i].m_BestRank[j]);
				PlayerPrefs.SetInt(type.ToString() + "Score" + j.ToString(), m_ThemeSceneSaveData[i].m_BestScore[j]);
				PlayerPrefs.SetFloat(type.ToString() + "Time" + j.ToString(), m_ThemeSceneSaveData[i].m_BestTime[j]);
				PlayerPrefs.SetInt(type.ToString() + "Coin" + j.ToString(), m_ThemeSceneSaveData[i].m_BestCoin[j]);
				PlayerPrefs.SetInt(type.ToString() + "Combo" + j.ToString(), m_ThemeSceneSaveData[i].m_BestCombo[j]);
				if (m_ThemeSceneSaveData[i].m_IsFinishFirst[j]) {
					PlayerPrefs.SetInt(type.ToString() + "Finish" + j.ToString(), 1);
				}
				else {
					PlayerPrefs.SetInt(type.ToString() + "Finish" + j.ToString(), 0);
				}
				if (m_ThemeSceneSaveData[i].m_LevelUnLock[j]) {
					PlayerPrefs.SetInt(type.ToString() + "LevelUnlock" + j.ToString(), 1);
				}
				else {
					PlayerPrefs.SetInt(type.ToString() + "LevelUnlock" + j.ToString(), 0);
				}
			}
		}

		// Only the four scenes in sceneType go to the server, flattened in the same
		// scene-then-level order the login handler reads back.
		if (CSSocketClient.Instance.Connected()) {
			//{"en":"10001000000","fi":"UXX.....", "sc01":999}
			Hashtable data = new Hashtable();
			int[] sceneType = new int[] { (int)CSGlobalDefineScript.SCENE_TYPE.TAIWAN, (int)CSGlobalDefineScript.SCENE_TYPE.CHIAWU, (int)CSGlobalDefineScript.SCENE_TYPE.GUAM, 
					(int)CSGlobalDefineScript.SCENE_TYPE.HAWAII };
			string enData = string.Empty;
			// Each bit string gets one character per level. With LEVEL_COUNT of 3, four scenes
			// make 12 characters, and score keys run "sc01" to "sc12".
			for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT - 5; i++) {
				for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
					string tmp = m_ThemeSceneSaveData[sceneType[i]].m_LevelUnLock[j] ? "1" : "0";
					enData = enData + tmp;
				}
			}
			data.Add("en", enData);
			string fiData = string.Empty;
			for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT - 5; i++) {
				for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
					string tmp = m_ThemeSceneSaveData[sceneType[i]].m_IsFinishFirst[j] ? "1" : "0";
					fiData = fiData + tmp;
				}
			}
			data.Add("fi", fiData);
			for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT - 5; i++) {
				for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
					int score = m_ThemeSceneSaveData[sceneType[i]].m_BestScore[j];
					string key = string.Format("sc{0:00}", (i * CSGlobalDefineScript.LEVEL_COUNT + j + 1));
					data.Add(key, score);
				}
			}
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Missing keys give unbought, locked, unfinished levels with RANK_MAX and zero bests. Any
	/// stored flag other than 1 counts as false.
	/// </summary>
	public static void LoadScene() {
		for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT; i++) {
			CSGlobalDefineScript.SCENE_TYPE type = (CSGlobalDefineScript.SCENE_TYPE)i;
			int nValue = PlayerPrefs.GetInt(type.ToString(), 0);
			if (nValue == 1) {
				m_ThemeSceneSaveData[i].m_IsBuy = true;
			}
			else {
				m_ThemeSceneSaveData[i].m_IsBuy = false;
			}

			for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
				m_ThemeSceneSaveData[i].m_BestRank[j] = (CSGlobalDefineScript.STARRNAK_TYPE)PlayerPrefs.GetInt(type.ToString() + "Rank" + j.ToString(), (int)CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX);
				m_ThemeSceneSaveData[i].m_BestScore[j] = PlayerPrefs.GetInt(type.ToString() + "Score" + j.ToString(), 0);
				m_ThemeSceneSaveData[i].m_BestTime[j] = PlayerPrefs.GetFloat(type.ToString() + "Time" + j.ToString(), 0.0f);
				m_ThemeSceneSaveData[i].m_BestCoin[j] = PlayerPrefs.GetInt(type.ToString() + "Coin" + j.ToString(), 0);
				m_ThemeSceneSaveData[i].m_BestCombo[j] = PlayerPrefs.GetInt(type.ToString() + "Combo" + j.ToString(), 0);
				nValue = PlayerPrefs.GetInt(type.ToString() + "Finish" + j.ToString(), 0);
				if (nValue == 1) {
					m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = true;
				}
				else {
					m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = false;
				}
				nValue = PlayerPrefs.GetInt(type.ToString() + "LevelUnlock" + j.ToString(), 0);
				if (nValue == 1) {
					m_ThemeSceneSaveData[i].m_LevelUnLock[j] = true;
				}
				else {
					m_ThemeSceneSaveData[i].m_LevelUnLock[j] = false;
				}
			}
		}

		// Reapplied after loading, so saved data can never lock these two scenes' first levels.
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;
	}

	/// <summary>
	/// PlayerPrefs keeps the three records separately, while the server gets them in one tab-joined
	/// "msn" string that the login handler splits again.
	/// </summary>
	public static void SaveMissionRecord() {
		PlayerPrefs.SetString("CompletedDailyMission", m_dailyMissionStatus);
		PlayerPrefs.SetString("CompletedTutorialMission", m_tutorialMissionStatus);
		PlayerPrefs.SetString("CompletedChallengeMission", m_challengeMissionStatus);

		if (CSSocketClient.Instance.Connected()) {
			Hashtable data = new Hashtable();
			data.Add("msn", m_dailyMissionStatus + "\t" + m_tutorialMissionStatus + "\t" + m_challengeMissionStatus);
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Resets progress, shop counts, options, tutorial step and collect flags to the same defaults
	/// Awake uses, then saves all of them. It does not touch the coin totals, the login reward data
	/// or the mission strings.
	/// </summary>
	public static void ClearAllData() {
		for (int i = 0; i < CSGlobalDefineScript.BIKINI_COUNT; i++) {
			m_BikiniSaveArray[i].m_Count = 0;
		}
		m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01].m_Count = -1;

		for (int i = 0; i < CSGlobalDefineScript.SWIMRING_COUNT; i++) {
			m_SwimringSaveArray[i].m_Count = 0;
		}
		m_SwimringSaveArray[(int)CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01].m_Count = -1;

		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			m_AngelSaveArray[i].m_Count = 0;
		}
		m_AngelSaveArray[(int)CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01].m_Count = -1;

		for (int i = 0; i < CSGlobalDefineScript.ITEM_COUNT; i++) {
			m_ItemSaveArray[i].m_Count = 0;
		}

		for (int i = 0; i < CSGlobalDefineScript.SCENE_COUNT; i++) {
			m_ThemeSceneSaveData[i].m_IsBuy = false;
			for (int j = 0; j < CSGlobalDefineScript.LEVEL_COUNT; j++) {
				m_ThemeSceneSaveData[i].m_LevelUnLock[j] = false;
				m_ThemeSceneSaveData[i].m_BestRank[j] = CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX;
				m_ThemeSceneSaveData[i].m_BestScore[j] = 0;
				m_ThemeSceneSaveData[i].m_IsFinishFirst[j] = false;
				m_ThemeSceneSaveData[i].m_BestTime[j] = 0.0f;
				m_ThemeSceneSaveData[i].m_BestCombo[j] = 0;
				m_ThemeSceneSaveData[i].m_BestCoin[j] = 0;
			}
		}
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA].m_LevelUnLock[0] = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_IsBuy = true;
		m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL].m_LevelUnLock[0] = true;

		m_OptionSaveData.m_MusicOn = true;
		m_OptionSaveData.m_SoundOn = true;
		m_OptionSaveData.m_UseAccelerometer = false;
		// Matches SettingLoad, which also ends with CHINESE.
		m_Language = CSGlobalDefineScript.LANGUAGE_TYPE.CHINESE;

		m_TutorialStep = TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
		m_tutorialCompleted = (int)m_TutorialStep;

		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			for (int j = 0; j < CSGlobalDefineScript.BIKINI_COUNT; j++) {
				m_CollectBikiniRewardArray[i, j].m_GoldRewardGet = false;
				m_CollectBikiniRewardArray[i, j].m_SilverRewardGet = false;
			}
		}

		m_TutorialStep = TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
		m_tutorialCompleted = (int)TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;

		// The fields are reset before these calls, so every save writes the defaults.
		// SaveStepTutorial also sends "tu" as PRESS_PLAY_FIRST's value when connected.
		SaveScene();
		SaveBikini();
		SaveAngel();
		SaveSwimring();
		SaveItem();
		OptionSave();
		SaveStepTutorial();
		SaveCollect();

		// Clearing the "Tutorial" flag means the next Awake reads the saved step instead of
		// jumping to END.
		m_IsTutorialOver = false;
		PlayerPrefs.SetInt("Tutorial", 0);
	}

	/// <summary>
	/// Reads the same "Tutorial" flag that Awake checks, treating only 1 as finished.
	/// </summary>
	public static void LoadTutorial() {
		int tutorial = PlayerPrefs.GetInt("Tutorial", 0);
		if (tutorial == 1) {
			m_IsTutorialOver = true;
		}
		else {
			m_IsTutorialOver = false;
		}
	}

	/// <summary>
	/// Setting the flag makes every later Awake start at END, whatever "TutorialStep" holds.
	/// </summary>
	public static void SaveTutorial() {
		m_IsTutorialOver = true;
		PlayerPrefs.SetInt("Tutorial", 1);
	}

	public static void LoadLoginReward() {
		m_RewardGroupIndex = PlayerPrefs.GetInt("LoginRewardGroup", 0);
		m_RewardIndex = PlayerPrefs.GetInt("LoginReward", 0);
		m_RewardDate = PlayerPrefs.GetString("LoginRewardDate", string.Empty);
	}

	/// <summary>
	/// The date is stored as DateTime.Now.Ticks in text, counted in 100-nanosecond units, and is
	/// stamped at each save.
	/// </summary>
	public static void SaveLoginReward() {
		m_RewardDate = DateTime.Now.Ticks.ToString();
		PlayerPrefs.SetInt("LoginRewardGroup", m_RewardGroupIndex);
		PlayerPrefs.SetInt("LoginReward", m_RewardIndex);
		PlayerPrefs.SetString("LoginRewardDate", m_RewardDate);
	}

	/// <summary>
	/// Stores the step locally, then refreshes and sends m_tutorialCompleted to the server if
	/// connected.
	/// </summary>
	public static void SaveStepTutorial() {
		PlayerPrefs.SetInt("TutorialStep", (int)m_TutorialStep);
		SaveTutorialCompleted();
	}

	/// <summary>
	/// The server receives this value as "tu", which the login handler applies only to a player
	/// still at PRESS_PLAY_FIRST.
	/// </summary>
	public static void SaveTutorialCompleted() {
		m_tutorialCompleted = (int)m_TutorialStep;
		if (CSSocketClient.Instance.Connected()) {
			Hashtable data = new Hashtable();
			data.Add("tu", m_tutorialCompleted);
			string jsonData = MiniJSON.jsonEncode(data);

			CSSocketClient.Instance.SendData("update", jsonData);
		}
	}

	/// <summary>
	/// Keys join the angel name, bikini name and reward kind, for example
	/// "ANGEL_01BIKINI_01CollectGoldReward". Nothing is sent to the server.
	/// </summary>
	public static void SaveCollect() {
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			for (int j = 0; j < CSGlobalDefineScript.BIKINI_COUNT; j++) {
				CSGlobalDefineScript.ANGEL_TYPE angelType = (CSGlobalDefineScript.ANGEL_TYPE)i;
				CSGlobalDefineScript.BIKINI_TYPE bikiniType = (CSGlobalDefineScript.BIKINI_TYPE)j;

				if (m_CollectBikiniRewardArray[i, j].m_GoldRewardGet) {
					PlayerPrefs.SetInt(angelType.ToString() + bikiniType.ToString() + "CollectGoldReward", 1);
				}
				else {
					PlayerPrefs.SetInt(angelType.ToString() + bikiniType.ToString() + "CollectGoldReward", 0);
				}
				if (m_CollectBikiniRewardArray[i, j].m_SilverRewardGet) {
					PlayerPrefs.SetInt(angelType.ToString() + bikiniType.ToString() + "CollectSilverReward", 1);
				}
				else {
					PlayerPrefs.SetInt(angelType.ToString() + bikiniType.ToString() + "CollectSilverReward", 0);
				}
			}
		}
	}

	/// <summary>
	/// Reads the keys SaveCollect writes. Missing keys or any value other than 1 leave the flag
	/// false.
	/// </summary>
	public static void LoadCollect() {
		for (int i = 0; i < CSGlobalDefineScript.ANGEL_COUNT; i++) {
			for (int j = 0; j < CSGlobalDefineScript.BIKINI_COUNT; j++) {
				CSGlobalDefineScript.ANGEL_TYPE angelType = (CSGlobalDefineScript.ANGEL_TYPE)i;
				CSGlobalDefineScript.BIKINI_TYPE bikiniType = (CSGlobalDefineScript.BIKINI_TYPE)j;
				int nValue = PlayerPrefs.GetInt(angelType.ToString() + bikiniType.ToString() + "CollectGoldReward", 0);
				if (nValue == 1) {
					m_CollectBikiniRewardArray[i, j].m_GoldRewardGet = true;
				} else {
					m_CollectBikiniRewardArray[i, j].m_GoldRewardGet = false;
				}
				nValue = PlayerPrefs.GetInt(angelType.ToString() + bikiniType.ToString() + "CollectSilverReward", 0);
				if (nValue == 1) {
					m_CollectBikiniRewardArray[i, j].m_SilverRewardGet = true;
				}
				else {
					m_CollectBikiniRewardArray[i, j].m_SilverRewardGet = false;
				}
			}
		}
	}
}

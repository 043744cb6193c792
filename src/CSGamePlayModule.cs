using UnityEngine;
using System.Collections;

/// <summary>
/// The game-play module (module 2). Entering it puts the stage CSModuleSystemInterface.m_Stage into
/// the scene, places the player at its start, shows the HUD and sets off the slide. A finish
/// (SlidingFinish, sent by the finish line) records the run for the selected level, then shows the
/// photo select screen (Resources "UI/SelectPhoto") and, once a photo is chosen, the results
/// (Resources "UI/Result"). A slide that failed after the tutorial goes on to the fail module once
/// time has stopped; a failed run's stage stays under the fail panel, and the fail module takes it out.
/// </summary>
public class CSGamePlayModule : CSModuleBaseScript
{
	public enum PLAY_TYPE
	{
		READY,
		SLIDING,
		FINISH,
	}

	/// <summary>
	/// Seconds from the finish to the photo select screen.
	/// </summary>
	public float m_PhotoDelay = 1.0f;
	/// <summary>
	/// The photo bonus, per star of the photo, for the photo the referee prefers.
	/// </summary>
	public int m_PhotoBonus = 100;

	protected PLAY_TYPE m_PlayType = PLAY_TYPE.READY;

	protected CSSceneManagerScript m_SceneManager;
	protected CSSlidingScript m_Sliding;
	protected CSBuffScript m_Buff;
	protected CSCheckOutOfBoundsScript m_OutOfBounds;
	protected CSAngelScript m_Angel;
	protected CSFollowCameraScript m_Camera;

	protected GameObject m_HUD;
	protected GameObject m_SelectPhoto;
	protected GameObject m_Result;

	public PLAY_TYPE PlayType
	{
		get { return m_PlayType; }
	}

	override public void Initial()
	{
		m_SceneManager = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<CSSceneManagerScript>();
		GameObject player = GameObject.FindGameObjectWithTag("GamePlayer");
		m_Sliding = player.GetComponent<CSSlidingScript>();
		m_Buff = player.GetComponent<CSBuffScript>();
		m_OutOfBounds = player.GetComponent<CSCheckOutOfBoundsScript>();
		m_Angel = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
		m_Camera = Camera.mainCamera.GetComponent<CSFollowCameraScript>();

		// A run entered again after a stop starts in normal time.
		Time.timeScale = 1.0f;

		m_SceneManager.LoadScene(CSModuleSystemInterface.Instance.m_Stage);
		Transform start = m_SceneManager.StartPoint();
		player.transform.position = start.position;
		player.transform.rotation = start.rotation;
		m_Buff.ClearBuff();

		CSSaveDataScript.m_GameplayCoins = 0;
		CSSaveDataScript.m_GameplayCombo = 0;
		CSSaveDataScript.m_GameplayMaxCombo = 0;
		CSSaveDataScript.m_GameplayFever = 0;
		CSSaveDataScript.m_GameplayScore = 0;
		CSSaveDataScript.m_GameplayDistance = 0;
		CSSaveDataScript.m_GameplayTime = 0.0f;
		CSSaveDataScript.m_GameplayPhotoPluse = 0;
		CSSaveDataScript.m_GameplayUseItem = false;
		CSSaveDataScript.m_GameplayReward = 0;
		CSSaveDataScript.m_GameplayRank = CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR;
		CSSaveDataScript.m_GameplaySceneTotalCoins = m_SceneManager.CountGold();

		m_HUD = CreateUI("UI/HUD");
		m_HUD.GetComponent<CSHUDScript>().Initial();

		m_PlayType = PLAY_TYPE.READY;
	}

	override public void Destroy()
	{
		if (!m_Sliding.IsFailed)
		{
			m_SceneManager.DestroyScene();
		}
	}

	override public void DoFirstRun()
	{
		m_Angel.ReadyToFly();
		m_Angel.StartSliding(false);
		m_Camera.Mode = CSFollowCameraScript.MODE.FOLLOW;

		m_Sliding.StartSlide();
		m_OutOfBounds.Enable();
		m_PlayType = PLAY_TYPE.SLIDING;
	}

	override public void DoLastRun()
	{
		StopAllCoroutines();
		m_OutOfBounds.Disable();
		m_Sliding.Stop();
		m_Buff.ClearBuff();

		DestroyUI(m_HUD);
		DestroyUI(m_SelectPhoto);
		DestroyUI(m_Result);
		m_HUD = m_SelectPhoto = m_Result = null;
	}

	override public void DoRun()
	{
		if (m_PlayType != PLAY_TYPE.SLIDING)
		{
			return;
		}

		if (!m_Sliding.IsFailed)
		{
			CSSaveDataScript.m_GameplayTime += Time.deltaTime;
		}
		// After the tutorial a failed slide stops time (CSCheckOutOfBoundsScript); then the fail
		// screen takes over.
		else if (Time.timeScale == 0.0f)
		{
			CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.FAIL_MODULE);
		}
	}

	/// <summary>
	/// The finish line was crossed: the slide ends, the run is recorded for the selected level
	/// (CSSaveDataScript.SceneSave keeps the best values), the coins earned are added and saved, and
	/// the photo select screen follows. Offline, m_ReUploadData keeps the run for the next login.
	/// </summary>
	void SlidingFinish()
	{
		if (m_PlayType != PLAY_TYPE.SLIDING)
		{
			return;
		}
		m_PlayType = PLAY_TYPE.FINISH;

		m_OutOfBounds.Disable();
		m_Sliding.Stop();
		m_Buff.ClearBuff();
		m_Angel.PlaySelectPose(false);
		m_Camera.Mode = CSFollowCameraScript.MODE.READY;

		CSSaveDataScript.m_GameplayRank = RunRank();
		CSSaveDataScript.m_GameplayReward = CSSaveDataScript.m_GameplayCoins;
		CSSaveDataScript.SceneSave(CSSelectScript.m_SelectScene.m_SceneType, true, CSSelectScript.m_SelectScene.m_SceneLevel);
		CSSaveDataScript.m_TotalCoins += CSSaveDataScript.m_GameplayReward;
		CSSaveDataScript.SaveCoins();
		if (!CSSocketClient.Instance.Connected())
		{
			CSSaveDataScript.m_ReUploadData = true;
		}

		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN)
		{
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO;
			CSSaveDataScript.SaveStepTutorial();
		}

		StartCoroutine(ShowSelectPhoto());
	}

	/// <summary>
	/// Stars by the share of the stage's gold collected: 80% or more three, 50% or more two.
	/// </summary>
	protected CSGlobalDefineScript.STARRNAK_TYPE RunRank()
	{
		int total = CSSaveDataScript.m_GameplaySceneTotalCoins;
		if (total <= 0 || CSSaveDataScript.m_GameplayCoins * 10 >= total * 8)
		{
			return CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR;
		}
		if (CSSaveDataScript.m_GameplayCoins * 2 >= total)
		{
			return CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR;
		}
		return CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR;
	}

	/// <summary>
	/// Three photos of the run, one per pose, showing the worn swimsuit's three strongest attributes,
	/// each as good as the run's rank.
	/// </summary>
	IEnumerator ShowSelectPhoto()
	{
		yield return new WaitForSeconds(m_PhotoDelay);

		DestroyUI(m_HUD);
		m_HUD = null;

		m_SelectPhoto = CreateUI("UI/SelectPhoto");
		CSSelectPhotoControlScript control = m_SelectPhoto.GetComponent<CSSelectPhotoControlScript>();

		CSGlobalDefineScript.ATTRIBUTE_TYPE[] attributes = SwimsuitAttributes();
		for (int i = 0; i < control.m_SelectPhotoScript.Length; i++)
		{
			control.m_SelectPhotoScript[i].SetPhotoType(attributes[i % attributes.Length], CSSaveDataScript.m_GameplayRank, i);
		}
		control.FadeIn();
	}

	/// <summary>
	/// The worn swimsuit's attributes, strongest first.
	/// </summary>
	protected CSGlobalDefineScript.ATTRIBUTE_TYPE[] SwimsuitAttributes()
	{
		CSDataBaseScript.CSBikiniData bikini = CSDataBaseScript.GetInstance().GetBikiniData(CSSelectScript.m_SelectBikini.m_BikiniType);
		CSGlobalDefineScript.ATTRIBUTE_TYPE[] attributes = new CSGlobalDefineScript.ATTRIBUTE_TYPE[] {
			CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY, CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE,
			CSGlobalDefineScript.ATTRIBUTE_TYPE.ART, CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE };
		int[] values = new int[] { bikini.m_BikiniSexyValue, bikini.m_BikiniMoeValue, bikini.m_BikiniArtValue, bikini.m_BikiniCreativeValue };

		// A stable sort: on a tie the order above stays.
		for (int i = 1; i < attributes.Length; i++)
		{
			for (int j = i; j > 0 && values[j] > values[j - 1]; j--)
			{
				int value = values[j];
				values[j] = values[j - 1];
				values[j - 1] = value;
				CSGlobalDefineScript.ATTRIBUTE_TYPE attribute = attributes[j];
				attributes[j] = attributes[j - 1];
				attributes[j - 1] = attribute;
			}
		}
		return attributes;
	}

	/// <summary>
	/// Sent by a photo of the photo select screen when it is chosen (the first choice counts). The
	/// photo the referee prefers adds its bonus to the score, which is recorded again; the results
	/// follow.
	/// </summary>
	void SelectPhoto(CSSelectPhotoScript photo)
	{
		if (m_PlayType != PLAY_TYPE.FINISH || m_SelectPhoto == null)
		{
			return;
		}

		CSDataBaseScript.CSRefereeData referee = CSDataBaseScript.GetInstance().GetRefereeData(CSSelectScript.SelectReferee);
		if (referee != null && referee.m_Prefer == photo.m_AttributeType)
		{
			CSSaveDataScript.m_GameplayPhotoPluse = m_PhotoBonus * ((int)CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX - (int)photo.m_PhotoRank);
			CSSaveDataScript.m_GameplayScore += CSSaveDataScript.m_GameplayPhotoPluse;
			CSSaveDataScript.SceneSave(CSSelectScript.m_SelectScene.m_SceneType, true, CSSelectScript.m_SelectScene.m_SceneLevel);
		}

		DestroyUI(m_SelectPhoto);
		m_SelectPhoto = null;
		StartCoroutine(ShowResult());

		if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO)
		{
			CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON;
			CSSaveDataScript.SaveStepTutorial();
			CSTutorialStepScript.ChangeStep(true);
		}
	}

	IEnumerator ShowResult()
	{
		m_Result = CreateUI("UI/Result");
		m_Result.GetComponentInChildren<CSResultRankListScript>().Initial();

		// The appreciation text sets itself up in its Start, a frame from now.
		yield return null;

		if (CSSaveDataScript.m_GameplayPhotoPluse > 0)
		{
			m_Result.GetComponentInChildren<CSCaptrueAppreciatScript>().FadeIn(CSSaveDataScript.m_GameplayPhotoPluse);
		}
	}

	/// <summary>
	/// A copy of the UI prefab at this Resources path, under the object tagged UIAnchor.
	/// </summary>
	protected GameObject CreateUI(string path)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		GameObject ui = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		ui.transform.parent = GameObject.FindGameObjectWithTag("UIAnchor").transform;
		ui.transform.localPosition = prefab.transform.localPosition;
		ui.transform.localScale = Vector3.one;
		return ui;
	}

	protected void DestroyUI(GameObject ui)
	{
		if (ui != null)
		{
			Destroy(ui);
		}
	}
}

/*
 * Plays stage runs end to end and checks what the scene shows at set times. A run starts either
 * through the menus (PlayFromTheMenus) or with Boot, which sets the tutorial step and the static
 * selections, followed by Play, which switches the module to stage 1. Each wait adds to the time
 * already run, so every assertion rests on the total time since Play. Results are read from Shell
 * show output, mission counters, buffs, CSSaveDataScript statics and saved prefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	const string Anchor = "UI Root/Anchor/";
	/// <summary>
	/// The cloned HUD under the anchor; tests append child names such as /FreeCameraSwitch to it.
	/// </summary>
	const string HUD = Anchor + "HUD(Clone)";

	/// <summary>A fresh scene on the tutorial level 1 with the first angel, its swimsuit and ring, and the first referee.</summary>
	static void Boot(CSSaveDataScript.TUTORIALSTEP_TYPE step)
	{
		TestGame.Boot("--prefs", Path.GetTempFileName());
		// The selections are set after this half-second wait, so they are the ones in place when
		// Play runs.
		Shell.Run("wait 0.5");
		CSSaveDataScript.m_TutorialStep = step;
		CSSelectScript.m_SelectScene.m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL;
		CSSelectScript.m_SelectScene.m_SceneLevel = 1;
		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01;
		CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01;
		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01;
		CSSelectScript.SelectReferee = CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA;
	}

	/// <summary>What the character select's Play does once the screen is covered.</summary>
	static void Play()
	{
		CSModuleSystemInterface.Instance.ChangeModule(CSModuleSystemInterface.STAGE_TYPE.STAGE_LV1);
	}

	static Transform Player()
	{
		// Looked up on each call rather than kept, so a call made after a stage restart finds
		// whatever object has the name then.
		return Shell.Find("GamePlayer").transform;
	}

	static CSFollowCameraScript FollowCamera()
	{
		return Camera.mainCamera.GetComponent<CSFollowCameraScript>();
	}

	static string CurrentModule()
	{
		return CSModuleSystemInterface.Instance.CurrentModule().name;
	}

	/// <summary>
	/// Through the menus as a player goes: main menu Play, the first theme, its level 1, Go, then the
	/// character select's Play. The connect step needs the server, so the main menu is entered directly.
	/// </summary>
	internal static void PlayFromTheMenus()
	{
		TestGame.BootToMainMenu(() =>
		{
			TestGame.RewardTaken();
			// The saved Tutorial value 1, as in ItemTests' Boot, takes the player past the
			// tutorial.
			PlayerPrefs.SetInt("Tutorial", 1);
		});
		Shell.Run("wait 3");
		TestGame.ToCharacterSelect();
		Shell.Run("click " + Anchor + "CharacterSelectMenu(Clone)/PlayButton");
	}

	[Fact]
	public void ARunSlidesDownTheTrackWithTheCameraAndCountsCoins()
	{
		PlayFromTheMenus();
		// 2.6 s after the character select's Play, the gameplay module is running with the stage
		// loaded.
		Shell.Run("wait 2.6");
		Assert.Equal("GAMEPLAY_MODULE", CurrentModule());
		Assert.Equal(CSModuleSystemInterface.STAGE_TYPE.STAGE_LV1, CSModuleSystemInterface.Instance.m_Stage);
		Assert.Contains("Stage(Clone)", Shell.Run("show"));
		Shell.Run("wait 2.5");

		Transform player = Player();
		Assert.InRange(player.position.z, 15f, 25f);
		// While the camera is locked it sits exactly 4 above and 8 behind the player.
		Assert.Equal(player.position + new Vector3(0f, 4f, -8f), Camera.mainCamera.transform.position);
		Assert.True(Shell.Find("GamePlayer/Angel/ANGEL_01").GetComponent<Animation>().IsPlaying(CSAngelScript.SLIDE_POSE));
		string hud = Shell.Run("show " + HUD);
		Assert.Contains("Coins label=\"3\"", hud);
		Assert.Contains("Score label=\"30\"", hud);
		Assert.Contains("Combo label=\"x3\"", hud);

		// Unlocked, the camera trails behind and the switch's slider slides to 1.
		UISlider slider = Shell.Find(HUD + "/FreeCameraSwitch/Slider").GetComponent<UISlider>();
		Shell.Run("click " + HUD + "/FreeCameraSwitch");
		// The click itself unlocks the camera; only then does the slider move, part-way after 0.1
		// s and at 1 after 0.4 s.
		Assert.False(FollowCamera().LockCamera);
		Shell.Run("wait 0.1");
		Assert.InRange(slider.sliderValue, 0.1f, 0.99f);
		Shell.Run("wait 0.3");
		Assert.Equal(1f, slider.sliderValue);
		// Unlocked, the camera is more than 8.5 behind, farther back than the locked offset of 8.
		Assert.True(Camera.mainCamera.transform.position.z < Player().position.z - 8.5f);

		Shell.Run("click " + HUD + "/FreeCameraSwitch");
		Assert.True(FollowCamera().LockCamera);
		Shell.Run("wait 0.4");
		Assert.Equal(0f, slider.sliderValue);
		// Relocked, the slider and the camera are both back where they were within 0.4 s.
		Assert.Equal(Player().position + new Vector3(0f, 4f, -8f), Camera.mainCamera.transform.position);
	}

	[Fact]
	public void GoldMagnetAndBubbleOnTheLeftLane()
	{
		Boot(CSSaveDataScript.TUTORIALSTEP_TYPE.END);
		Play();
		Shell.Run("wait 2.2");
		// 3 coins after 2.2 s; the magnet brings this to 5 by 3.9 s (2.2 + 0.9 + 0.8).
		Assert.Equal(3, CSSaveDataScript.m_GameplayCoins);
		string shown = Shell.Run("show");
		Assert.Contains("played: COIN", shown);
		Assert.Contains("Spark(Clone) sprite=SPARK", shown);

		// The magnet: an item for the missions and a buff that pulls in the right lane's gold.
		int items = CSMissionScript.Instance.m_getItemCount;
		Shell.Run("key A");
		Shell.Run("wait 0.9");
		CSBuffScript buff = Player().GetComponent<CSBuffScript>();
		Assert.True(buff.IsBuffExist(CSBuffScript.BUFF_TYPE.MAGNET));
		Assert.Equal(items + 1, CSMissionScript.Instance.m_getItemCount);
		// Key A moves the angel one lane left, to x = -2.
		Assert.Equal(-2f, Player().position.x);
		Shell.Run("wait 0.8");
		Assert.Equal(5, CSSaveDataScript.m_GameplayCoins);
		Assert.Contains("GET_GOLD(Clone)", Shell.Run("show GamePlayer"));

		// The bubble makes the jellyfish harmless: thrown away, no hit, the combo goes on.
		int hits = CSMissionScript.Instance.m_hitObstacleCount;
		// Found before the waits, so the later checks are on this same object: it has a Rigidbody
		// once thrown, and is gone 0.6 s later.
		GameObject jellyfish = Shell.Find("Stage(Clone)/JELLYFISH");
		Shell.Run("wait 0.7");
		Assert.True(buff.IsBuffExist(CSBuffScript.BUFF_TYPE.BUBBLE));
		// The bubble voids harmful obstacles such as ice but not gold, so coins still count.
		Assert.True(buff.CheckObstacleInvalid(CSObstacleScript.OBSTACLE_TYPE.ICE));
		Assert.False(buff.CheckObstacleInvalid(CSObstacleScript.OBSTACLE_TYPE.GOLD));
		Assert.False(buff.IsBuffExist(CSBuffScript.BUFF_TYPE.JELLYFISH));
		Assert.Equal(hits, CSMissionScript.Instance.m_hitObstacleCount);
		Assert.Equal(5, CSSaveDataScript.m_GameplayCombo);
		Assert.NotNull(jellyfish.GetComponent<Rigidbody>());
		Shell.Run("wait 0.6");
		Assert.True(jellyfish == null);
		// Four seconds later obstacles count again: the octopus is no longer voided.
		Shell.Run("wait 4");
		Assert.False(buff.CheckObstacleInvalid(CSObstacleScript.OBSTACLE_TYPE.OCTOPUS));

		// The rocket makes them harmless too, and doubles the speed.
		buff.AddBuff(CSBuffScript.BUFF_TYPE.ROCKET, false);
		Assert.True(buff.CheckObstacleInvalid(CSObstacleScript.OBSTACLE_TYPE.TORTOISE));
		Assert.Equal(2f, buff.GetSpeedScale());
	}

	[Fact]
	public void ABadItemBreaksTheComboAndSlowsTheAngel()
	{
		Boot(CSSaveDataScript.TUTORIALSTEP_TYPE.END);
		Play();
		int hits = CSMissionScript.Instance.m_hitObstacleCount;
		Shell.Run("wait 3.5");
		Shell.Run("show");
		// The combo stands at 3 after 3.5 s, before the octopus is reached.
		Assert.Equal(3, CSSaveDataScript.m_GameplayCombo);

		Shell.Run("wait 0.8");
		Assert.Equal(hits + 1, CSMissionScript.Instance.m_hitObstacleCount);
		// The hit resets the combo to 0, while the maximum keeps the 3 reached before it.
		Assert.Equal(0, CSSaveDataScript.m_GameplayCombo);
		Assert.Equal(3, CSSaveDataScript.m_GameplayMaxCombo);
		string shown = Shell.Run("show");
		Assert.Contains("FAILL", shown);
		Assert.Contains("OCTOPUS", shown);
		Assert.Contains("ANGEL01_AFTER_DROP_ITEM", shown);
		Assert.DoesNotContain("Combo label", Shell.Run("show " + HUD));
		Assert.True(Player().GetComponent<CSBuffScript>().IsBuffExist(CSBuffScript.BUFF_TYPE.OCTOPUS));
		float z = Player().position.z;
		Shell.Run("wait 0.5");
		// 2.5 to 3.5 units in 0.5 s is 5 to 7 units per second while the octopus buff slows the
		// angel.
		Assert.InRange(Player().position.z - z, 2.5f, 3.5f);
	}

	[Fact]
	public void FallingOffAfterTheTutorialStopsTimeAndShowsTheFailScreen()
	{
		Boot(CSSaveDataScript.TUTORIALSTEP_TYPE.END);
		Play();
		Shell.Run("wait 0.5");
		// Two presses of D move the angel two lanes right; the failure shows between 1.5 and 2.5 s
		// after them.
		Shell.Run("key D");
		Shell.Run("key D");
		Shell.Run("wait 1.5");
		Assert.Equal("GAMEPLAY_MODULE", CurrentModule());
		Assert.DoesNotContain("Fail sprite", Shell.Run("show " + HUD));

		Shell.Run("wait 1");
		Assert.True(Player().GetComponent<CSSlidingScript>().IsFailed);
		Assert.Contains("Fail sprite=FAIL", Shell.Run("show " + HUD));
		// The run has failed, but time still runs at 1 until the fail screen takes over within the
		// next 1.2 s.
		Assert.Equal(1f, Time.timeScale);

		Shell.Run("wait 1.2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("FAIL_MODULE", CurrentModule());
		string shown = Shell.Run("show");
		Assert.Contains("FailPanel(Clone)", shown);
		Assert.Contains("GAMEOVER_MUSIC", shown);
		Assert.True(Shell.Find("GamePlayer/Angel/ANGEL_01").GetComponent<Animation>().IsPlaying(CSAngelScript.FAIL_POSE));
		Assert.Equal(CSFollowCameraScript.MODE.READY, FollowCamera().Mode);
		// The stage stays under the fail panel.
		Assert.NotNull(Shell.Find("Stage(Clone)"));
	}

	[Fact]
	public void FallingIntoTheGapDuringTheTutorialFadesAndRestartsTheStage()
	{
		Boot(CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN);
		Play();
		// One lane change right at once, into the tutorial stage's gap; after 6 s the angel has
		// dropped below y = -3 but has not yet failed.
		Shell.Run("key D");
		Shell.Run("wait 6");
		Assert.True(Player().position.y < -3f);
		Assert.False(Player().GetComponent<CSSlidingScript>().IsFailed);

		Shell.Run("wait 1");
		Assert.True(Player().GetComponent<CSSlidingScript>().IsFailed);
		Assert.True(Shell.Find("UI Root/Anchor/FadeUI").activeSelf);
		Assert.Contains("FAILL", Shell.Run("show"));

		Shell.Run("wait 1.2");
		// 1.2 s later the stage has restarted in the same module: time runs at 1, the failure is
		// cleared, the angel is back near the start and the coins are reset.
		Assert.Equal("GAMEPLAY_MODULE", CurrentModule());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Player().GetComponent<CSSlidingScript>().IsFailed);
		Assert.InRange(Player().position.z, 0f, 10f);
		Assert.Equal(0, CSSaveDataScript.m_GameplayCoins);
		// Exactly one Stage(Clone) root after the restart, not two.
		Assert.Equal(1, CountRoots("Stage(Clone)"));
	}

	static int CountRoots(string name)
	{
		// Counts top-level objects by name, since a path lookup returns only one object even when
		// several share the name.
		int count = 0;
		foreach (GameObject root in UnityEngine.Player.Roots)
			if (root.name == name)
				count++;
		return count;
	}

	[Fact]
	public void TheFinishRecordsTheRunThenPhotoSelectAndResults()
	{
		Boot(CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_LV1_RUN);
		int coins = CSSaveDataScript.m_TotalCoins;
		Play();
		// 9.5 s takes the tutorial run to its finish line.
		Shell.Run("wait 9.5");

		CSGamePlayModule module = CSModuleSystemInterface.Instance.CurrentModule().GetComponent<CSGamePlayModule>();
		Assert.Equal(CSGamePlayModule.PLAY_TYPE.FINISH, module.PlayType);
		// Indexed by scene type; level 1 is slot 0 of each best-value array.
		CSSaveDataScript.CSThemeSceneSaveData level = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TUTORIAL];
		Assert.Equal(30, level.m_BestScore[0]);
		Assert.Equal(3, level.m_BestCoin[0]);
		Assert.Equal(CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR, level.m_BestRank[0]);
		Assert.True(level.m_IsFinishFirst[0]);
		// The run's 3 coins are added to the total both in memory and in the saved Game Coin
		// value.
		Assert.Equal(coins + 3, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(coins + 3, PlayerPrefs.GetInt("Game Coin", 0));
		Assert.True(CSSaveDataScript.m_ReUploadData);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_PHOTO, CSSaveDataScript.m_TutorialStep);

		// The photo select: three photos fading in one after the other, the referee's face and comment.
		Shell.Run("wait 0.6");
		// 0.6 s after the finish the third photo is still under half faded in; 2.5 s later it is
		// fully shown.
		string photos = Shell.Run("show UI Root/Anchor/SelectPhoto(Clone)");
		Assert.Contains("RefereeFace sprite=UIReferee_01", photos);
		Assert.True(Shell.Find("UI Root/Anchor/SelectPhoto(Clone)/Photo3").GetComponent<UIPanel>().alpha < 0.5f);
		Shell.Run("wait 2.5");
		photos = Shell.Run("show UI Root/Anchor/SelectPhoto(Clone)");
		Assert.Contains("Photo3 alpha=1.00", photos);
		Assert.Contains("Rank sprite=RANK_2STAR", photos);

		// The photo the referee prefers earns the photo bonus.
		string prefer = CSDataBaseScript.GetInstance().GetRefereeData(CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA).m_Prefer.ToString();
		int chosen = 0;
		// If more than one photo shows that attribute, the last one is chosen; if none does, the
		// test fails.
		for (int i = 1; i <= 3; i++)
			if (Shell.Run("show UI Root/Anchor/SelectPhoto(Clone)/Photo" + i).Contains("Attribute sprite=" + prefer))
				chosen = i;
		Assert.NotEqual(0, chosen);
		Shell.Run("click UI Root/Anchor/SelectPhoto(Clone)/Photo" + chosen + "/Photo");
		// The preferred photo adds 200 to the run's 30, so the best score becomes 230.
		Assert.Equal(200, CSSaveDataScript.m_GameplayPhotoPluse);
		Assert.Equal(230, level.m_BestScore[0]);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_HOME_BUTTON, CSSaveDataScript.m_TutorialStep);

		// The results: the appreciation text rises and fades; the rows slide in 80 apart, the
		// player's row with the run's score, the friends' rows empty (nobody signed in).
		Shell.Run("wait 0.6");
		Assert.Null(Shell.Find("UI Root/Anchor/SelectPhoto(Clone)"));
		UILabel appreciat = Shell.Find("UI Root/Anchor/Result(Clone)/Appreciat/Text").GetComponent<UILabel>();
		Assert.True(appreciat.color.a > 0.5f);
		Shell.Run("wait 2.5");
		Assert.True(appreciat.color.a < 0.01f);
		Transform player = Shell.Find("UI Root/Anchor/Result(Clone)/RankList/Player").transform;
		Transform friend = Shell.Find("UI Root/Anchor/Result(Clone)/RankList/Friend2").transform;
		Assert.Equal(new Vector3(0f, -200f, -1f), player.localPosition);
		// Friend2 sits 320 above the player's row, 120 - (-200), which is four rows of 80.
		Assert.Equal(new Vector3(0f, 120f, -1f), friend.localPosition);
		Assert.Contains("Score label=\"230\"", Shell.Run("show UI Root/Anchor/Result(Clone)/RankList/Player"));
		Assert.Contains("Score label=\"- - - - - - - - - - - -\"", Shell.Run("show UI Root/Anchor/Result(Clone)/RankList/Friend2"));
	}

	[Fact]
	public void SceneSaveKeepsTheBestValues()
	{
		Boot(CSSaveDataScript.TUTORIALSTEP_TYPE.END);
		CSGlobalDefineScript.SCENE_TYPE sea = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;
		CSSaveDataScript.CSThemeSceneSaveData level = CSSaveDataScript.m_ThemeSceneSaveData[(int)sea];

		// First a run, then a run worse in every value; the bests keep the first run, with 50 s
		// kept over 60 s because a shorter time is better.
		Run(50f, 5, 300, 7, CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR);
		// Level 2 of the sea scene, stored in slot 1 of each array.
		CSSaveDataScript.SceneSave(sea, true, 2);
		Run(60f, 2, 100, 3, CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR);
		CSSaveDataScript.SceneSave(sea, true, 2);
		Assert.True(level.m_IsFinishFirst[1]);
		Assert.Equal(50f, level.m_BestTime[1]);
		Assert.Equal(5, level.m_BestCombo[1]);
		Assert.Equal(300, level.m_BestScore[1]);
		Assert.Equal(7, level.m_BestCoin[1]);
		Assert.Equal(CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR, level.m_BestRank[1]);
		// Slot 0 (level 1) was never saved and keeps RANK_MAX.
		Assert.Equal(CSGlobalDefineScript.STARRNAK_TYPE.RANK_MAX, level.m_BestRank[0]);

		// A run better in every value replaces the bests.
		Run(40f, 9, 500, 9, CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR);
		CSSaveDataScript.SceneSave(sea, true, 2);
		Assert.Equal(40f, level.m_BestTime[1]);
		Assert.Equal(500, level.m_BestScore[1]);
		Assert.Equal(CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR, level.m_BestRank[1]);
		// The saved key carries the slot, 1, not the level number, 2.
		Assert.Equal(500, PlayerPrefs.GetInt(sea.ToString() + "Score1", 0));
	}

	static void Run(float time, int maxCombo, int score, int reward, CSGlobalDefineScript.STARRNAK_TYPE rank)
	{
		// Sets the run results that the next SceneSave call compares with the stored bests.
		CSSaveDataScript.m_GameplayTime = time;
		CSSaveDataScript.m_GameplayMaxCombo = maxCombo;
		CSSaveDataScript.m_GameplayScore = score;
		CSSaveDataScript.m_GameplayReward = reward;
		CSSaveDataScript.m_GameplayRank = rank;
	}
}

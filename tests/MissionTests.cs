using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The missions: the list, progress and claiming through the host, and the rules they rest on.
/// </summary>
public class MissionTests
{
	const string Anchor = "UI Root/Anchor/";
	const string MissionButton = Anchor + "MainMenu(Clone)/AccessoryButton/MissionButton";
	const string List = Anchor + "TaskPanel(Clone)/List";
	const string FirstRow = List + "/Row(Clone)";
	const string Popup = Anchor + "Notification(Clone)";

	static readonly (string, int) TutorialOver = ("Tutorial", 1);

	/// <summary>
	/// Boots a saved game with these coins and values (today's login reward taken) and enters the
	/// main menu, as the connect step does once the server answers.
	/// </summary>
	static string Boot(int coins, params (string key, int value)[] saved)
	{
		string prefs = TestGame.BootToMainMenu(() =>
		{
			TestGame.RewardTaken();
			PlayerPrefs.SetInt("Game Coin", coins);
			foreach ((string key, int value) in saved)
				PlayerPrefs.SetInt(key, value);
		});
		Shell.Run("wait 3");
		return prefs;
	}

	static int Count(string shown, string name)
	{
		return Regex.Matches(shown, "^ *" + Regex.Escape(name) + "( |$)", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void ListSlidesInWithTheTutorialMissionThenTheOfferedOnes()
	{
		Boot(300, ("TutorialStep", (int)CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_MISSION_BUTTON));
		// The tutorial's swimsuit rental.
		CSMissionScript.Instance.CountSpendCoinsRecord(200);
		CSMissionScript.Instance.UpdateMission(false);

		Shell.Run("click " + MissionButton);
		Shell.Run("wait 0.2");
		Assert.True(Shell.Find(Anchor + "TaskPanel(Clone)").transform.localPosition.x < -100f);
		Shell.Run("wait 1");
		Assert.Equal(Vector3.zero, Shell.Find(Anchor + "TaskPanel(Clone)").transform.localPosition);

		// The tutorial mission (completed: its claim button shows), 3 daily and 4 challenge missions.
		string list = Shell.Run("show " + List);
		Assert.Equal(8, Count(list, "Row(Clone)"));
		Assert.Equal(1, Count(list, "RewardButton"));
		Assert.Equal(7, Count(list, "NoButton"));
		Assert.Contains("Desc label=\"撿到 50 個道具\"", list);
		string first = Shell.Run("show " + FirstRow);
		Assert.Contains("Name label=\"" + CSStringTableManagerScript.GetString(404) + "\"", first);
		Assert.Contains("Desc label=\"租一件泳裝 (花費 200 金幣)\"", first);
		Assert.Contains("RewardIcon sprite=UIBikini_04", first);
		Assert.Contains("RewardCount label=\"x1\"", first);
		Assert.Contains("RewardButton sprite=RewardButton button=on", first);
	}

	[Fact]
	public void BuyingALevelCompletesTheDailyMissionAndLightsTheBadge()
	{
		string prefs = Boot(1000, TutorialOver, ("SCENE_SEAFinish0", 1));
		Assert.DoesNotContain("MissionBadge", Shell.Run("show " + MissionButton));

		// Level 2 of the first theme costs 300: the first daily mission is to spend 300 coins.
		Shell.Run("click " + Anchor + "MainMenu(Clone)/Menu/PlayButton");
		Shell.Run("wait 1");
		Shell.Run("click " + Anchor + "ThemeList(Clone)/Theme");
		Shell.Run("wait 1");
		Shell.Run("click " + Anchor + "LevelMenu(Clone)/LevelTable/Level2");
		Shell.Run("click " + Anchor + "LevelMenu(Clone)/BuyButton");
		Shell.Run("wait 1");
		Assert.Equal(700, CSSaveDataScript.m_TotalCoins);
		Assert.True(CSMissionScript.Instance.GetDailyMissionInfo(0).m_completed);
		Assert.Contains("MissionBadge", Shell.Run("show " + MissionButton));
		Assert.Contains("CompletedDailyMission\tstring\t" + DateTime.Now.ToString("yyyyMMdd") + ":100\n", Shell.Run("prefs"));

		// The play counters complete theirs; what is completed is kept over a restart.
		CSMissionScript.Instance.m_hitObstacleCount += 10;
		CSMissionScript.Instance.UpdateMission(false);
		Assert.True(CSMissionScript.Instance.GetDailyMissionInfo(1).m_completed);
		Assert.False(CSMissionScript.Instance.GetDailyMissionInfo(2).m_completed);
		TestGame.Boot("--prefs", prefs);
		Assert.True(CSMissionScript.Instance.GetDailyMissionInfo(0).m_completed);
		Assert.True(CSMissionScript.Instance.GetDailyMissionInfo(1).m_completed);
	}

	[Fact]
	public void ClaimPaysPopsTheRewardAndRefreshesTheList()
	{
		Boot(1000, TutorialOver);
		CSMissionScript.Instance.CountSpendCoinsRecord(300);
		CSMissionScript.Instance.UpdateMission(false);
		GameObject.FindGameObjectWithTag("MainMenu").SendMessage("UpdateMissionNotification");
		Shell.Run("click " + MissionButton);
		Shell.Run("wait 1");

		// The refreshed list is titled in the language then in use.
		CSStringTableManagerScript.ChangeLanguage(STRING_LANGUAGE.JAPANESE);
		Assert.Equal("", Shell.Run("click " + FirstRow + "/RewardButton"));
		Assert.Equal(1100, CSSaveDataScript.m_TotalCoins);
		Shell.Run("wait 1");
		string popup = Shell.Run("show " + Popup);
		Assert.Contains("Icon sprite=UICOIN", popup);
		Assert.Contains("Desc label=\"" + CSStringTableManagerScript.GetString(401) + " x100\"", popup);

		// The claimed mission is retired: 2 daily and 4 challenge missions left, none to claim.
		string list = Shell.Run("show " + List);
		Assert.Equal(6, Count(list, "Row(Clone)"));
		Assert.Equal(0, Count(list, "RewardButton"));
		Assert.Contains("Name label=\"デイリーミッション\"", list);
		Assert.DoesNotContain("MissionBadge", Shell.Run("show " + MissionButton));
		Assert.Contains("Game Coin\tint\t1100\n", Shell.Run("prefs"));

		Shell.Run("click " + Popup + "/Root/OKButton");
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Popup));
	}

	[Fact]
	public void ClaimedMissionsAreNoLongerOfferedUntilTheirTimeComesAgain()
	{
		string prefs = Boot(1000, TutorialOver);
		CSMissionScript missions = CSMissionScript.Instance;
		missions.m_getItemCount = 50;
		missions.UpdateMission(false);
		int childhoodCoins = CSSaveDataScript.m_TotalChildhoodCoins;
		missions.ObtainMissionReward(missions.GetChallengeMissionInfo(3));
		missions.ObtainMissionReward(missions.GetChallengeMissionInfo(3));
		Assert.Equal(2000, CSSaveDataScript.m_TotalCoins);
		Assert.False(missions.IsChallengeMissionValid(3));
		missions.ObtainMissionReward(missions.GetDailyMissionInfo(2));
		Assert.Equal(childhoodCoins + 2, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.False(missions.IsDailyMissionValid(2));
		// Not reached yet: nothing to claim.
		missions.ObtainMissionReward(missions.GetChallengeMissionInfo(0));
		Assert.True(missions.IsChallengeMissionValid(0));

		// Claims hold over a restart; daily ones only for their day.
		TestGame.Boot("--prefs", prefs);
		missions = CSMissionScript.Instance;
		Assert.False(missions.IsChallengeMissionValid(3));
		Assert.False(missions.IsDailyMissionValid(2));
		CSSaveDataScript.m_dailyMissionStatus = "20000101:222";
		missions.LoadMissionRecordFromServer();
		Assert.True(missions.IsDailyMissionValid(2));
		Assert.False(missions.IsChallengeMissionValid(3));

		// The tutorial mission is offered only while the tutorial runs; a reset at its start offers it anew.
		Assert.False(missions.HasTutorialMission());
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
		missions.ResetTutorialMission();
		Assert.True(missions.HasTutorialMission());
		Assert.False(missions.GetTutorialMissionInfo().m_completed);
	}
}

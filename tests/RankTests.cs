/*
 * Runs the game against a locally started GameServer to check friend ranking on the results
 * screen, the device's account sign-in, the coupon address and the real-time start loop. Each
 * ranking test boots a device with a fresh prefs file, waits for the main menu module, plays the
 * first sea level to the results and reads the rank rows through the shell. Sign-in, the
 * ACCOUNT_ID variable and real-time mode are process-wide, so Dispose resets all three after every
 * test.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class RankTests : IDisposable
{
	const string Rows = "UI Root/Anchor/Result(Clone)/RankList/";

	public void Dispose()
	{
		FacebookAndroid.SignOut();
		Environment.SetEnvironmentVariable("ACCOUNT_ID", null);
		Shell.RealTime = false;
	}

	/// <summary>Boots this device past the tutorial on the server, until it is in the main menu.</summary>
	static void Boot(GameServer server, string device)
	{
		string prefs = Path.GetTempFileName();
		// The prefs file is written before the boot, so the game starts with the tutorial already
		// marked done.
		File.WriteAllText(prefs, "Tutorial\tint\t1\n");
		StartupTests.Boot(server.Port, device, prefs);
		// Polls rather than assuming the boot ends in the main menu, since the module changes only
		// once the connect step has run.
		StartupTests.WaitUntil(() => CSModuleSystemInterface.Instance.CurrentModule() != null
			&& CSModuleSystemInterface.Instance.CurrentModule().name == "MAINMENU_MODULE");
	}

	/// <summary>A run on the first level of the first theme, this photo chosen (1 is the referee's choice), to the results.</summary>
	static void PlayToResults(int photo)
	{
		CSSelectScript.m_SelectScene.m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;
		CSSelectScript.m_SelectScene.m_SceneLevel = 1;
		CSModuleSystemInterface.Instance.ChangeModule(CSModuleSystemInterface.STAGE_TYPE.STAGE_LV1);
		// Thirteen seconds of game time carry the run to the photo selection that the next line
		// clicks.
		Shell.Run("wait 13");
		Shell.Run("click UI Root/Anchor/SelectPhoto(Clone)/Photo" + photo + "/Photo");
	}

	static string Row(string name)
	{
		return Shell.Run("show " + Rows + name);
	}

	/// <summary>Once the player's row shows its rank, the player's and the first friend's rows show these ranks and scores.</summary>
	static void Ranked(int rank, int score, int friendRank, int friendScore)
	{
		// The player's rank label can be blank when the results open, so the wait is on that
		// label; the remaining rows are then read once.
		StartupTests.WaitUntil(() => Row("Player").Contains("RankOrder label=\"" + rank + "\""));
		Assert.Contains("Score label=\"" + score + "\"", Row("Player"));
		Assert.Contains("RankOrder label=\"" + friendRank + "\"", Row("Friend1"));
		Assert.Contains("Score label=\"" + friendScore + "\"", Row("Friend1"));
	}

	[Fact]
	public void RanksAreAskedOnceSignedInAndTheResultsWaitForTheTracksRank()
	{
		GameServer server = new GameServer(0).Start();
		try
		{
			// A second device first records 800 for the friend, so the player's later 230 ranks
			// second.
			StartupTests.AsOtherDevice(server.Port, "dev-friend", "{\"fid\":\"F-friend\",\"sc01\":800}");
			FacebookAndroid.SignIn("F-me", "token");
			// Cleared so the wait below sees a rank fetched in this boot, not one left by an
			// earlier test.
			Array.Clear(CSSaveDataScript.m_ScoreRank, 0, CSSaveDataScript.m_ScoreRank.Length);
			Boot(server, "dev-me");
			StartupTests.WaitUntil(() => CSSaveDataScript.m_ScoreRank[0] == 2);
			Assert.Equal("F-me", CSFacebookEventHandler.Instance.m_FbID);

			PlayToResults(1);
			// Straight after the results open, the player's rank is still empty.
			Assert.Contains("RankOrder label=\"\"", Row("Player"));
			Ranked(2, 230, 1, 800);
			// The tracked list holds the friend first and the player second, in rank order.
			ArrayList track = (ArrayList)CSFacebookEventHandler.Instance.m_FriendScoreList[0];
			Assert.Equal(2, track.Count);
			Assert.Equal("F-friend", ((Hashtable)track[0])["fid"]);
			Assert.Equal("F-me", ((Hashtable)track[1])["fid"]);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void TheDevicesAccountIsSignedInAndTwoPlayersSeeEachOtherRankedByScore()
	{
		GameServer server = new GameServer(0).Start();
		try
		{
			// No explicit sign-in here: the account comes from this variable when the device
			// boots.
			Environment.SetEnvironmentVariable("ACCOUNT_ID", "F-a");
			Boot(server, "dev-a");
			StartupTests.WaitUntil(() => CSFacebookEventHandler.s_IsLoggedIn);
			Assert.Equal("F-a", CSFacebookEventHandler.Instance.m_FbID);
			PlayToResults(1);
			StartupTests.WaitUntil(() => Row("Player").Contains("RankOrder label=\"1\""));

			Environment.SetEnvironmentVariable("ACCOUNT_ID", "F-b");
			Boot(server, "dev-b");
			PlayToResults(2);
			// Player b's 30 ranks below player a's 230.
			Ranked(2, 30, 1, 230);

			Environment.SetEnvironmentVariable("ACCOUNT_ID", "F-a");
			Boot(server, "dev-a");
			PlayToResults(2);
			// Player a's second run, with photo 2, still shows 230 from its first run, ranked
			// above b's 30.
			Ranked(1, 230, 2, 30);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void TheCouponButtonOpensTheAddressTheServerWasStartedWith()
	{
		GameServer server = new GameServer(0, 0, null, "http://coupon.example/?uid=").Start();
		try
		{
			Boot(server, "dev-coupon");
			StartupTests.WaitUntil(() => CSSaveDataScript.m_CouponUrl.Length > 0);
			Shell.Run("wait 3");
			// The device id is appended to the coupon address the server was started with.
			Assert.Contains("web view: http://coupon.example/?uid=dev-coupon",
				TestGame.Printed(() => Shell.Run("click " + TestGame.Anchor + "MainMenu(Clone)/Menu/CouponButton")));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void TheStartWaitsInRealTimeFrameByFrame()
	{
		TextReader input = Console.In;
		// The program reads shell commands from standard input: one second of waiting, then quit.
		Console.SetIn(new StringReader("wait 1\nquit\n"));
		Stopwatch clock = Stopwatch.StartNew();
		try
		{
			typeof(Shell).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { "--prefs", Path.GetTempFileName() } });
		}
		finally
		{
			Console.SetIn(input);
		}
		// One second of wall-clock time passed, in 30 frames.
		Assert.True(clock.Elapsed.TotalSeconds >= 1);
		Assert.Equal(30, Time.frameCount);
	}
}

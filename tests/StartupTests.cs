/*
 * Drives the booted game from outside and checks its start: the logo and connect panel, saving and
 * loading progress through the preferences file, syncing with a local test server, and ranks with
 * nobody signed in. Boot points the client's static port and device id at the test setup before
 * each start. WaitUntil steps game frames while giving the socket thread real time. AsOtherDevice
 * plays a second device over the same line protocol, to seed what the server holds or read it
 * back. Game statics survive between boots, so tests overwrite or clear the statics they read
 * before booting again.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartupTests
{
	/// <summary>Boots with a fresh (or the given) prefs file, as this device, with the client pointed at this port.</summary>
	internal static string Boot(int port, string device, string prefs = null)
	{
		// A null prefs gets a new empty temporary file, which is a fresh save. Passing a returned
		// path back boots the same save again, as the save tests do.
		prefs = prefs ?? Path.GetTempFileName();
		// Set before TestGame.Boot so that the client started during boot connects to this port.
		CSSocketClient.s_Port = port;
		SystemInfo.deviceUniqueIdentifier = device;
		TestGame.Boot("--prefs", prefs);
		return prefs;
	}

	/// <summary>Runs frames until done, giving the socket thread real time (at most 10 s).</summary>
	internal static void WaitUntil(Func<bool> done)
	{
		// Each pass checks the deadline first, then runs 0.1 s of game time and sleeps 5 ms of
		// real time. For example, a condition that turns true after 3 passes costs about 15 ms of
		// sleep. The 10 s limit is wall-clock time, not game time.
		for (DateTime end = DateTime.Now.AddSeconds(10); !done(); Thread.Sleep(5))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Shell.Run("wait 0.1");
		}
	}

	static bool InModule(CSGlobalDefineScript.GAMEMODULE_TYPE type)
	{
		GameObject module = CSModuleSystemInterface.Instance.CurrentModule();
		// A module is matched by its GameObject name, which must equal the enum member's name.
		return module != null && module.name == type.ToString();
	}

	internal static int FreePort()
	{
		// Port 0 lets the system pick an unused loopback port. The listener is stopped right away
		// so that the game or GameServer can bind that port next.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>Talks to the server as another device would: one request, one reply line.</summary>
	static string Send(StreamReader reader, NetworkStream stream, string line)
	{
		// Requests are newline-terminated UTF-8 lines, and each one waits for exactly one reply
		// line.
		byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
		stream.Write(bytes, 0, bytes.Length);
		return reader.ReadLine();
	}

	internal static string AsOtherDevice(int port, string uid, string update)
	{
		using (TcpClient client = new TcpClient("127.0.0.1", port))
		{
			NetworkStream stream = client.GetStream();
			// One reader per connection serves both requests, so bytes it buffered while reading
			// one reply stay available for the next.
			StreamReader reader = new StreamReader(stream);
			// The login carries only the uid, which Boot sets as a device identifier. The reply is
			// what a start of that device would receive.
			string login = Send(reader, stream, "login {\"uid\":\"" + uid + "\"}");
			// A null update only logs in, which the sync test uses to read back what the server
			// stores.
			if (update != null)
				Send(reader, stream, "update " + update);
			return login;
		}
	}

	[Fact]
	public void StartUpShowsLogoConnectsOrOffersRetryThenMainMenu()
	{
		int port = FreePort();
		Boot(port, "dev-start");
		// At 3.9 s the logo is still up and the connect panel has not appeared yet.
		Shell.Run("wait 3.9");
		Assert.NotNull(Shell.Find("UI Root/Anchor/LogoPanel(Clone)"));
		Assert.Null(Shell.Find("UI Root/Anchor/ConnectServerPanel(Clone)"));

		// No server: after the fade the connect panel says it failed and offers a retry.
		string panel = "UI Root/Anchor/ConnectServerPanel(Clone)";
		// Find is checked for null before activeSelf is read, so a Fail child that is not there
		// yet just keeps the wait going.
		WaitUntil(() => Shell.Find(panel + "/Fail") != null && Shell.Find(panel + "/Fail").activeSelf);
		Shell.Run("wait 1");
		Assert.Null(Shell.Find("UI Root/Anchor/LogoPanel(Clone)"));
		Assert.Contains("ConnectServerPanel(Clone) button=on", Shell.Run("show " + panel));

		// The server starts on the same port only after the failure, so the click below is a retry
		// that can now succeed.
		GameServer server = new GameServer(port).Start();
		try
		{
			// An empty reply from click means it was accepted. Right after it, the button is off
			// and Connecting shows instead of Fail.
			Assert.Equal("", Shell.Run("click " + panel));
			string shown = Shell.Run("show " + panel);
			Assert.Contains("button=off", shown);
			Assert.Contains("Connecting label=", shown);
			Assert.DoesNotContain("Fail label=", shown);
			WaitUntil(() => InModule(CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE));
			Assert.True(CSSocketClient.Instance.Connected());
			Shell.Run("wait 1");
			Assert.Null(Shell.Find(panel));
			Assert.NotNull(GameObject.FindGameObjectWithTag("MainMenu"));
		}
		finally
		{
			// Stopping the server breaks the live connection, which the checks after this block
			// rely on.
			server.Stop();
		}

		// A broken connection shows string 400 as a notification.
		WaitUntil(() => Shell.Find("UI Root/Anchor/Notification(Clone)") != null);
		Assert.False(CSSocketClient.Instance.Connected());
		Shell.Run("wait 1");
		Assert.Contains("Desc label=\"" + CSStringTableManagerScript.GetString(400) + "\"", Shell.Run("show UI Root/Anchor/Notification(Clone)"));
	}

	[Fact]
	public void ProgressIsSavedAndLoadedOnTheNextStart()
	{
		int port = FreePort();
		string prefs = Boot(port, "dev-save");
		Shell.Run("wait 0.1");
		// Each field is followed by its own Save call. Only what these calls write reaches the
		// file, as the prefs check then shows.
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.END;
		CSSaveDataScript.SaveStepTutorial();
		CSSaveDataScript.SaveTutorial();
		CSSaveDataScript.m_TotalCoins = 1234;
		CSSaveDataScript.m_TotalChildhoodCoins = 56;
		CSSaveDataScript.SaveCoins();
		CSSaveDataScript.m_ThemeSceneSaveData[4].m_IsBuy = true;
		CSSaveDataScript.m_ThemeSceneSaveData[4].m_LevelUnLock[1] = true;
		CSSaveDataScript.m_ThemeSceneSaveData[4].m_BestScore[1] = 777;
		CSSaveDataScript.SaveScene();
		CSSaveDataScript.m_BikiniSaveArray[2].m_Count = 1;
		CSSaveDataScript.SaveBikini();
		CSSaveDataScript.m_SwimringSaveArray[1].m_Count = 2;
		CSSaveDataScript.SaveSwimring();
		CSSaveDataScript.m_AngelSaveArray[1].m_Count = 1;
		CSSaveDataScript.SaveAngel();
		CSSaveDataScript.m_ItemSaveArray[0].m_Count = 3;
		CSSaveDataScript.SaveItem();
		CSSaveDataScript.m_RewardIndex = 4;
		CSSaveDataScript.SaveLoginReward();
		CSSaveDataScript.m_CollectBikiniRewardArray[1, 2].m_GoldRewardGet = true;
		CSSaveDataScript.SaveCollect();
		CSSaveDataScript.m_OptionSaveData.m_MusicOn = false;
		CSSaveDataScript.OptionSave();
		Assert.Contains("Game Coin", Shell.Run("prefs"));

		// What the statics still hold must not count: clear them, then start again.
		CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST;
		CSSaveDataScript.m_TotalCoins = 0;
		CSSaveDataScript.m_RewardIndex = 0;
		CSSaveDataScript.m_OptionSaveData.m_MusicOn = true;
		// Booting with the same path reloads from the file. The asserts below pass only if loading
		// overwrites the statics just cleared.
		Boot(port, "dev-save", prefs);
		Shell.Run("wait 0.1");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.END, CSSaveDataScript.m_TutorialStep);
		// m_IsTutorialOver is expected true after the reload, alongside the step END written
		// above.
		Assert.True(CSSaveDataScript.m_IsTutorialOver);
		Assert.Equal(1234, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(56, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[4].m_IsBuy);
		Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[4].m_LevelUnLock[1]);
		Assert.Equal(777, CSSaveDataScript.m_ThemeSceneSaveData[4].m_BestScore[1]);
		Assert.Equal(1, CSSaveDataScript.m_BikiniSaveArray[2].m_Count);
		Assert.Equal(2, CSSaveDataScript.m_SwimringSaveArray[1].m_Count);
		Assert.Equal(1, CSSaveDataScript.m_AngelSaveArray[1].m_Count);
		Assert.Equal(3, CSSaveDataScript.m_ItemSaveArray[0].m_Count);
		Assert.Equal(4, CSSaveDataScript.m_RewardIndex);
		Assert.True(CSSaveDataScript.m_CollectBikiniRewardArray[1, 2].m_GoldRewardGet);
		Assert.False(CSSaveDataScript.m_OptionSaveData.m_MusicOn);

		// ClearAllData resets and saves everything: the next start loads the defaults.
		CSSaveDataScript.ClearAllData();
		// Reboots on the same file, which already holds the defaults that ClearAllData saved.
		Boot(port, "dev-save", prefs);
		Shell.Run("wait 0.1");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_FIRST, CSSaveDataScript.m_TutorialStep);
		Assert.False(CSSaveDataScript.m_ThemeSceneSaveData[4].m_IsBuy);
		Assert.Equal(0, CSSaveDataScript.m_ThemeSceneSaveData[4].m_BestScore[1]);
		Assert.Equal(0, CSSaveDataScript.m_AngelSaveArray[1].m_Count);
		Assert.False(CSSaveDataScript.m_CollectBikiniRewardArray[1, 2].m_GoldRewardGet);
		Assert.True(CSSaveDataScript.m_OptionSaveData.m_MusicOn);
	}

	[Fact]
	public void LoadKeepsItemsAndSwimsuitsAtZeroUntilTheTutorialEnds()
	{
		string prefs = Boot(FreePort(), "dev-rules");
		Shell.Run("wait 0.1");
		// The tutorial's plays start with fixed coins, as the login sets them.
		Assert.Equal(500, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(10, CSSaveDataScript.m_TotalChildhoodCoins);
		// These values go straight to PlayerPrefs, which the boot above pointed at this test's
		// file, so the next boot loads them.
		PlayerPrefs.SetInt("TutorialStep", (int)CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND);
		PlayerPrefs.SetInt(CSGlobalDefineScript.ITEM_TYPE.I_ROCKET.ToString(), 5);
		PlayerPrefs.SetInt(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02.ToString(), 1);
		PlayerPrefs.SetInt(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_01.ToString(), 1);
		PlayerPrefs.SetInt(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_01.ToString(), 1);
		PlayerPrefs.SetInt(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02.ToString(), 1);
		PlayerPrefs.SetInt("Game Coin", 40);

		// With step PRESS_PLAY_SECOND stored, the load is expected to give 300 coins instead of
		// the stored 40. The rocket's stored 5 and BIKINI_02's stored 1 become 0. Slot 0 of the
		// swimsuits and swimrings reads -1 although 1 was stored, and SWIMRING_02 keeps its 1.
		Boot(FreePort(), "dev-rules", prefs);
		Shell.Run("wait 0.1");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND, CSSaveDataScript.m_TutorialStep);
		Assert.Equal(300, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(0, CSSaveDataScript.m_ItemSaveArray[0].m_Count);
		Assert.Equal(0, CSSaveDataScript.m_BikiniSaveArray[1].m_Count);
		Assert.Equal(-1, CSSaveDataScript.m_BikiniSaveArray[0].m_Count);
		Assert.Equal(-1, CSSaveDataScript.m_SwimringSaveArray[0].m_Count);
		Assert.Equal(1, CSSaveDataScript.m_SwimringSaveArray[1].m_Count);

		// The Tutorial flag ends the tutorial whatever the step says; then they load as stored.
		PlayerPrefs.SetInt("Tutorial", 1);
		// Same file, now with Tutorial set to 1: the step loads as END, and the rocket's 5,
		// BIKINI_02's 1 and the 40 coins load as stored.
		Boot(FreePort(), "dev-rules", prefs);
		Shell.Run("wait 0.1");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.END, CSSaveDataScript.m_TutorialStep);
		Assert.Equal(5, CSSaveDataScript.m_ItemSaveArray[0].m_Count);
		Assert.Equal(1, CSSaveDataScript.m_BikiniSaveArray[1].m_Count);
		Assert.Equal(-1, CSSaveDataScript.m_BikiniSaveArray[0].m_Count);
		Assert.Equal(40, CSSaveDataScript.m_TotalCoins);
	}

	[Fact]
	public void SyncMergesTheLoginReplyAndSendsEverySave()
	{
		// Port 0 lets the server choose its port, which is read back through server.Port. The test
		// then expects an announcement count of 2 and the given announcement address with 1
		// appended.
		GameServer server = new GameServer(0, 2, "http://news.example/").Start();
		// This static outlives earlier boots, so it is reset before the wait below compares it
		// with 2.
		CSSaveDataScript.m_AnnounceCount = 0;
		try
		{
			// A new player at the first tutorial step gets the fixed starting coins; getAN fills the announcement.
			Boot(server.Port, "dev-new");
			WaitUntil(() => InModule(CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE) && CSSaveDataScript.m_AnnounceCount == 2);
			Assert.Equal("http://news.example/1", CSSaveDataScript.m_AnnounceUrl);
			Assert.Equal(500, CSSaveDataScript.m_TotalCoins);
			Assert.Equal(10, CSSaveDataScript.m_TotalChildhoodCoins);

			// A player the server knows (tutorial over): a fresh device adopts its progress.
			string en = "0110" + "1000" + "0000" + "0000";
			// The other device stores a finished tutorial and values under short keys. The asserts
			// below pair them up as follows: gc and cc are the two coin counts, rk is item 0's
			// count, and cl02 is BIKINI_02's count. Character i of en and of fi gives the sea
			// theme's unlock and first-finish flags for level i. sc02 is level 1's best score.
			AsOtherDevice(server.Port, "dev-old", "{\"tu\":25,\"gc\":4321,\"cc\":12,\"rk\":5,\"cl02\":1,\"en\":\"" + en
				+ "\",\"fi\":\"0100000000000000\",\"sc02\":900}");
			// A new device logging in with the same uid must take over the server's progress in
			// place of its own new save.
			string prefs = Boot(server.Port, "dev-old");
			WaitUntil(() => InModule(CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE) && CSSaveDataScript.m_TotalCoins == 4321);
			Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.END, CSSaveDataScript.m_TutorialStep);
			Assert.Equal(12, CSSaveDataScript.m_TotalChildhoodCoins);
			Assert.Equal(5, CSSaveDataScript.m_ItemSaveArray[0].m_Count);
			Assert.Equal(1, CSSaveDataScript.m_BikiniSaveArray[1].m_Count);
			CSSaveDataScript.CSThemeSceneSaveData sea = CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA];
			Assert.True(sea.m_LevelUnLock[1] && sea.m_LevelUnLock[2] && !sea.m_LevelUnLock[3]);
			Assert.True(sea.m_IsFinishFirst[1] && !sea.m_IsFinishFirst[2]);
			Assert.Equal(900, sea.m_BestScore[1]);
			Assert.True(CSSaveDataScript.m_ThemeSceneSaveData[(int)CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC].m_IsBuy);
			// The merged coins are also written to the local preferences file.
			Assert.Contains("4321", Shell.Run("prefs"));

			// Every save goes to the server while connected; the next login returns it.
			CSSaveDataScript.m_TotalCoins = 99;
			CSSaveDataScript.SaveCoins();
			CSSaveDataScript.m_ItemSaveArray[1].m_Count = 7;
			CSSaveDataScript.SaveItem();
			// Saves reach the server after a delay, so this polls with fresh logins until item 1's
			// count of 7 shows up as bu. The coins saved earlier must then be there too, as gc 99.
			WaitUntil(() => AsOtherDevice(server.Port, "dev-old", null).Contains("\"bu\":7"));
			Assert.Contains("\"gc\":99", AsOtherDevice(server.Port, "dev-old", null));
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void RanksWithNobodySignedIn()
	{
		GameServer server = new GameServer(0).Start();
		// Counts rank callbacks. The same delegate instance is removed in finally.
		int backs = 0;
		Action back = () => backs++;
		CSSaveDataScript.m_OnSingleRankBack += back;
		try
		{
			// Seeds another player with a Facebook id and a score of 800. With nobody signed in,
			// none of it may reach the local ranks.
			AsOtherDevice(server.Port, "dev-friend", "{\"fid\":\"F-friend\",\"sc01\":800}");
			// Cleared first, so ranks left over from earlier boots cannot decide the all-zero
			// check.
			Array.Clear(CSSaveDataScript.m_ScoreRank, 0, CSSaveDataScript.m_ScoreRank.Length);
			Boot(server.Port, "dev-alone");
			WaitUntil(() => InModule(CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE));
			Assert.False(CSFacebookEventHandler.s_IsLoggedIn);

			CSSaveDataScript.GetRank();
			CSSaveDataScript.GetSingleRank(0);
			// Both requests together give exactly one callback, already before any frame runs.
			Assert.Equal(1, backs);
			// Game time, then real time for the socket thread, then game time again. A late reply
			// would raise the count above 1.
			Shell.Run("wait 0.5");
			Thread.Sleep(100);
			Shell.Run("wait 0.5");
			Assert.Equal(1, backs);
			Assert.All(CSSaveDataScript.m_ScoreRank, rank => Assert.Equal(0, rank));
		}
		finally
		{
			CSSaveDataScript.m_OnSingleRankBack -= back;
			server.Stop();
		}
	}
}

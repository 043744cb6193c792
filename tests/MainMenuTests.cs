using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, the daily login reward and the tutorial, played through the host.
/// </summary>
public class MainMenuTests
{
	const string Anchor = "UI Root/Anchor/";
	const string Menu = Anchor + "MainMenu(Clone)/Menu/";
	const string Accessory = Anchor + "MainMenu(Clone)/AccessoryButton/";
	const string Reward = Anchor + "LoginRewardPanel(Clone)/";
	const string Hints = Anchor + "TutorialHints(Clone)";
	const string Pages = Anchor + "TutorialPages(Clone)/";

	/// <summary>
	/// Boots with these saved values and enters the main menu module, as the connect step does
	/// once the server answers; the menu's intro is not run yet.
	/// </summary>
	static string Boot(params (string key, object value)[] saved)
	{
		return TestGame.BootToMainMenu(() =>
		{
			foreach ((string key, object value) in saved)
			{
				if (value is string)
					PlayerPrefs.SetString(key, (string)value);
				else
					PlayerPrefs.SetInt(key, (int)value);
			}
		});
	}

	/// <summary>A saved game past the tutorial, with these coins; the login reward taken today unless given.</summary>
	static string BootAfterTutorial(int coins, params (string key, object value)[] saved)
	{
		(string, object)[] all = new (string, object)[saved.Length + 3];
		all[0] = ("Tutorial", 1);
		all[1] = ("Game Coin", coins);
		all[2] = ("LoginRewardDate", DateTime.Now.Ticks.ToString());
		saved.CopyTo(all, 3);
		return Boot(all);
	}

	static string Saved(string key, object value)
	{
		return key + "\t" + (value is string ? "string" : "int") + "\t" + value + "\n";
	}

	static Vector3 Position(string path)
	{
		return Shell.Find(path).transform.localPosition;
	}

	[Fact]
	public void MainMenuFliesInLocksTheTutorialButtonsAndPlayOpensTheThemeList()
	{
		GameServer server = new GameServer(0, 1, "http://news.example/").Start();
		try
		{
			CSSocketClient.s_Port = server.Port;
			// The announcement is shown once per run: forget an earlier test's showing.
			typeof(CSMainMenuControlScript).GetField("m_didShowBulletin", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			CSSaveDataScript.m_AnnounceUrl = string.Empty;
			TestGame.Boot("--prefs", Path.GetTempFileName());
			// Logo, fade, the connect panel, then the main menu with the server's announcement.
			for (DateTime end = DateTime.Now.AddSeconds(10); Shell.Find(Menu + "Angel1") == null; Thread.Sleep(5))
			{
				Assert.True(DateTime.Now < end, "no main menu");
				Shell.Run("wait 0.1");
			}
			// A frame is run only once the socket has something for it, so the intro's clock starts here.
			System.Collections.ICollection received = (System.Collections.ICollection)typeof(CSSocketClient)
				.GetField("m_Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CSSocketClient.Instance);
			for (DateTime end = DateTime.Now.AddSeconds(2); CSSaveDataScript.m_AnnounceUrl.Length == 0; Thread.Sleep(5))
			{
				Assert.True(DateTime.Now < end, "no announcement");
				if (received.Count > 0)
					Shell.Run("wait 0.03");
			}

			// The angels fly in one after another (Angel3, Angel2, then Angel1), then the buttons slide in.
			Shell.Run("wait 0.9");
			Assert.True(Shell.Find(Menu + "Angel3").GetComponent<UISprite>().color.a > 0.5f);
			Assert.True(Shell.Find(Menu + "Angel1").GetComponent<UISprite>().color.a < 0.1f);
			string web = TestGame.Printed(() => Shell.Run("wait 0.6"));
			Assert.Equal(Color.white, Shell.Find(Menu + "Angel1").GetComponent<UISprite>().color);
			Assert.True(Position(Menu + "PlayButton").x > 700f);
			web += TestGame.Printed(() => Shell.Run("wait 1.5"));
			Assert.Equal(new Vector3(250f, 150f, 0f), Position(Menu + "PlayButton"));
			Assert.Equal(new Vector3(250f, -50f, 0f), Position(Menu + "CollectButton"));
			Assert.Equal(new Vector3(-420f, 270f, 0f), Position(Accessory + "BackButton"));

			// At the first tutorial step collect and coupon are off; the coins are the server's start.
			string shown = Shell.Run("show " + Anchor + "MainMenu(Clone)");
			Assert.Contains("PlayButton sprite=PlayButton button=on", shown);
			Assert.Contains("CouponButton sprite=CouponButton button=off", shown);
			Assert.Contains("CollectButton sprite=CollectButton button=off", shown);
			Assert.Contains("Coins label=\"500\"", shown);
			Assert.Contains("ChildhoodCoins label=\"10\"", shown);
			Assert.DoesNotContain("Badge", shown);
			// The server gave an announcement address: its page opened.
			Assert.Contains("web view: http://news.example/1", web);

			// Play opens the theme list and the menu slides away; the tutorial moves on.
			Shell.Run("click " + Menu + "PlayButton");
			Shell.Run("wait 1");
			Assert.NotNull(Shell.Find(Anchor + "ThemeList(Clone)"));
			Assert.Equal(1500f, Position(Menu.TrimEnd('/')).x, 1);
			Assert.Equal(CSPanelControllerScript.MENU_TYPE.THEME_MENU, CSPanelControllerScript.MenuType);
			Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME, CSSaveDataScript.m_TutorialStep);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void WithoutAccessoryButtonsTheMenuStillShowsTheTutorialHint()
	{
		Boot();
		// The menu's Start allows a scene without the tagged accessory buttons.
		Shell.Find(Anchor + "MainMenu(Clone)/AccessoryButton").tag = "Untagged";
		Shell.Run("wait 3");
		Assert.Equal(new Vector3(250f, 150f, 0f), Position(Menu + "PlayButton"));
		Assert.Contains("PlayGamePanel alpha", Shell.Run("show " + Hints));
	}

	[Fact]
	public void AnnouncementOpensOncePerRun()
	{
		typeof(CSMainMenuControlScript).GetField("m_didShowBulletin", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		BootAfterTutorial(100);
		CSSaveDataScript.m_AnnounceUrl = "http://news.example/1";
		Assert.Contains("web view: http://news.example/1", TestGame.Printed(() => Shell.Run("wait 3")));
		// A new main menu in the same run does not show it again.
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
		Assert.DoesNotContain("web view", TestGame.Printed(() => Shell.Run("wait 3")));
	}

	[Fact]
	public void CoinLabelsFollowEveryChange()
	{
		BootAfterTutorial(1234, ("Childhood Coin", 7));
		Shell.Run("wait 3");
		Assert.Contains("Coins label=\"1234\"", Shell.Run("show " + Accessory + "Coins"));
		CSSaveDataScript.m_TotalCoins -= 34;
		CSSaveDataScript.m_TotalChildhoodCoins += 1;
		Shell.Run("wait 0.1");
		Assert.Contains("Coins label=\"1200\"", Shell.Run("show " + Accessory + "Coins"));
		Assert.Contains("ChildhoodCoins label=\"8\"", Shell.Run("show " + Accessory + "ChildhoodCoins"));
	}

	[Fact]
	public void CouponButtonOpensTheCouponAddress()
	{
		BootAfterTutorial(100);
		Shell.Run("wait 3");
		Assert.Contains("CouponButton sprite=CouponButton button=on", Shell.Run("show " + Menu + "CouponButton"));
		CSSaveDataScript.m_CouponUrl = "http://coupon.example/?id=dev";
		Assert.Contains("web view: http://coupon.example/?id=dev", TestGame.Printed(() => Shell.Run("click " + Menu + "CouponButton")));
	}

	[Fact]
	public void BackButtonClosesTheSubPanelAndTheThemeListBringsTheMenuBack()
	{
		BootAfterTutorial(100);
		Shell.Run("wait 3");
		// The mission button opens the mission panel; the back button closes it.
		Shell.Run("click " + Accessory + "MissionButton");
		Shell.Run("wait 1");
		Assert.Equal(Vector3.zero, Position(Anchor + "TaskPanel(Clone)"));
		Shell.Run("click " + Accessory + "BackButton");
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Anchor + "TaskPanel(Clone)"));
		Assert.Null(CSPanelControllerScript.CurrentPanel);

		// Back fades the theme list opened by Play out, and the menu slides back in.
		Shell.Run("click " + Menu + "PlayButton");
		Shell.Run("wait 1");
		Assert.Equal("", Shell.Run("click " + Accessory + "BackButton"));
		Shell.Run("wait 1.5");
		Assert.Null(Shell.Find(Anchor + "ThemeList(Clone)"));
		Assert.Equal(new Vector3(0f, 0f, 30f), Position(Menu.TrimEnd('/')));
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.MAIN_MENU, CSPanelControllerScript.MenuType);
	}

	[Fact]
	public void LeavingForGamePlayKeepsTheMenuAwayUntilItIsShownAgain()
	{
		BootAfterTutorial(100);
		Shell.Run("wait 3");
		TestGame.ToCharacterSelect();
		Shell.Run("click " + Anchor + "CharacterSelectMenu(Clone)/PlayButton");
		Shell.Run("wait 3");
		Assert.True(CSCallSubPanelScript.m_IsGoToGamePlay);
		Assert.Equal("GAMEPLAY_MODULE", CSModuleSystemInterface.Instance.CurrentModule().name);
		Assert.Null(Shell.Find(Anchor + "MainMenu(Clone)"));
		Assert.Null(Shell.Find(Anchor + "ThemeList(Clone)"));
		Assert.Null(Shell.Find(Anchor + "LevelMenu(Clone)"));
		Assert.Null(Shell.Find(Anchor + "CharacterSelectMenu(Clone)"));

		// Back in the main menu, the game is in the menus again.
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
		Shell.Run("wait 3");
		Assert.False(CSCallSubPanelScript.m_IsGoToGamePlay);
		Assert.Equal(new Vector3(250f, 150f, 0f), Position(Menu + "PlayButton"));
	}

	[Fact]
	public void DailyLoginRewardIsGrantedStampedAndSaved()
	{
		string prefs = Boot(("Tutorial", 1), ("Game Coin", 1000));
		Shell.Run("wait 3");
		// No reward taken yet: the panel opens after the menu's intro, then today's tile is stamped.
		Assert.NotNull(Shell.Find(Reward + "Items/Day1"));
		Shell.Run("wait 1");
		Assert.Equal(Color.white, Shell.Find(Reward + "Items/Day1/UIMarked").GetComponent<UISprite>().color);
		Assert.Equal(0f, Shell.Find(Reward + "Items/Day2/UIMarked").GetComponent<UISprite>().color.a);
		Assert.Contains("Count label=\"100\"", Shell.Run("show " + Reward + "Items/Day1"));
		Assert.Equal(1100, CSSaveDataScript.m_TotalCoins);
		string saved = Shell.Run("prefs");
		Assert.Contains(Saved("Game Coin", 1100), saved);
		Assert.Contains(Saved("LoginReward", 1), saved);
		Assert.Contains(Saved("LoginRewardGroup", 0), saved);

		// The reward popup shows it; its OK hides it, then the close button closes the panel.
		Shell.Run("wait 1");
		string popup = Shell.Run("show " + Anchor + "Notification(Clone)");
		Assert.Contains("Icon sprite=UICOIN", popup);
		Assert.Contains("Desc label=\"Reward x100\"", popup);
		Shell.Run("click " + Anchor + "Notification(Clone)/Root/OKButton");
		Shell.Run("click " + Reward + "Frame/CloseButton");
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Anchor + "Notification(Clone)"));
		Assert.Null(Shell.Find(Anchor + "LoginRewardPanel(Clone)"));

		// Taken today: the next start offers nothing.
		TestGame.Boot("--prefs", prefs);
		Shell.Run("wait 1");
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
		Shell.Run("wait 4");
		Assert.Null(Shell.Find(Anchor + "LoginRewardPanel(Clone)"));
	}

	[Fact]
	public void LoginRewardWaitsAFullDayAndMarksTheClaimedDays()
	{
		BootAfterTutorial(0, ("LoginReward", 2), ("LoginRewardDate", DateTime.Now.AddHours(-23).Ticks.ToString()));
		Shell.Run("wait 4");
		Assert.Null(Shell.Find(Anchor + "LoginRewardPanel(Clone)"));

		BootAfterTutorial(0, ("LoginReward", 2), ("LoginRewardDate", DateTime.Now.AddHours(-25).Ticks.ToString()));
		Shell.Run("wait 4");
		// Days 1 and 2 are marked, day 3 (an item: one wing) is stamped and granted.
		Assert.Equal(1f, Shell.Find(Reward + "Items/Day2/UIMarked").GetComponent<UISprite>().color.a);
		Assert.Equal(1f, Shell.Find(Reward + "Items/Day3/UIMarked").GetComponent<UISprite>().color.a);
		Assert.Equal(0f, Shell.Find(Reward + "Items/Day4/UIMarked").GetComponent<UISprite>().color.a);
		Assert.Contains("Icon sprite=UIItemWing", Shell.Run("show " + Reward + "Items/Day3"));
		Assert.Equal(-660f, Position(Reward + "Items").x);
		Assert.Equal(1, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_WING].m_Count);
		Assert.Contains(Saved("LoginReward", 3), Shell.Run("prefs"));
	}

	[Fact]
	public void TheSeventhDayGivesASwimsuitThenTheNextGroupStarts()
	{
		string twoDaysAgo = DateTime.Now.AddDays(-2).Ticks.ToString();
		BootAfterTutorial(0, ("LoginReward", 6), ("LoginRewardDate", twoDaysAgo));
		Shell.Run("wait 4");
		Assert.Contains("Icon sprite=UIBikini_04", Shell.Run("show " + Reward + "Items/Day7"));
		Assert.Contains(Saved("BIKINI_04", 1), Shell.Run("prefs"));
		Assert.Contains(Saved("LoginReward", 7), Shell.Run("prefs"));

		BootAfterTutorial(0, ("LoginReward", 7), ("LoginRewardGroup", 3), ("LoginRewardDate", twoDaysAgo));
		Shell.Run("wait 4");
		// Group 4 wraps to group 1, day 1: nothing marked before it, 100 coins.
		Assert.Equal(1f, Shell.Find(Reward + "Items/Day1/UIMarked").GetComponent<UISprite>().color.a);
		Assert.Equal(0f, Shell.Find(Reward + "Items/Day2/UIMarked").GetComponent<UISprite>().color.a);
		Assert.Equal(100, CSSaveDataScript.m_TotalCoins);
		string saved = Shell.Run("prefs");
		Assert.Contains(Saved("LoginRewardGroup", 0), saved);
		Assert.Contains(Saved("LoginReward", 1), saved);
	}

	/// <summary>Exactly one hint panel is on show, this one, faded in.</summary>
	static void AssertHint(string panel)
	{
		string shown = Shell.Run("show " + Hints);
		Assert.Contains(" " + panel + " alpha=1.00\n", shown);
		Assert.Single(shown.Split(" alpha="), part => part.EndsWith("Panel"));
	}

	static void Click(string path)
	{
		Assert.Equal("", Shell.Run("click " + path));
		Shell.Run("wait 1.5");
	}

	[Fact]
	public void TutorialPagesBounceInFollowTheCentredPageAndCloseRestoringTime()
	{
		// Home opens the pages at this step (TutorialTests); here they open with time stopped.
		Boot(("TutorialStep", (int)CSSaveDataScript.TUTORIALSTEP_TYPE.TUTORIAL_OVER));
		Shell.Run("wait 3");
		Time.timeScale = 0f;
		CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.TUTORIAL_PANEL);
		Shell.Run("wait 0.3");
		float scale = Shell.Find(Anchor + "TutorialPages(Clone)").transform.localScale.x;
		Assert.InRange(scale, 0.05f, 0.99f);
		Assert.False(Shell.Find(Pages + "Scroll/Grid/Page2").activeSelf);
		Shell.Run("wait 0.6");
		Assert.Equal(Vector3.one, Shell.Find(Anchor + "TutorialPages(Clone)").transform.localScale);
		Assert.True(Shell.Find(Pages + "Scroll/Grid/Page2").activeSelf);
		Assert.Equal(new Vector3(850f, 0f, 0f), Position(Pages + "Scroll/Grid/Page2"));

		// Dragging to the third page moves the dot there.
		Shell.Find(Pages + "Scroll").transform.localPosition = new Vector3(-1650f, 0f, 0f);
		Shell.Run("wait 0.1");
		Assert.True(Shell.Find(Pages + "Dots/Dot3").GetComponent<UICheckbox>().isChecked);
		Assert.False(Shell.Find(Pages + "Dots/Dot1").GetComponent<UICheckbox>().isChecked);

		Shell.Run("click " + Pages + "CloseButton");
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Anchor + "TutorialPages(Clone)"));
		Assert.Equal(1f, Time.timeScale);
	}
}

/*
 * Drives the theme list, the level menu and the character select menu through the host's shell
 * commands ("click", "wait", "show", "prefs"), then checks both the shown widget text and the
 * saved PlayerPrefs lines. Every test starts from Boot, which seeds saved values before the main
 * menu module is entered and then waits for the menu's intro to finish. Key and Saved build saved
 * key names and the exact lines the "prefs" command prints, so assertions match whole saved
 * entries. OpenLevelMenu chains the Play click and a theme row click, waiting after each for the
 * panels to slide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The theme list, the level menu and the character select menu, played through the host.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Hierarchy paths under the UI root; "(Clone)" names an instantiated prefab, and the trailing
	/// slash lets a child name be appended directly.
	/// </summary>
	const string Anchor = "UI Root/Anchor/";
	const string Play = Anchor + "MainMenu(Clone)/Menu/PlayButton";
	const string Back = Anchor + "MainMenu(Clone)/AccessoryButton/BackButton";
	const string Themes = Anchor + "ThemeList(Clone)/";
	const string Levels = Anchor + "LevelMenu(Clone)/";
	const string Select = Anchor + "CharacterSelectMenu(Clone)/";

	/// <summary>
	/// Short aliases so Key calls and m_ThemeSceneSaveData indexing stay readable.
	/// </summary>
	const CSGlobalDefineScript.SCENE_TYPE SEA = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;
	const CSGlobalDefineScript.SCENE_TYPE TITANIC = CSGlobalDefineScript.SCENE_TYPE.SCENE_TITANIC;

	/// <summary>
	/// Boots a saved game (past the tutorial unless told, today's login reward taken) with these
	/// coins and saved values, and enters the main menu. The connect step needs the server, so the
	/// main menu module is entered directly.
	/// </summary>
	static string Boot(int coins, bool tutorialOver, params (string key, int value)[] saved)
	{
		// The seeding runs in this order, so a key passed in saved that matches one set here (for
		// example "Tutorial" or "Childhood Coin") overwrites it.
		string prefs = TestGame.BootToMainMenu(() =>
		{
			TestGame.RewardTaken();
			PlayerPrefs.SetInt("Tutorial", tutorialOver ? 1 : 0);
			PlayerPrefs.SetInt("Game Coin", coins);
			// Childhood coins are always 10 here;
			// AngelBoughtWithChildhoodCoinsIsRefusedWithoutEnough relies on 10 being below the 30
			// price.
			PlayerPrefs.SetInt("Childhood Coin", 10);
			foreach ((string key, int value) in saved)
				PlayerPrefs.SetInt(key, value);
		});
		// Three seconds lets the main menu's fly-in end so Play is in place; the returned string
		// is the prefs file path, which ThemeBoughtWithoutEnoughCoinsSpendsNothing reads back with
		// File.ReadAllText.
		Shell.Run("wait 3");
		return prefs;
	}

	/// <summary>The key CSSaveDataScript saves a level's value under, e.g. its Finish flag.</summary>
	static string Key(CSGlobalDefineScript.SCENE_TYPE scene, string field, int level)
	{
		// Enum ToString gives the member name, so Key(SEA, "Finish", 3) yields "SCENE_SEAFinish3";
		// level is the zero-based index, so 3 is the fourth level.
		return scene.ToString() + field + level;
	}

	static string Saved(string key, int value)
	{
		// The trailing newline keeps a match exact: Saved("Game Coin", 500) cannot match inside a
		// "Game Coin\tint\t5000" line.
		return key + "\tint\t" + value + "\n";
	}

	/// <summary>
	/// row is a child name under ThemeList: "Theme" is the first row and "Theme(Clone)" the row
	/// instantiated after it.
	/// </summary>
	static void OpenLevelMenu(string row)
	{
		Shell.Run("click " + Play);
		Shell.Run("wait 1");
		Shell.Run("click " + Themes + row);
		Shell.Run("wait 1");
	}

	[Fact]
	public void ThemeListOffersTheNextThemeAndOpensOneLevelMenu()
	{
		// 2500 coins with sea level 4 finished puts Titanic on sale at 2000; buying it leaves 2500
		// - 2000 = 500, checked below.
		Boot(2500, true, (Key(SEA, "Finish", 3), 1));
		Shell.Run("click " + Play);
		Shell.Run("wait 1");

		// Sea is bought; Titanic (sea level 4 finished) is for sale; Skypark is locked.
		Assert.Contains("Name label=\"海洋\"", Shell.Run("show " + Themes + "Theme"));
		string titanic = Shell.Run("show " + Themes + "Theme(Clone)");
		Assert.Contains("Theme(Clone) sprite=Theme button=off", titanic);
		Assert.Contains("Price label=\"2000\"", titanic);
		Assert.DoesNotContain("UILock", titanic);
		// The list holds four direct children, matching the theme rows and not a single entry per
		// theme.
		Assert.Equal(4, Shell.Find(Anchor + "ThemeList(Clone)").transform.GetChildCount());

		Shell.Run("click " + Themes + "Theme(Clone)/BuyButton");
		titanic = Shell.Run("show " + Themes + "Theme(Clone)");
		Assert.Contains("Theme(Clone) sprite=Theme button=on", titanic);
		Assert.DoesNotContain("BuyButton", titanic);
		string prefs = Shell.Run("prefs");
		Assert.Contains(Saved("Game Coin", 500), prefs);
		Assert.Contains(Saved(TITANIC.ToString(), 1), prefs);
		Assert.Contains(Saved(Key(TITANIC, "LevelUnlock", 0), 1), prefs);

		// The sea's level menu opens; while it is there, no second one opens.
		Shell.Run("click " + Themes + "Theme");
		// The second click comes with no wait after the first, while the sea's level menu is still
		// opening.
		Shell.Run("click " + Themes + "Theme(Clone)");
		Shell.Run("wait 1");
		int menus = 0;
		// Shell.Find returns only one match, so the anchor's children are counted by name to prove
		// no second LevelMenu was made.
		foreach (Transform child in SceneBuilder.Anchor)
			if (child.name == "LevelMenu(Clone)")
				menus++;
		Assert.Equal(1, menus);
		Assert.Contains("ScenePic sprite=UIScenes_01", Shell.Run("show " + Levels + "ScenePic"));
	}

	[Fact]
	public void ThemeBoughtWithoutEnoughCoinsSpendsNothing()
	{
		string file = Boot(1999, true, (Key(SEA, "Finish", 3), 1));
		Shell.Run("click " + Play);
		Shell.Run("wait 1");
		Shell.Run("click " + Themes + "Theme(Clone)/BuyButton");
		Assert.Contains("BuyButton", Shell.Run("show " + Themes + "Theme(Clone)"));
		Assert.Equal(1999, CSSaveDataScript.m_TotalCoins);
		Assert.False(CSSaveDataScript.m_ThemeSceneSaveData[(int)TITANIC].m_IsBuy);
		Assert.DoesNotContain(Saved(TITANIC.ToString(), 1), File.ReadAllText(file));
		// The player is told, and OK closes the notice.
		Shell.Run("wait 1");
		Assert.Contains("label=\"Not enough coins\"", Shell.Run("show " + Anchor + "Notification(Clone)"));
		Shell.Run("click " + Anchor + "Notification(Clone)/Root/OKButton");
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Anchor + "Notification(Clone)"));
	}

	[Fact]
	public void DuringTheTutorialOnlyTheTutorialThemeShowsAndItsClickMovesTheStepOn()
	{
		// Tutorial flag 0 and no coins: the theme list must offer only the tutorial theme.
		Boot(0, false);
		Shell.Run("click " + Play);
		Shell.Run("wait 1");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_THEME, CSSaveDataScript.m_TutorialStep);
		Assert.Contains("Name label=\"教學\"", Shell.Run("show " + Themes + "Theme"));
		Assert.Null(Shell.Find(Themes + "Theme(Clone)"));

		Shell.Run("click " + Themes + "Theme");
		Shell.Run("wait 1");
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.VIEW_REFEREE, CSSaveDataScript.m_TutorialStep);
		Assert.NotNull(Shell.Find(Anchor + "LevelMenu(Clone)"));
	}

	[Fact]
	public void LevelMenuShowsLevelsRefereeRankAndBuysALevel()
	{
		// Level index 0 is finished with a two-star rank, which opens level 2 for sale (UINew) and
		// leaves level 3 locked.
		Boot(1000, true, (Key(SEA, "Finish", 0), 1), (Key(SEA, "Rank", 0), (int)CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR));
		OpenLevelMenu("Theme");

		string menu = Shell.Run("show " + Anchor + "LevelMenu(Clone)");
		Assert.Contains("LevelMenu(Clone) alpha=1.00", menu);
		Assert.DoesNotContain("Referee", menu);
		Assert.DoesNotContain("BuyButton", menu);
		Assert.Equal("Level1 sprite=Level1 button=on\n", Shell.Run("show " + Levels + "LevelTable/Level1"));
		Assert.Contains("UINew", Shell.Run("show " + Levels + "LevelTable/Level2"));
		Assert.Contains("Level3 sprite=Level3 button=off\n  UILock", Shell.Run("show " + Levels + "LevelTable/Level3"));

		// An open level: raised, with its referee and its best rank (two stars).
		Shell.Run("click " + Levels + "LevelTable/Level1");
		Shell.Run("wait 1");
		// A selected level is raised to y = 15; selecting another sets it back to 0, as checked
		// after the Level2 click.
		Assert.Equal(15f, Shell.Find(Levels + "LevelTable/Level1").transform.localPosition.y, 2);
		string referee = Shell.Run("show " + Levels + "Referee");
		Assert.Contains("Name label=\"巴卡:\"", referee);
		Assert.Contains("Desc label=\"喜歡萌\"", referee);
		Assert.Contains("Head sprite=UIReferee_01", referee);
		// Only the ring's green channel is checked, to three places, against 219/255.
		Assert.Equal(219f / 255f, Shell.Find(Levels + "Referee/UIRing").GetComponent<UISprite>().color.g, 3);
		string rank = Shell.Run("show " + Levels + "RankGroup");
		Assert.Contains("Star2", rank);
		Assert.DoesNotContain("Star3", rank);

		// A locked level that is for sale: its price and the lock instead of referee and rank.
		Shell.Run("click " + Levels + "LevelTable/Level2");
		Shell.Run("wait 1");
		Assert.Equal(0f, Shell.Find(Levels + "LevelTable/Level1").transform.localPosition.y, 2);
		string buy = Shell.Run("show " + Levels + "BuyButton");
		Assert.Contains("Price label=\"300\"", buy);
		Assert.True(Shell.Find(Levels + "UILock").activeSelf);
		Assert.False(Shell.Find(Levels + "Referee").activeSelf);
		Assert.False(Shell.Find(Levels + "RankGroup").activeSelf);

		// The 300 price is paid from 1000, leaving 700, and the level's unlock flag is saved under
		// Key(SEA, "LevelUnlock", 1).
		Shell.Run("click " + Levels + "BuyButton");
		Shell.Run("wait 1");
		Assert.Contains(Saved("Game Coin", 700), Shell.Run("prefs"));
		Assert.Contains(Saved(Key(SEA, "LevelUnlock", 1), 1), Shell.Run("prefs"));
		Assert.False(Shell.Find(Levels + "BuyButton").activeSelf);
		Assert.False(Shell.Find(Levels + "UILock").activeSelf);
		Assert.Contains("Name label=\"金桃緹:\"", Shell.Run("show " + Levels + "Referee"));
		Assert.DoesNotContain("UINew", Shell.Run("show " + Levels + "LevelTable/Level2"));

		// The back button fades the menu out.
		Shell.Run("click " + Back);
		// A quarter second into the fade the alpha is strictly between 0 and 1; after another half
		// second the menu is destroyed and the theme menu is current again.
		Shell.Run("wait 0.25");
		Assert.InRange(Shell.Find(Anchor + "LevelMenu(Clone)").GetComponent<UIPanel>().alpha, 0.01f, 0.99f);
		Shell.Run("wait 0.5");
		Assert.Null(Shell.Find(Anchor + "LevelMenu(Clone)"));
		Assert.Equal(CSPanelControllerScript.MENU_TYPE.THEME_MENU, CSPanelControllerScript.MenuType);
	}

	[Fact]
	public void LevelBoughtWithoutEnoughCoinsStaysLocked()
	{
		// 299 coins is one short of level 2's 300 price.
		Boot(299, true, (Key(SEA, "Finish", 0), 1));
		OpenLevelMenu("Theme");
		Shell.Run("click " + Levels + "LevelTable/Level2");
		Shell.Run("click " + Levels + "BuyButton");
		Shell.Run("wait 1");
		Assert.Equal(299, CSSaveDataScript.m_TotalCoins);
		Assert.False(CSSaveDataScript.m_ThemeSceneSaveData[(int)SEA].m_LevelUnLock[1]);
		Assert.True(Shell.Find(Levels + "BuyButton").activeSelf);
		Assert.Contains("UINew", Shell.Run("show " + Levels + "LevelTable/Level2"));
	}

	[Fact]
	public void StageMenuBuyButtonRefreshesTheLevelMenuThroughChangeLevel()
	{
		// Nothing in the files enables the stage menu pieces; the test enables them as the stage
		// menu would.
		Boot(1000, true, (Key(SEA, "Finish", 0), 1));
		OpenLevelMenu("Theme");
		Shell.Run("click " + Levels + "LevelTable/Level2");
		Shell.Run("wait 1");
		// Enable is called by hand on the LevelControl so its per-level buy buttons and scene
		// photos exist for this test.
		Shell.Find(Levels + "LevelControl").GetComponent<CSLevelControlScript>().Enable(SEA);
		Assert.Contains("Price label=\"300\"", Shell.Run("show " + Levels + "LevelControl/Level2/BuyButton"));
		Assert.Contains("ScenePhoto sprite=UIScenes_01", Shell.Run("show " + Levels + "LevelControl/Level1/ScenePhoto"));

		Shell.Run("click " + Levels + "LevelControl/Level2/BuyButton");
		// The stage menu's buy spends the same 300 as the level menu's own button, 1000 - 300 =
		// 700.
		Assert.Equal(700, CSSaveDataScript.m_TotalCoins);
		// The level menu, sent ChangeLevel with the scene, shows its chosen level (2) as open.
		Assert.False(Shell.Find(Levels + "BuyButton").activeSelf);
		// With the level bought, the level menu hides its own buy button and shows the referee
		// again.
		Assert.True(Shell.Find(Levels + "Referee").activeSelf);
	}

	[Fact]
	public void CharacterSelectOpensSwitchesPanelsBuysAnAngelAndCloses()
	{
		// 5000 coins cover the 3000 angel price, leaving 2000.
		Boot(5000, true, (Key(SEA, "Finish", 0), 1));
		OpenLevelMenu("Theme");
		// A level not bought yet is refused, with its sound.
		Shell.Run("click " + Levels + "LevelTable/Level2");
		Shell.Run("wait 1");
		Shell.Run("show " + Levels + "GoButton");
		Shell.Run("click " + Levels + "GoButton");
		// The refusal is read back from the Go button's shown state; no character select menu is
		// created.
		Assert.Contains("DENIED\n", Shell.Run("show " + Levels + "GoButton"));
		Assert.Null(Shell.Find(Anchor + "CharacterSelectMenu(Clone)"));

		Shell.Run("click " + Levels + "LevelTable/Level1");
		Shell.Run("wait 1");
		Shell.Run("click " + Levels + "GoButton");
		Shell.Run("wait 1");
		// Go slides the character select menu to y = 0 and the level menu down to -1500; the back
		// button returns it to -25 below.
		Assert.Equal(0f, Shell.Find(Anchor + "CharacterSelectMenu(Clone)").transform.localPosition.y, 2);
		Assert.Equal(-1500f, Shell.Find(Anchor + "LevelMenu(Clone)").transform.localPosition.y, 2);
		Assert.Contains("AngelPanel alpha=1.00", Shell.Run("show " + Select + "AngelPanel"));
		Assert.Contains("BikiniPanel alpha=0.00", Shell.Run("show " + Select + "BikiniPanel"));
		// The angel view camera is found by tag and must be on while the angel panel shows.
		Assert.True(GameObject.FindGameObjectWithTag("AngelViewCamera").GetComponent<Camera>().enabled);

		// The swimsuit tab fades the angel panel out and the swimsuit panel in.
		Shell.Run("click " + Select + "BikiniButton");
		// 1.2 seconds covers both crossfades, ending with one panel at alpha 1 and the other at 0.
		Shell.Run("wait 1.2");
		Assert.Contains("AngelPanel alpha=0.00", Shell.Run("show " + Select + "AngelPanel"));
		Assert.Contains("BikiniPanel alpha=1.00", Shell.Run("show " + Select + "BikiniPanel"));
		Shell.Run("click " + Select + "AngelButton");
		Shell.Run("wait 1.2");

		// An unowned angel opens its buy prompt; buying spends coins, saves and unlocks her swimsuit.
		Shell.Run("click " + Select + "AngelPanel/Angel2");
		Shell.Run("wait 0.1");
		Assert.Contains("Price label=\"3000\"", Shell.Run("show " + Select + "AngelPanel/Angel2/BuyButton"));
		Shell.Run("click " + Select + "AngelPanel/Angel2/BuyButton");
		string prefs = Shell.Run("prefs");
		Assert.Contains(Saved("Game Coin", 2000), prefs);
		// The angel's purchase also writes her swimsuit's key with the same value.
		Assert.Contains(Saved("ANGEL_02", -1), prefs);
		Assert.Contains(Saved("BIKINI_02", -1), prefs);
		Assert.Equal(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSSelectScript.m_SelectAngel.m_AngelType);
		// The last analytics entry records the angel purchase, with the index 1 for ANGEL_02.
		Assert.Equal("Chara_Buy Angel=1", Analytics.Logged[Analytics.Logged.Count - 1]);

		// The back button closes it, and the level menu comes back.
		Shell.Run("click " + Back);
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Anchor + "CharacterSelectMenu(Clone)"));
		Assert.Equal(-25f, Shell.Find(Anchor + "LevelMenu(Clone)").transform.localPosition.y, 2);
	}

	[Fact]
	public void AngelBoughtWithChildhoodCoinsIsRefusedWithoutEnough()
	{
		// This angel's price is in childhood coins, so the 5000 game coins must stay untouched.
		Boot(5000, true);
		TestGame.ToCharacterSelect();
		Shell.Run("click " + Select + "AngelPanel/Angel3");
		Shell.Run("wait 0.1");
		Assert.Contains("Price label=\"30\"", Shell.Run("show " + Select + "AngelPanel/Angel3/BuyButton"));
		Shell.Run("click " + Select + "AngelPanel/Angel3/BuyButton");
		// Boot fixed childhood coins at 10; a 30-coin price is refused and neither balance nor the
		// angel's saved count changes.
		Assert.Equal(10, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(5000, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(0, CSSaveDataScript.m_AngelSaveArray[2].m_Count);
	}
}

using UnityEngine;
using Xunit;

/// <summary>
/// The way back from a run: Home on the fail screen, played through the host.
/// </summary>
public class WaysBackTests
{
	const string Select = TestGame.Anchor + "CharacterSelectMenu(Clone)/PlayButton";

	static string CurrentModule()
	{
		return CSModuleSystemInterface.Instance.CurrentModule().name;
	}

	[Fact]
	public void HomeOnTheFailScreenRunsTimeAgainAndTheNextRunPlays()
	{
		GamePlayTests.PlayFromTheMenus();
		Shell.Run("wait 2.5");
		Shell.Run("key D");
		Shell.Run("key D");
		Shell.Run("wait 5");
		Assert.Equal("FAIL_MODULE", CurrentModule());
		Assert.Equal(0f, Time.timeScale);

		Assert.Equal("", Shell.Run("click " + TestGame.Anchor + "FailPanel(Clone)/HomeButton"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("MAINMENU_MODULE", CurrentModule());
		// The main menu is not frozen: its intro runs and Play slides in.
		Shell.Run("wait 3");
		Assert.Null(Shell.Find("Stage(Clone)"));
		Assert.Equal(250f, Shell.Find(TestGame.Anchor + "MainMenu(Clone)/Menu/PlayButton").transform.localPosition.x);

		TestGame.ToCharacterSelect();
		Shell.Run("click " + Select);
		Shell.Run("wait 4");
		Assert.Equal("GAMEPLAY_MODULE", CurrentModule());
		Assert.True(Shell.Find("GamePlayer").transform.position.z > 5f);
	}

	[Fact]
	public void HomeOnTheCharacterSelectBringsTheMainMenuBack()
	{
		TestGame.BootToMainMenu(() => { TestGame.RewardTaken(); PlayerPrefs.SetInt("Tutorial", 1); });
		Shell.Run("wait 3");
		string menu = TestGame.Anchor + "CharacterSelectMenu(Clone)/";
		TestGame.ToCharacterSelect();
		// Left on the swimsuit tab.
		Shell.Run("click " + menu + "BikiniButton");
		Shell.Run("wait 1.2");
		Assert.Equal("", Shell.Run("click " + menu + "HomeButton"));
		Shell.Run("wait 1.5");
		Assert.Null(Shell.Find(TestGame.Anchor + "CharacterSelectMenu(Clone)"));
		Assert.Null(Shell.Find(TestGame.Anchor + "LevelMenu(Clone)"));
		Assert.Null(Shell.Find(TestGame.Anchor + "ThemeList(Clone)"));
		Assert.Equal(new Vector3(0f, 0f, 30f), Shell.Find(TestGame.Anchor + "MainMenu(Clone)/Menu").transform.localPosition);

		// Opened again, it shows the angel tab, and the swimsuit tab opens.
		TestGame.ToCharacterSelect();
		Shell.Run("click " + menu + "BikiniButton");
		Shell.Run("wait 1.2");
		Assert.Contains("BikiniPanel alpha=1.00", Shell.Run("show " + menu + "BikiniPanel"));
	}
}

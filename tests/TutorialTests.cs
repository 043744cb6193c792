using UnityEngine;
using Xunit;

/// <summary>
/// A new player plays the tutorial by clicks alone, each step's hint shown in turn.
/// </summary>
public class TutorialTests
{
	const string Level = "LevelMenu(Clone)/";
	const string Select = "CharacterSelectMenu(Clone)/";
	const string Bikinis = Select + "BikiniPanel/BikiniStore/";

	/// <summary>Clicks, lets the screens move, and checks the hint then on show.</summary>
	static void Step(string path, string hint, float seconds = 1.5f)
	{
		Assert.Equal("", Shell.Run("click " + TestGame.Anchor + path));
		Shell.Run("wait " + seconds);
		Assert.Contains(hint + " alpha", Shell.Run("show " + TestGame.Anchor + "TutorialHints(Clone)"));
	}

	[Fact]
	public void ANewPlayerPlaysTheTutorialByClicks()
	{
		TestGame.BootToMainMenu(() => { });
		Shell.Run("wait 3");
		Step("MainMenu(Clone)/Menu/PlayButton", "SelectTutorialThemePanel");
		Step("ThemeList(Clone)/Theme", "ViewRefereePanel");
		Step(Level + "Referee", "SelectTutorialScenePanel");
		Step(Level + "LevelTable/Level1", "SelectTutorialScenePanel");
		Step(Level + "GoButton", "PressBikiniStorePanel");
		Step(Select + "BikiniButton", "RentBikiniPanel");
		Step(Bikinis + "BikiniItem(Clone)[3]/RentButton", "SelectBikiniPanel");
		Step(Bikinis + "BikiniItem(Clone)[3]/SelectButton", "PressPlayPanel");
		// The first run, to its finish.
		Step(Select + "PlayButton", "SelectPhotoPanel", 14f);
		Step("SelectPhoto(Clone)/Photo1/Photo", "PressHomeButtonPanel");
		Step("Result(Clone)/HomeButton", "PlayGamePanel", 3f);
		Assert.Equal((int)CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_SECOND, PlayerPrefs.GetInt("TutorialStep", 0));

		Step("MainMenu(Clone)/Menu/PlayButton", "PressMissionPanel");
		Step("MainMenu(Clone)/AccessoryButton/MissionButton", "GetMissionRewardPanel");
		Step("TaskPanel(Clone)/List/Row(Clone)/RewardButton", "MissionClosePanel");
		Step("MainMenu(Clone)/AccessoryButton/BackButton", "SelectTutorialThemePanel");
		Step("ThemeList(Clone)/Theme", "Level2Panel");
		Step(Level + "LevelTable/Level2", "BuyLevel2Panel");
		Step(Level + "BuyButton", "SelectTutorialScenePanel");
		Step(Level + "GoButton", "PressBikiniStorePanel");
		Step(Select + "BikiniButton", "SelectMissionRewardBikiniPanel");
		Step(Bikinis + "BikiniItem(Clone)[2]/SelectButton", "PressItemStorePanel");
		Step(Select + "ItemButton", "BuyNewPlayerPackagePanel");
		// BUY_SPEEDWING: buying the new player pack moves on (item store buy)
	}
}

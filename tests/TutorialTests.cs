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
		if (hint != null)
			Assert.Contains(hint + " alpha", Shell.Run("show " + TestGame.Anchor + "TutorialHints(Clone)"));
	}

	[Fact]
	public void ANewPlayerPlaysTheTutorialByClicks()
	{
		TestGame.BootToMainMenu(() => { });
		Shell.Run("wait 3");
		// Collect waits until the tutorial is over.
		Assert.Contains("button=off", Shell.Run("show " + TestGame.Anchor + "MainMenu(Clone)/Menu/CollectButton"));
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
		// The claim gives the tutorial mission's swimsuit, and the mission is gone.
		Assert.Equal(-1, CSSaveDataScript.m_BikiniSaveArray[(int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_04].m_Count);
		Assert.False(CSMissionScript.Instance.HasTutorialMission());
		Assert.Contains("Icon sprite=UIBikini_04", Shell.Run("show " + TestGame.Anchor + "Notification(Clone)"));
		Step("MainMenu(Clone)/AccessoryButton/BackButton", "SelectTutorialThemePanel");
		Step("ThemeList(Clone)/Theme", "Level2Panel");
		Step(Level + "LevelTable/Level2", "BuyLevel2Panel");
		Step(Level + "BuyButton", "SelectTutorialScenePanel");
		Step(Level + "GoButton", "PressBikiniStorePanel");
		Step(Select + "BikiniButton", "SelectMissionRewardBikiniPanel");
		Step(Bikinis + "BikiniItem(Clone)[2]/SelectButton", "PressItemStorePanel");
		Step(Select + "ItemButton", "BuyNewPlayerPackagePanel");
		// The new player pack, the last entry: ten magnets.
		int magnets = CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count;
		Step(Select + "ItemPanel/ItemStore/Item(Clone)[7]", "PressPlayPanel");
		Assert.Equal(magnets + 10, CSSaveDataScript.m_ItemSaveArray[(int)CSGlobalDefineScript.ITEM_TYPE.ITEM_MAGNETE].m_Count);
		Assert.Equal((int)CSSaveDataScript.TUTORIALSTEP_TYPE.PLAY_LV2, PlayerPrefs.GetInt("TutorialStep", 0));
		// The second run, then home: the tutorial is over once its pages are closed.
		Step(Select + "PlayButton", null, 14f);
		Step("SelectPhoto(Clone)/Photo1/Photo", null);
		Step("Result(Clone)/HomeButton", "TutorialOverPanel", 3f);
		Step("TutorialPages(Clone)/CloseButton", null, 3f);
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.END, CSSaveDataScript.m_TutorialStep);
		string prefs = Shell.Run("prefs");
		Assert.Contains("Tutorial\tint\t1\n", prefs);
		Assert.Contains("TutorialStep\tint\t" + (int)CSSaveDataScript.TUTORIALSTEP_TYPE.END + "\n", prefs);
		Assert.Null(Shell.Find(TestGame.Anchor + "TutorialHints(Clone)"));
		// The other themes open in the same session.
		Step("MainMenu(Clone)/Menu/PlayButton", null);
		Assert.NotNull(Shell.Find(TestGame.Anchor + "ThemeList(Clone)/Theme(Clone)"));
	}
}

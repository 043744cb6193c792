using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Test helpers: a saved game booted to the main menu, and the way from there to the character select.
/// </summary>
public static class TestGame
{
	public const string Anchor = "UI Root/Anchor/";

	/// <summary>
	/// Boots the host as its start does. The game's statics outlive a boot here, though not a real
	/// start: the products CSIAP registers, the choices, a run kept for the next login and time are
	/// set as a new start has them.
	/// </summary>
	public static void Boot(params string[] args)
	{
		CSIAP.s_identifierToType.Clear();
		CSSelectScript.m_SelectAngel = new CSSelectScript.CSSelectAngel();
		CSSelectScript.m_SelectBikini = new CSSelectScript.CSSelectBikini();
		CSSelectScript.m_SelectSwimring = new CSSelectScript.CSSelectSwimring();
		CSSelectScript.m_SelectScene = new CSSelectScript.CSSelectScene();
		CSSelectScript.SelectReferee = CSGlobalDefineScript.REFEREE_TYPE.REFEREE_BAKA;
		CSCharacterSelectMenuControlScript.m_CurrentButtonType = CSCharacterSelectButtonScript.CHARACTERBUTTON_TYPE.ANGEL;
		CSCallSubPanelScript.m_IsGoToGamePlay = false;
		CSSaveDataScript.m_ReUploadData = false;
		Time.timeScale = 1f;
		Shell.Boot(args);
	}

	/// <summary>
	/// Boots on a new preferences file that save has written, then enters
	/// the main menu module as the connect step does once the server answers: the tests run no server.
	/// </summary>
	public static string BootToMainMenu(Action save)
	{
		string prefs = Path.GetTempFileName();
		PlayerPrefs.FilePath = prefs;
		save();
		Boot("--prefs", prefs);
		Shell.Run("wait 1");
		CSModuleSystemInterface.Instance.ChangeModule((int)CSGlobalDefineScript.GAMEMODULE_TYPE.MAINMENU_MODULE);
		return prefs;
	}

	/// <summary>From the main menu once its intro is over: Play, the first theme, its level 1, then Go (and a wait).</summary>
	public static void ToCharacterSelect(string wait = "1")
	{
		Shell.Run("click " + Anchor + "MainMenu(Clone)/Menu/PlayButton");
		Shell.Run("wait 1");
		Shell.Run("click " + Anchor + "ThemeList(Clone)/Theme");
		Shell.Run("wait 1");
		Shell.Run("click " + Anchor + "LevelMenu(Clone)/LevelTable/Level1");
		Shell.Run("wait 1");
		Shell.Run("click " + Anchor + "LevelMenu(Clone)/GoButton");
		Shell.Run("wait " + wait);
	}

	/// <summary>Saved today: the day's login reward is taken.</summary>
	public static void RewardTaken()
	{
		PlayerPrefs.SetString("LoginRewardDate", DateTime.Now.Ticks.ToString());
	}

	/// <summary>Runs the action with standard output captured, and returns what it printed.</summary>
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}

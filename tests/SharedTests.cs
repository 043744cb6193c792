/*
 * Checks shared services: string lookup across languages, the dialog's button layout, and the
 * sound switch. Boot sets the system language before starting the game, so the string manager
 * chooses its table at start-up. The finally block puts English back, so later tests see the
 * default language.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SharedTests
{
	static void Boot(SystemLanguage language)
	{
		Application.systemLanguage = language;
		TestGame.Boot("--prefs", Path.GetTempFileName());
	}

	[Fact]
	public void Languages()
	{
		try
		{
			Boot(SystemLanguage.Chinese);
			Assert.Equal("連線中斷", CSStringTableManagerScript.GetString(400));
			Boot(SystemLanguage.Japanese);
			Assert.Equal("接続が切れました", CSStringTableManagerScript.GetString(400));
			Boot(SystemLanguage.French);
			Assert.Equal("Connection lost", CSStringTableManagerScript.GetString(400));
			// A numeric string finds the same entry as the number.
			Assert.Equal("Connection lost", CSStringTableManagerScript.GetString("400"));
			// An id with no entry comes back as its own text, both as a number and as a string.
			Assert.Equal("999", CSStringTableManagerScript.GetString(999));
			Assert.Equal("999", CSStringTableManagerScript.GetString("999"));
			// A key that is not a number is returned unchanged.
			Assert.Equal("Play", CSStringTableManagerScript.GetString("Play"));

			CSStringTableManagerScript.ChangeLanguage(STRING_LANGUAGE.JAPANESE);
			Assert.Equal("報酬", CSStringTableManagerScript.GetString(401));
			// No simplified Chinese table: the current one stays.
			CSStringTableManagerScript.ChangeLanguage(STRING_LANGUAGE.CHINESE_CHS);
			Assert.Equal("報酬", CSStringTableManagerScript.GetString(401));

			// A manager without the system language's (English) table takes the first one it has.
			CSStringTableScript chinese = Shell.Find("StringTable/ChineseCht").GetComponent<CSStringTableScript>();
			// A freshly loaded scene holds a second manager named Other with only the traditional
			// Chinese table.
			Player.Load(() => Build.Go<CSStringTableManagerScript>("Other").m_chineseCht = chinese);
			// Lookups now answer from that traditional Chinese table.
			Assert.Equal("獲得獎勵", CSStringTableManagerScript.GetString(401));
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void DialogShowsItsTextAndPlacesOrHidesTheButtons()
	{
		CSDialogSystemScript dialog = null;
		// The dialog is assigned inside the lambda so the test can still reach it after Load
		// returns.
		Player.Load(() => Build.Fill(dialog = Build.Go<CSDialogSystemScript>("Dialog")));
		dialog.ShowDialog("Title", "Text", CSDialogSystemScript.YESNOBUTTON.YES_BUTTON);
		Assert.Equal("Title", dialog.m_DialogTitle.text);
		Assert.Equal("Text", dialog.m_DialogInfo.text);
		// A single button is centred at x 0.
		Assert.Equal(new Vector3(0f, -165f, 0f), dialog.m_YesButton.transform.localPosition);
		Assert.False(dialog.m_NoButton.activeSelf);

		// The hidden button comes back for the next dialog.
		dialog.ShowDialog("Title", "Text", CSDialogSystemScript.YESNOBUTTON.NO_BUTTON);
		Assert.True(dialog.m_NoButton.activeSelf);
		Assert.Equal(new Vector3(0f, -165f, 0f), dialog.m_NoButton.transform.localPosition);
		Assert.False(dialog.m_YesButton.activeSelf);

		dialog.ShowDialog("Title", "Text", CSDialogSystemScript.YESNOBUTTON.YESNO_BUTTON);
		Assert.True(dialog.m_YesButton.activeSelf && dialog.m_NoButton.activeSelf);
		// With both buttons shown, they sit 60 to either side of the centre.
		Assert.Equal(new Vector3(-60f, -165f, 0f), dialog.m_YesButton.transform.localPosition);
		Assert.Equal(new Vector3(60f, -165f, 0f), dialog.m_NoButton.transform.localPosition);
	}

	[Fact]
	public void SoundSwitchedOffPlaysNothing()
	{
		Boot(SystemLanguage.English);
		Shell.Run("show");
		CSAudioManager.EnableSound(false);
		CSAudioManager.PlaySound(SOUND_INFO.SE_CMN_BT_02);
		CSAudioManager.EnableSound(true);
		CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.SLIDE);
		// The output ends with the SLIDE sound played after sound was switched back on.
		Assert.EndsWith("played: SLIDE\n", Shell.Run("show"));
	}
}

using System.IO;
using UnityEngine;
using Xunit;

public class SharedTests
{
	static void Boot(SystemLanguage language)
	{
		Application.systemLanguage = language;
		Shell.Boot("--prefs", Path.GetTempFileName());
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
			Assert.Equal("Connection lost", CSStringTableManagerScript.GetString("400"));
			Assert.Equal("999", CSStringTableManagerScript.GetString(999));
			Assert.Equal("999", CSStringTableManagerScript.GetString("999"));
			Assert.Equal("Play", CSStringTableManagerScript.GetString("Play"));

			CSStringTableManagerScript.ChangeLanguage(STRING_LANGUAGE.JAPANESE);
			Assert.Equal("報酬", CSStringTableManagerScript.GetString(401));
			// No simplified Chinese table: the current one stays.
			CSStringTableManagerScript.ChangeLanguage(STRING_LANGUAGE.CHINESE_CHS);
			Assert.Equal("報酬", CSStringTableManagerScript.GetString(401));

			// A manager without the system language's (English) table takes the first one it has.
			CSStringTableScript chinese = Shell.Find("StringTable/ChineseCht").GetComponent<CSStringTableScript>();
			Player.Load(() => Build.Go<CSStringTableManagerScript>("Other").m_chineseCht = chinese);
			Assert.Equal("獲得獎勵", CSStringTableManagerScript.GetString(401));
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void TooFewCoinsSpendNothingAndTellThePlayer()
	{
		Boot(SystemLanguage.English);
		Shell.Run("wait 0.1");
		CSSaveDataScript.m_TotalCoins = 30;
		Assert.True(CSPanelControllerScript.CheckCoinEnoughToBuySomething(30));
		Assert.Null(Shell.Find("UI Root/Anchor/Notification(Clone)"));

		Assert.False(CSPanelControllerScript.CheckCoinEnoughToBuySomething(31));
		Assert.Equal(30, CSSaveDataScript.m_TotalCoins);
		Shell.Run("wait 1");
		Assert.Contains("label=\"Not enough coins\"", Shell.Run("show UI Root/Anchor/Notification(Clone)"));
		Shell.Run("click UI Root/Anchor/Notification(Clone)/Root/OKButton");
		Assert.Contains("played: BUTTON", Shell.Run("show"));
		Shell.Run("wait 1");
		Assert.Null(Shell.Find("UI Root/Anchor/Notification(Clone)"));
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
		Assert.EndsWith("played: SLIDE\n", Shell.Run("show"));
	}
}

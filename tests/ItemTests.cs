/*
 * Drives the item screens through the menus from a saved game set up by Boot. Each test writes its
 * saved values in the callback that BootToMainMenu takes, enters the character select, and checks
 * the saved prefs, the CSSaveDataScript statics and what Shell show prints. Several tests assert
 * that a click prints nothing.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Items: bought in the item store, used in a run from the HUD; and the swimring tab's preview.
/// </summary>
public class ItemTests
{
	const string Select = TestGame.Anchor + "CharacterSelectMenu(Clone)/";
	const string Items = Select + "ItemPanel/ItemStore/";
	const string HUD = TestGame.Anchor + "HUD(Clone)";

	/// <summary>A saved game with these saved values (past the tutorial unless they say otherwise) in the main menu.</summary>
	static void Boot(params (string key, int value)[] saved)
	{
		TestGame.BootToMainMenu(() =>
		{
			TestGame.RewardTaken();
			PlayerPrefs.SetInt("Tutorial", 1);
			// Written after the reward and the Tutorial value, so a test's own values override
			// either one.
			foreach ((string key, int value) in saved)
				PlayerPrefs.SetInt(key, value);
		});
		Shell.Run("wait 3");
	}

	static void ToCharacterSelect(params (string key, int value)[] saved)
	{
		Boot(saved);
		TestGame.ToCharacterSelect();
	}

	static void OpenItems()
	{
		Assert.Equal("", Shell.Run("click " + Select + "ItemButton"));
		Shell.Run("wait 1.2");
	}

	[Fact]
	public void ARowBuysItsPackForChildhoodCoins()
	{
		ToCharacterSelect(("Childhood Coin", 10), ("ITEM_BUBBLE", 1));
		OpenItems();
		// Row 5: five bubbles for 4.
		Assert.Equal("", Shell.Run("click " + Items + "Item(Clone)[3]"));
		// 10 - 4 leaves 6 coins and 1 + 5 gives 6 bubbles; the wings stay at 0.
		string prefs = Shell.Run("prefs");
		Assert.Contains("Childhood Coin\tint\t6\n", prefs);
		Assert.Contains("ITEM_BUBBLE\tint\t6\n", prefs);
		Assert.Contains("ITEM_WING\tint\t0\n", prefs);
	}

	[Fact]
	public void TooFewChildhoodCoinsBuyNothing()
	{
		ToCharacterSelect(("Childhood Coin", 3));
		OpenItems();
		Shell.Run("click " + Items + "Item(Clone)[3]");
		// 3 coins do not cover the row's price of 4, so the coins stay and nothing is added.
		Assert.Equal(3, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(0, CSSaveDataScript.m_ItemSaveArray[1].m_Count);
		Assert.Contains("Desc label=\"Not enough childhood coins\"", Shell.Run("show " + TestGame.Anchor + "Notification(Clone)"));
	}

	[Fact]
	public void TheHUDOffersHeldItemsAndAPressStartsTheBuff()
	{
		ToCharacterSelect(("ITEM_WING", 2));
		Shell.Run("click " + Select + "PlayButton");
		Shell.Run("wait 3");
		string hud = Shell.Run("show " + HUD);
		// Only the held item, the wing, gets a HUD button.
		Assert.Contains("UIItemWing", hud);
		Assert.DoesNotContain("UIItemBubble", hud);
		Assert.DoesNotContain("UIItemMegnete", hud);

		Assert.Equal("", Shell.Run("click " + HUD + "/UIItemWing"));
		Assert.True(Shell.Find("GamePlayer").GetComponent<CSBuffScript>().IsBuffExist(CSBuffScript.BUFF_TYPE.WING));
		Assert.True(CSSaveDataScript.m_GameplayUseItem);
		Assert.Contains("ITEM_WING\tint\t1\n", Shell.Run("prefs"));
		// The press uses one of the two wings, both in the prefs and on the button's count.
		Assert.Contains("Count label=\"1\"", Shell.Run("show " + HUD + "/UIItemWing"));
	}

	[Fact]
	public void TheSwimringTabShowsOnlyTheSelectedAngelInItsSwimsuitAndRing()
	{
		Boot(("ANGEL_02", -1), ("BIKINI_02", -1), ("SWIMRING_03", -1));
		// Set after Boot and before entering the character select.
		CSSelectScript.m_SelectAngel.m_AngelType = CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02;
		CSSelectScript.m_SelectBikini.m_BikiniType = CSGlobalDefineScript.BIKINI_TYPE.BIKINI_02;
		CSSelectScript.m_SelectSwimring.m_SwimringType = CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_03;
		TestGame.ToCharacterSelect();
		Assert.Equal("", Shell.Run("click " + Select + "SwimringButton"));
		Shell.Run("wait 1.2");
		// The angel holds only the selected angel and ring models before its played line.
		Assert.StartsWith("Angel\n  ANGEL_02\n  SWIMRING_03\nplayed", Shell.Run("show GamePlayer/Angel"));
		CSAngelScript angel = Shell.Find("GamePlayer/Angel").GetComponent<CSAngelScript>();
		Assert.Equal("BIKINI_02", angel.m_AngelModels[1].renderer.material.mainTexture.name);
	}
}

/*
 * Plays the character select's swimsuit, swimring and item stores, and the main menu's store
 * panels, by path and click. The tests check rows, prices, renting, buying, selecting, coin checks
 * and what gets saved. Open boots a save straight into the main menu, walks to the character
 * select and opens a tab. Row renames a cloned row so a path can reach it, and Saved builds one
 * line of the prefs dump. Tests read the in-memory statics, the prefs dump or the file itself,
 * which disagree during the tutorial.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The swimsuit, swimring and item stores of the character select menu, played through the host.
/// </summary>
public class StoreTests
{
	const string Anchor = "UI Root/Anchor/";
	const string Select = Anchor + "CharacterSelectMenu(Clone)/";
	const string Bikinis = Select + "BikiniPanel/BikiniStore";
	const string Swimrings = Select + "SwimringPanel/SwimringStore";
	const string Items = Select + "ItemPanel/ItemStore";

	/// <summary>
	/// Boots a saved game (past the tutorial unless a TutorialStep is given) with these saved values,
	/// goes from the main menu through the first theme and its level 1 into the character select,
	/// and opens the tab. The connect step needs the server, so the main menu module is entered
	/// directly.
	/// </summary>
	static string Open(string tab, params (string key, int value)[] saved)
	{
		string prefs = TestGame.BootToMainMenu(() =>
		{
			TestGame.RewardTaken();
			// Tutorial is written as over unless the caller passes its own TutorialStep.
			PlayerPrefs.SetInt("Tutorial", Array.Exists(saved, s => s.key == "TutorialStep") ? 0 : 1);
			// The given values are written after the flag, so a given key overrides what was set
			// before it.
			foreach ((string key, int value) in saved)
				PlayerPrefs.SetInt(key, value);
		});
		// Lets the main menu's intro finish before ToCharacterSelect starts clicking.
		Shell.Run("wait 3");
		TestGame.ToCharacterSelect();
		Assert.Equal("", Shell.Run("click " + Select + tab));
		Shell.Run("wait 1.2");
		return prefs;
	}

	/// <summary>
	/// The path of a store's row i. The cloned rows share one name, so the row is renamed "Row" + i
	/// for a path to reach it.
	/// </summary>
	static string Row(string store, int i)
	{
		// Renaming changes the scene object itself, so calling Row again with the same index
		// yields the same path.
		Shell.Find(store).transform.GetChild(i).name = "Row" + i;
		return store + "/Row" + i;
	}

	static string Saved(string key, int value)
	{
		// Matches one line of the prefs dump, with key, type and value tab-separated. For example,
		// Saved("Game Coin", 4800) gives "Game Coin\tint\t4800\n".
		return key + "\tint\t" + value + "\n";
	}

	static bool Shown(string path)
	{
		GameObject go = Shell.Find(path);
		// Uses activeInHierarchy, not activeSelf, so an object under an inactive parent counts as
		// hidden.
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void SwimsuitStoreRentsSelectsAndBuys()
	{
		Open("BikiniButton", ("Game Coin", 5000), ("Childhood Coin", 25));
		Assert.Contains("BikiniPanel alpha=1.00", Shell.Run("show " + Select + "BikiniPanel"));

		// Presents not received (2, 3, 4, 9) are left out; the rows are 160 apart.
		Transform store = Shell.Find(Bikinis).transform;
		// Nine swimsuits minus the four not received leaves five rows.
		Assert.Equal(5, store.GetChildCount());
		// Row 4 sits at 250 - 160 * 4 = -390, so row 0 is at 250.
		Assert.Equal(250f - 160f * 4, store.GetChild(4).localPosition.y, 2);
		// Row 4 is swimsuit 8, since 2, 3 and 4 are left out before it and 9 after it.
		Assert.Contains("Photo sprite=UIBikini_08", Shell.Run("show " + Row(Bikinis, 4)));

		// The present that is owned: the get circle, select and the select marker, no rent or buy.
		string first = Shell.Run("show " + Row(Bikinis, 0));
		Assert.Contains("Name label=\"泳裝一\"", first);
		Assert.Contains("MoePlus label=\"x1\"", first);
		Assert.DoesNotContain("ArtPlus", first);
		Assert.Contains("SelectButton sprite=SelectButton button=on", first);
		Assert.Contains("UISelect", first);
		Assert.Contains("UIGetCircle", first);
		Assert.DoesNotContain("RentButton", first);
		// The get circle turns.
		Assert.NotEqual(0f, Shell.Find(Row(Bikinis, 0) + "/UIGetCircle").transform.localRotation.z);

		// Swimsuit 5: rent for coins, buy for childhood coins, none left to wear.
		string row = Row(Bikinis, 1);
		string five = Shell.Run("show " + row);
		Assert.Contains("RentCount label=\"0\"", five);
		Assert.Contains("RentPrice label=\"200\"", five);
		Assert.Contains("BuyPrice label=\"20\"", five);
		Assert.Contains("CoinIcon sprite=UICHCoin", five);
		Assert.Contains("SelectButton sprite=SelectButton button=off", five);
		// Swimsuit 6 is bought with coins.
		Assert.Contains("CoinIcon sprite=UICOIN", Shell.Run("show " + Row(Bikinis, 2)));

		// Renting costs 200 coins, so 5000 becomes 4800, and BIKINI_05 is saved with a rent count
		// of 1.
		Assert.Equal("", Shell.Run("click " + row + "/RentButton"));
		Assert.Contains("RentCount label=\"1\"", Shell.Run("show " + row));
		string prefs = Shell.Run("prefs");
		Assert.Contains(Saved("Game Coin", 4800), prefs);
		Assert.Contains(Saved("BIKINI_05", 1), prefs);

		// Select: worn on the angel and the preview, the marker moves.
		Assert.Equal("", Shell.Run("click " + row + "/SelectButton"));
		// Gives the selection time to reach the preview and the angel model.
		Shell.Run("wait 0.6");
		Assert.Equal(CSGlobalDefineScript.BIKINI_TYPE.BIKINI_05, CSSelectScript.m_SelectBikini.m_BikiniType);
		Assert.Contains("sprite=UIBikini_05", Shell.Run("show " + Select + "BikiniPreView"));
		CSAngelScript angel = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
		// The angel's first model wears a texture named after the swimsuit's enum member.
		Assert.Equal("BIKINI_05", angel.m_AngelModels[0].renderer.material.mainTexture.name);
		Assert.True(Shown(row + "/UISelect"));
		Assert.False(Shown(Row(Bikinis, 0) + "/UISelect"));

		// Buy: owned (-1) and saved; the row shows the get circle instead of rent and buy.
		Assert.Equal("", Shell.Run("click " + row + "/BuyButton"));
		five = Shell.Run("show " + row);
		Assert.Contains("UIGetCircle", five);
		Assert.DoesNotContain("RentButton", five);
		Assert.DoesNotContain("BuyButton", five);
		Assert.Contains("SelectButton sprite=SelectButton button=on", five);
		prefs = Shell.Run("prefs");
		Assert.Contains(Saved("BIKINI_05", -1), prefs);
		Assert.Contains(Saved("Childhood Coin", 5), prefs);
		// Buying takes 20 of the 25 childhood coins, leaving 5. The coins stay at 4800 from the
		// rental.
		Assert.Equal(4800, CSSaveDataScript.m_TotalCoins);
	}

	[Fact]
	public void SwimringStoreRentsSelectsAndBuys()
	{
		// Ten childhood coins is exactly ring 2's buy price, so the buy below leaves 0.
		Open("SwimringButton", ("Game Coin", 5000), ("Childhood Coin", 10));
		Assert.Contains("SwimringPanel alpha=1.00", Shell.Run("show " + Select + "SwimringPanel"));
		// Unlike the swimsuits, all six swimrings get a row.
		Assert.Equal(6, Shell.Find(Swimrings).transform.GetChildCount());

		string first = Shell.Run("show " + Row(Swimrings, 0));
		Assert.Contains("Name label=\"泳圈一\"", first);
		Assert.Contains("Desc label=\"基本泳圈\"", first);
		Assert.Contains("UIGetCircle", first);
		Assert.Contains("UISelect", first);
		// Ring 3 is bought with coins, ring 4 with childhood coins.
		Assert.Contains("CoinIcon sprite=UICOIN", Shell.Run("show " + Row(Swimrings, 2)));
		Assert.Contains("CoinIcon sprite=UICHCoin", Shell.Run("show " + Row(Swimrings, 3)));

		// Ring 2: rent (coins) sits mirrored under buy (childhood coins).
		string row = Row(Swimrings, 1);
		string two = Shell.Run("show " + row);
		Assert.Contains("RentPrice label=\"100\"", two);
		Assert.Contains("BuyPrice label=\"10\"", two);
		Assert.Contains("SelectButton sprite=SelectButton button=off", two);
		// The rent button's y is the negative of the buy button's, to two decimals.
		Assert.Equal(-Shell.Find(row + "/BuyButton").transform.localPosition.y, Shell.Find(row + "/RentButton").transform.localPosition.y, 2);

		// Renting ring 2 costs 100 coins, so 5000 becomes 4900.
		Assert.Equal("", Shell.Run("click " + row + "/RentButton"));
		Assert.Contains("RentCount label=\"1\"", Shell.Run("show " + row));
		string prefs = Shell.Run("prefs");
		Assert.Contains(Saved("Game Coin", 4900), prefs);
		Assert.Contains(Saved("SWIMRING_02", 1), prefs);

		Assert.Equal("", Shell.Run("click " + row + "/SelectButton"));
		Shell.Run("wait 0.6");
		Assert.Equal(CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_02, CSSelectScript.m_SelectSwimring.m_SwimringType);
		Assert.Contains("sprite=UISwimring_02", Shell.Run("show " + Select + "SwimringPreView"));
		CSAngelScript angel = GameObject.FindGameObjectWithTag("Angel").GetComponent<CSAngelScript>();
		// Angel swimring slot 1 is ring 2. Only the selected ring's object is active.
		Assert.True(angel.m_Swimrings[1].activeSelf);
		Assert.False(angel.m_Swimrings[0].activeSelf);
		Assert.True(Shown(row + "/UISelect"));
		Assert.False(Shown(Row(Swimrings, 0) + "/UISelect"));

		Assert.Equal("", Shell.Run("click " + row + "/BuyButton"));
		two = Shell.Run("show " + row);
		Assert.Contains("UIGetCircle", two);
		Assert.DoesNotContain("RentButton", two);
		prefs = Shell.Run("prefs");
		Assert.Contains(Saved("SWIMRING_02", -1), prefs);
		Assert.Contains(Saved("Childhood Coin", 0), prefs);
	}

	/// <summary>Switches an object of the scene off and on again, as a panel would be.</summary>
	static void Reenable(string path)
	{
		GameObject go = Shell.Find(path);
		// The tests below switch a store off and on like this to make it build its rows again.
		go.SetActiveRecursively(false);
		go.SetActiveRecursively(true);
	}

	[Fact]
	public void StoresEnabledAgainRefreshEachRowFromItsOwnEntry()
	{
		Open("BikiniButton", ("Game Coin", 5000), ("Childhood Coin", 25));
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		// Error output is captured so the check below catches any "Error: " line logged during the
		// rebuild. The old writer is put back in finally.
		Console.SetError(log);
		try
		{
			// The swimsuit list leaves the presents not received out, the item list its last entry.
			Reenable(Bikinis);
			Reenable(Items);
			Shell.Run("wait 0.5");
		}
		finally { Console.SetError(console); }
		Assert.DoesNotContain("Error: ", log.ToString());
		// The rebuild gives the same rows: five swimsuits, with 5 at row 1 and 8 at row 4, and
		// eight items.
		Assert.Equal(5, Shell.Find(Bikinis).transform.GetChildCount());
		Assert.Contains("Photo sprite=UIBikini_05", Shell.Run("show " + Row(Bikinis, 1)));
		Assert.Contains("Photo sprite=UIBikini_08", Shell.Run("show " + Row(Bikinis, 4)));
		Assert.Equal(8, Shell.Find(Items).transform.GetChildCount());

		// An entry missing from the database greys its row out.
		CSDataBaseScript.GetInstance().m_BikiniDataArray[0] = null;
		// With entry 0 of both database lists set to null, row 0 is still built, but with no name
		// and its select button off.
		CSDataBaseScript.GetInstance().m_SwimringDataArray[0] = null;
		Reenable(Bikinis);
		Reenable(Swimrings);
		foreach (string row in new[] { Row(Bikinis, 0), Row(Swimrings, 0) })
		{
			string shown = Shell.Run("show " + row);
			Assert.Contains("SelectButton sprite=SelectButton button=off", shown);
			Assert.DoesNotContain("Name label", shown);
		}
	}

	[Fact]
	public void AStoreSwitchedOffWhileItsRowsAreBuiltCompletesThemWhenOnAgain()
	{
		TestGame.BootToMainMenu(() => { TestGame.RewardTaken(); PlayerPrefs.SetInt("Tutorial", 1); });
		Shell.Run("wait 3");
		// Only 0.1 s after Go, the swimring store has built between two and five of its six rows.
		TestGame.ToCharacterSelect("0.1");
		GameObject store = Shell.Find(Swimrings);
		Assert.InRange(store.transform.GetChildCount(), 2, 5);
		// Switched off mid-build for a second, then on again: all six rows must be there, the last
		// showing ring 6.
		store.SetActiveRecursively(false);
		Shell.Run("wait 1");
		store.SetActiveRecursively(true);
		Shell.Run("wait 1");
		Assert.Equal(6, store.transform.GetChildCount());
		Assert.Contains("Photo sprite=UISwimring_06", Shell.Run("show " + Row(Swimrings, 5)));
	}

	[Fact]
	public void ItemStoreListsItsEntriesButTheLast()
	{
		// With no saved values, only the Tutorial flag is written.
		Open("ItemButton");
		Assert.Contains("ItemPanel alpha=1.00", Shell.Run("show " + Select + "ItemPanel"));
		Assert.Contains("ItemCountPanel alpha=1.00", Shell.Run("show " + Select + "ItemCountPanel"));
		Transform store = Shell.Find(Items).transform;
		// Items list all but their last entry: eight rows 140 apart, with row 7 at 250 - 140 * 7 =
		// -730.
		Assert.Equal(8, store.GetChildCount());
		Assert.Equal(250f - 140f * 7, store.GetChild(7).localPosition.y, 2);

		string first = Shell.Run("show " + Row(Items, 0));
		Assert.Contains("Icon sprite=UIItemWing", first);
		Assert.Contains("Count label=\"x1\"", first);
		Assert.Contains("Name label=\"翅膀\"", first);
		Assert.Contains("Desc label=\"加速飛行\"", first);
		Assert.Contains("CHCoinCount label=\"x1\"", first);
		// Row 7 is the magnet, with a count of x5 and a childhood coin price of x4.
		string magnet = Shell.Run("show " + Row(Items, 7));
		Assert.Contains("Name label=\"磁鐵\"", magnet);
		Assert.Contains("Count label=\"x5\"", magnet);
		Assert.Contains("CHCoinCount label=\"x4\"", magnet);
	}

	[Fact]
	public void RentingAndBuyingWithoutEnoughCoinsSpendNothing()
	{
		// 50 coins is below the 200 rent, and 5 childhood coins is below the 20 buy price of
		// swimsuit 5, so neither click may spend or save anything.
		string file = Open("BikiniButton", ("Game Coin", 50), ("Childhood Coin", 5));
		string row = Row(Bikinis, 1);
		Shell.Run("click " + row + "/RentButton");
		Shell.Run("click " + row + "/BuyButton");
		Assert.Equal(50, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(5, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(0, CSSaveDataScript.m_BikiniSaveArray[4].m_Count);
		Assert.Contains("RentCount label=\"0\"", Shell.Run("show " + row));
		Shell.Run("wait 1");
		Assert.Contains("label=\"Not enough childhood coins\"", Shell.Run("show"));
		// The file on disk must not mention BIKINI_05 at all.
		Assert.DoesNotContain("BIKINI_05", File.ReadAllText(file));

		// A ring is bought with coins by its buy type; rented always with coins.
		Shell.Run("click " + Select + "SwimringButton");
		Shell.Run("wait 1.2");
		// Ring 3's coin buy, ring 2's buy (10 childhood coins against 5) and ring 2's rent (100
		// coins against 50) must all leave the counts unchanged.
		Shell.Run("click " + Row(Swimrings, 2) + "/BuyButton");
		Shell.Run("click " + Row(Swimrings, 1) + "/BuyButton");
		Shell.Run("click " + Row(Swimrings, 1) + "/RentButton");
		Assert.Equal(50, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(5, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(0, CSSaveDataScript.m_SwimringSaveArray[1].m_Count);
		Assert.Equal(0, CSSaveDataScript.m_SwimringSaveArray[2].m_Count);
	}

	[Fact]
	public void BoughtStaysOwnedOnTheNextStart()
	{
		// 2000 coins is exactly swimsuit 6's coin price, as the 0 left after buying shows.
		string prefs = Open("BikiniButton", ("Game Coin", 2000));
		Shell.Run("click " + Row(Bikinis, 2) + "/BuyButton");
		Assert.Equal(0, CSSaveDataScript.m_TotalCoins);

		// Reboots on the same file. Slot 5 of the swimsuit saves is BIKINI_06.
		TestGame.Boot("--prefs", prefs);
		Shell.Run("wait 1");
		Assert.Equal(-1, CSSaveDataScript.m_BikiniSaveArray[5].m_Count);
		Assert.Equal(0, CSSaveDataScript.m_TotalCoins);
	}

	[Fact]
	public void DuringTheTutorialARentalIsNotSavedAndTheStepsMoveOn()
	{
		// Starting at step SELECT_TUTORIAL_SCENELV1, the walk to the swimsuit tab moves the step
		// on to RENT_BIKINI.
		Open("BikiniButton", ("TutorialStep", (int)CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_TUTORIAL_SCENELV1), ("Game Coin", 500));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI, CSSaveDataScript.m_TutorialStep);
		// Every swimsuit has a row during the tutorial.
		Assert.Equal(9, Shell.Find(Bikinis).transform.GetChildCount());

		string row = Row(Bikinis, 4);
		// During the tutorial the rental takes 200 coins in memory (500 to 300) and counts 1. The
		// prefs still hold 500 and no BIKINI_05 line.
		Assert.Equal("", Shell.Run("click " + row + "/RentButton"));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINI, CSSaveDataScript.m_TutorialStep);
		Assert.Equal(300, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(1, CSSaveDataScript.m_BikiniSaveArray[4].m_Count);
		string prefs = Shell.Run("prefs");
		Assert.Contains(Saved("Game Coin", 500), prefs);
		Assert.DoesNotContain(Saved("BIKINI_05", 1), prefs);

		// Selecting the rented swimsuit advances the step to PRESS_PLAY_BUTTON.
		Assert.Equal("", Shell.Run("click " + row + "/SelectButton"));
		Assert.Equal(CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_BUTTON, CSSaveDataScript.m_TutorialStep);
	}

	[Fact]
	public void MainMenuStoreButtonsSlideTheStoresInAndBackClosesThem()
	{
		TestGame.BootToMainMenu(() =>
		{
			TestGame.RewardTaken();
			PlayerPrefs.SetInt("Tutorial", 1);
			// 1000 coins, so a 200 rental from the main menu store leaves 800.
			PlayerPrefs.SetInt("Game Coin", 1000);
		});
		Shell.Run("wait 3");
		string menu = Anchor + "MainMenu(Clone)/Menu/";
		Assert.Equal("", Shell.Run("click " + menu + "BikiniStoreButton"));
		Shell.Run("wait 0.3");
		// 0.3 s into the slide the panel is between -1500 and 0. After 0.6 s more it rests at 0,
		// and the menu has moved to y -1500.
		float x = Shell.Find(Anchor + "BikiniStorePanel(Clone)").transform.localPosition.x;
		Assert.InRange(x, -1499f, -1f);
		Shell.Run("wait 0.6");
		Assert.Equal(0f, Shell.Find(Anchor + "BikiniStorePanel(Clone)").transform.localPosition.x, 2);
		Assert.Contains("Name label=\"泳裝一\"", Shell.Run("show " + Anchor + "BikiniStorePanel(Clone)/BikiniStore"));
		Assert.Equal(-1500f, Shell.Find(menu.TrimEnd('/')).transform.localPosition.y, 2);
		// Renting works as in the character select's tab.
		string row = Row(Anchor + "BikiniStorePanel(Clone)/BikiniStore", 1);
		Assert.Equal("", Shell.Run("click " + row + "/RentButton"));
		Assert.Equal(800, CSSaveDataScript.m_TotalCoins);

		// Opening another sub panel slides the swimsuit store out and destroys it once the slide
		// ends, while the swimring store slides in to 0.
		CSPanelControllerScript.ShowSubPanel(CSGlobalDefineScript.PANEL_TYPE.SWIMRINGSTORE_PANEL);
		Shell.Run("wait 0.3");
		Assert.NotEqual(0f, Shell.Find(Anchor + "BikiniStorePanel(Clone)").transform.localPosition.x);
		Shell.Run("wait 0.6");
		Assert.Null(Shell.Find(Anchor + "BikiniStorePanel(Clone)"));
		Assert.Equal(0f, Shell.Find(Anchor + "SwimringStorePanel(Clone)").transform.localPosition.x, 2);

		// Back removes the swimring store and returns the menu to (0, 0, 30).
		Assert.Equal("", Shell.Run("click " + Anchor + "MainMenu(Clone)/AccessoryButton/BackButton"));
		Shell.Run("wait 1");
		Assert.Null(Shell.Find(Anchor + "SwimringStorePanel(Clone)"));
		Assert.Equal(new Vector3(0f, 0f, 30f), Shell.Find(menu.TrimEnd('/')).transform.localPosition);
	}
}

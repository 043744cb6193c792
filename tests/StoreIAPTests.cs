/*
 * Checks in-app purchases against the test store: prices read at boot, a purchase the store lets
 * succeed, a purchase left to end unpaid, and the store test screen. A successful purchase adds
 * its coins, saves them and logs them. An unpaid one prints a cancel line and changes no coins,
 * prefs or log. Each test boots on a fresh temporary preferences file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StoreIAPTests
{
	static readonly string Coin1 = CSIAP.s_productIdentifiers[(int)IAP_PRODUCT.CHILDHOOD_COIN_1];
	static readonly string GameCoin5 = CSIAP.s_productIdentifiers[(int)IAP_PRODUCT.GAME_COIN_5];

	[Fact]
	public void CoinPackPriceComesFromTheStoreAndAPaidPackGrantsSavesAndLogsItsCoins()
	{
		// The price is set before boot so the boot's price query sees it. It is cleared in finally
		// so it cannot leak into other tests.
		GoogleIAB.SetPrice(Coin1, "US$0.99");
		try
		{
			TestGame.Boot("--prefs", Path.GetTempFileName());
			Shell.Run("wait 0.1");
		}
		finally { GoogleIAB.SetPrice(Coin1, null); }
		Assert.Equal("US$0.99", CSIAP.GetProductPrice(IAP_PRODUCT.CHILDHOOD_COIN_1));
		// No store price was given for GAME_COIN_5, so it reads NT$150.
		Assert.Equal("NT$150", CSIAP.GetProductPrice(IAP_PRODUCT.GAME_COIN_5));

		int coins = CSSaveDataScript.m_TotalCoins;
		GoogleIAB.LetNextPurchaseSucceed();
		CSIAP.PurchaseProduct(IAP_PRODUCT.GAME_COIN_5);
		// GAME_COIN_5 adds 27500 coins. For example, 500 before gives 28000 in memory, in the
		// prefs line, and at the end of the newest analytics entry.
		Assert.Equal(coins + 27500, CSSaveDataScript.m_TotalCoins);
		Assert.Contains("Game Coin\tint\t" + (coins + 27500), Shell.Run("prefs"));
		Assert.EndsWith(" Coins=" + (coins + 27500) + " Product=" + GameCoin5, Analytics.Logged[Analytics.Logged.Count - 1]);
	}

	[Fact]
	public void APurchaseThroughTheStoreEndsUnpaidAndGrantsNothing()
	{
		TestGame.Boot("--prefs", Path.GetTempFileName());
		Shell.Run("wait 0.1");
		int coins = CSSaveDataScript.m_TotalCoins, childhoodCoins = CSSaveDataScript.m_TotalChildhoodCoins;
		int logged = Analytics.Logged.Count;
		string prefs = Shell.Run("prefs");
		// Without LetNextPurchaseSucceed the test store cancels the purchase.
		string printed = TestGame.Printed(() => CSIAP.PurchaseProduct(IAP_PRODUCT.GAME_COIN_50));
		Assert.Contains("billing: purchase " + CSIAP.s_productIdentifiers[(int)IAP_PRODUCT.GAME_COIN_50] + " cancelled", printed);
		Assert.Equal(coins, CSSaveDataScript.m_TotalCoins);
		Assert.Equal(childhoodCoins, CSSaveDataScript.m_TotalChildhoodCoins);
		Assert.Equal(prefs, Shell.Run("prefs"));
		Assert.Equal(logged, Analytics.Logged.Count);
	}

	[Fact]
	public void StoreTestScreenListsProductsCancelsPurchasesRestoresNothingAndQuitsOnEscape()
	{
		TestGame.Boot("--scene", "hami", "--prefs", Path.GetTempFileName());
		Shell.Run("wait 0.1");
		string buttons = Shell.Run("gui Query Inventory");
		string listed = "buttons: Query Inventory";
		// Lists the first five product ids. Each is labelled by the text after its last '.', then
		// four spaces, then the full id in parentheses.
		for (int i = 0; i < 5; i++)
			listed += " | " + CSIAP.s_productIdentifiers[i].Substring(CSIAP.s_productIdentifiers[i].LastIndexOf('.') + 1) + "    (" + CSIAP.s_productIdentifiers[i] + ")";
		Assert.Equal(listed + " | Resotre Products\n", buttons);

		string bought = TestGame.Printed(() => Shell.Run("gui coin_1    (" + Coin1 + ")"));
		Assert.Equal("message box: Purchase Canceled\n  [Okay]\n", bought);
		string restored = TestGame.Printed(() => Shell.Run("gui Resotre Products"));
		Assert.Equal("message box: Restore Finished\n  [Okay]\n", restored);

		Shell.Run("key Escape");
		Assert.True(Application.HasQuit);
	}
}

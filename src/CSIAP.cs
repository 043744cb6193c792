/*
 * Maps store product identifiers to IAP_PRODUCT values by array index and credits coins for
 * completed purchases. Awake fills the lookup and adds CSIAP_GoogleIAB, and Start requests product
 * data for every identifier. Purchase, restore and price queries pass through to that component by
 * identifier. GetProduct(string) credits and saves the coin total matching the product, then
 * reports the purchase with the player's furthest unlocked level.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSIAP : MonoBehaviour
{
    public static string[]              s_productIdentifiers = 
    {
        "com.childhood.slidingangel.coin_1",
        "com.childhood.slidingangel.coin_5",
        "com.childhood.slidingangel.coin_10",
        "com.childhood.slidingangel.coin_25",
        "com.childhood.slidingangel.coin_50",
        "com.childhood.slidingangel.gcoin_1",
        "com.childhood.slidingangel.gcoin_5",
        "com.childhood.slidingangel.gcoin_10",
        "com.childhood.slidingangel.gcoin_25",
        "com.childhood.slidingangel.gcoin_50"
    };

    /// <summary>
    /// Local price labels that GetProductPrice returns when the store gives none; indexed the same
    /// way as s_productIdentifiers.
    /// </summary>
    private static string[]             s_productPrice = 
    {
        "NT$30",
        "NT$150",
        "NT$300",
        "NT$750",
        "NT$1490",
        "NT$30",
        "NT$150",
        "NT$300",
        "NT$750",
        "NT$1490"
    };
    
    private static string[]             s_productDesc = 
    {
        "30",
        "165",
        "345",
        "900",
        "1875",
        "5000",
        "27500",
        "57500",
        "150000",
        "320000"
    };

    /// <summary>
    /// Coin amounts credited per product, indexed by the IAP_PRODUCT value; s_productDesc holds the
    /// same numbers as text.
    /// </summary>
    private static int[]                s_coins = 
    {
        30,
        165,
        345,
        900,
        1875,
        5000,
        27500,
        57500,
        150000,
        320000
    };

    public static Dictionary<string, IAP_PRODUCT>     s_identifierToType = new Dictionary<string, IAP_PRODUCT>();

    void Awake()
    {
        // Index i pairs identifier i with (IAP_PRODUCT)i, so all four arrays must stay in enum
        // order. The dictionary is static and Add throws on an existing key, so Awake may run only
        // once per run.
        for (int i = 0; i < (int)IAP_PRODUCT.MAX_PRODUCTS; ++i)
        {
            s_identifierToType.Add(s_productIdentifiers[i], (IAP_PRODUCT)(i));
        }

        gameObject.AddComponent<CSIAP_GoogleIAB>();
    }

    void Start()
    {
        CSIAP_GoogleIAB.RequestProductData(s_productIdentifiers);
    }

    private static void GetProduct(IAP_PRODUCT product)
    {
        // Enum values not listed here fall through without crediting anything.
        switch (product)
        {
        case IAP_PRODUCT.CHILDHOOD_COIN_1:
        case IAP_PRODUCT.CHILDHOOD_COIN_5:
        case IAP_PRODUCT.CHILDHOOD_COIN_10:
        case IAP_PRODUCT.CHILDHOOD_COIN_25:
        case IAP_PRODUCT.CHILDHOOD_COIN_50:
            CSSaveDataScript.m_TotalChildhoodCoins += s_coins[(int)product];
            CSSaveDataScript.SaveCoins();
            break;
        case IAP_PRODUCT.GAME_COIN_1:
        case IAP_PRODUCT.GAME_COIN_5:
        case IAP_PRODUCT.GAME_COIN_10:
        case IAP_PRODUCT.GAME_COIN_25:
        case IAP_PRODUCT.GAME_COIN_50:
            CSSaveDataScript.m_TotalCoins += s_coins[(int)product];
            CSSaveDataScript.SaveCoins();
            break;
        }
    }
    
    public static void PurchaseProduct(IAP_PRODUCT product, int quantity = 1)
    {
        CSIAP_GoogleIAB.PurchaseProduct(s_productIdentifiers[(int)product], quantity);
    }

    public static void RestoreCompletedTransactions()
    {
        CSIAP_GoogleIAB.RestoreCompletedTransactions();
    }

    public static string GetProductPrice(IAP_PRODUCT product)
    {
        string price = CSIAP_GoogleIAB.GetProductPrice(s_productIdentifiers[(int)product]);

        if (string.IsNullOrEmpty(price) || price == string.Empty)
        {
            return s_productPrice[(int)product];
        }

        return price;
    }

    public static string GetProductDescript(IAP_PRODUCT product)
    {
        return s_productDesc[(int)product];
    }

    public static void GetProduct(string productIdentifier)
    {
        // An identifier that is not in the lookup throws KeyNotFoundException here.
        GetProduct(s_identifierToType[productIdentifier]);

        // Keeps the last unlocked level, in scene-then-level order, as a flat index. For example,
        // if LEVEL_COUNT is 10, level 3 of the scene after SCENE_SEA gives 1*10+3 = 13. It stays 0
        // when nothing is unlocked.
        int mainPlayLevel = 0;
        for (int scene = (int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA; scene < 6; ++scene)
        {
            for (int level = 0; level < CSGlobalDefineScript.LEVEL_COUNT; ++level)
            {
                if (CSSaveDataScript.m_ThemeSceneSaveData[scene].m_LevelUnLock[level])
                {
                    mainPlayLevel = (scene - (int)CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA) * CSGlobalDefineScript.LEVEL_COUNT + level;
                }
            }
        }

        if (productIdentifier.Contains("childhood_coin") || productIdentifier.Contains("com.childhood.slidingangel.coin"))
        {
            CSFlurryEventHandler.Instance.Castle_Buy(mainPlayLevel, CSSaveDataScript.m_TotalChildhoodCoins, productIdentifier);
        }
        else if (productIdentifier.Contains("childhood_gcoin") || productIdentifier.Contains("com.childhood.slidingangel.gcoin"))
        {
            // Identifiers containing "gcoin" fail the "slidingangel.coin" test above, so they are
            // reported here against m_TotalCoins.
            CSFlurryEventHandler.Instance.Castle_Buy(mainPlayLevel, CSSaveDataScript.m_TotalCoins, productIdentifier);
        }
    }
}

/*
 * Handles a click on a swimring store button, acting as select, buy or rent depending on
 * m_ButtonType. A save slot's m_Count encodes ownership: buying sets it to -1, each rent adds one,
 * and 0 leaves the ring unselectable. Buy and rent spend coins, save swimrings and coins, refresh
 * missions and tell the item to re-initialise itself. Select switches the ring shown on the angel,
 * in the store and in the character preview.
 */
using UnityEngine;

 public class CSSwimringStoreSelectScript : MonoBehaviour
{

    public enum SWIMRINGBUTTON_TYPE:int
    {
        RENT_TYPE = 0,
        BUY_TYPE,
        SELECT_TYPE,
    }

    public SWIMRINGBUTTON_TYPE m_ButtonType;
    public CSSwimringStoreItemScript m_SwimringStoreItemScript;
    public int m_StringID = 0;

    /// <summary>
    /// Any missing link (item script, database entry, the tagged angel or the store instance) ends
    /// the click with no change.
    /// </summary>
    private void OnClick()
    {
        CSSwimringStoreItemScript ItemScript = m_SwimringStoreItemScript;
        if (ItemScript == null)
        {
            return;
        }

        CSDataBaseScript db = CSDataBaseScript.GetInstance();
        CSDataBaseScript.CSSwimringData SwimringData = db.GetSwimringData(ItemScript.m_SwimringType);
        if (SwimringData == null)
        {
            return;
        }

        if (m_ButtonType == SWIMRINGBUTTON_TYPE.SELECT_TYPE)
        {
            if (CSSelectScript.m_SelectSwimring.m_SwimringType == ItemScript.m_SwimringType)
            {
                return;
            }

            // A count of 0 means neither bought (-1) nor rented (above 0), so the ring cannot be
            // chosen.
            if (CSSaveDataScript.m_SwimringSaveArray[(int)ItemScript.m_SwimringType].m_Count == 0)
            {
                return;
            }


            GameObject AngelObj = GameObject.FindGameObjectWithTag("Angel");
            if (AngelObj == null)
            {
                return;
            }
            CSAngelScript angelScript = AngelObj.GetComponent<CSAngelScript>();
            if (angelScript == null)
            {
                return;
            }

            CSSwimringStoreScript SwimringStoreScript = CSSwimringStoreScript.m_Instance;
            if (SwimringStoreScript == null)
            {
                return;
            }
            // Runs before m_SelectSwimring is overwritten below, because it is passed the previous
            // type so that ring's highlight can be closed before the new one is shown.
            SwimringStoreScript.CloseSwimringSelect(CSSelectScript.m_SelectSwimring.m_SwimringType);
            SwimringStoreScript.ShowSwimringSelect(ItemScript.m_SwimringType);

            angelScript.SwitchSwimring(ItemScript.m_SwimringType);
            CSSelectScript.m_SelectSwimring.m_SwimringType = ItemScript.m_SwimringType;

            CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);

            GameObject CharacterSelectMenu = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
            CSCharacterSelectMenuControlScript CharacterSelectMenuControlScript = CharacterSelectMenu.GetComponent<CSCharacterSelectMenuControlScript>();
            CharacterSelectMenuControlScript.ChangeSwimringPreView(ItemScript.m_SwimringType);
            angelScript.StartSliding(false);
        }
        else if (m_ButtonType == SWIMRINGBUTTON_TYPE.BUY_TYPE)
        {
            // An owned ring (-1) cannot be bought again.
            if (CSSaveDataScript.m_SwimringSaveArray[(int)ItemScript.m_SwimringType].m_Count == -1)
            {
                return;
            }

            // Coin rings are paid from m_TotalCoins; every other buy type is paid from childhood
            // coins, with the balance check called with its flag set to true.
            if (SwimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE)
            {
                if (!CSPanelControllerScript.CheckCoinEnoughToBuySomething(SwimringData.m_BuyPrice, false))
                {
                    return;
                }
                CSSaveDataScript.m_TotalCoins -= SwimringData.m_BuyPrice;
                CSMissionScript.Instance.CountSpendCoinsRecord(SwimringData.m_BuyPrice);
            }
            else
            {
                if(!CSPanelControllerScript.CheckCoinEnoughToBuySomething(SwimringData.m_BuyPrice, true))
                {
                    return;
                }
                CSSaveDataScript.m_TotalChildhoodCoins -= SwimringData.m_BuyPrice;
                CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(SwimringData.m_BuyPrice);
            }


            // Marks the ring as owned; any rental count it had is replaced by -1.
            CSSaveDataScript.m_SwimringSaveArray[(int)ItemScript.m_SwimringType].m_Count = -1;

            //flurry
            CSFlurryEventHandler.Instance.SwimRing_Buy((int)ItemScript.m_SwimringType);

			CSSaveDataScript.SaveSwimring();
			CSSaveDataScript.SaveCoins();
            CSMissionScript.Instance.UpdateMission(false);

            // Asks the item to re-run InitialItem with its data index after the save;
            // DontRequireReceiver means nothing fails if no component has that method.
            ItemScript.gameObject.SendMessage("InitialItem", ItemScript.m_DataIndex, SendMessageOptions.DontRequireReceiver);

            CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
        }
        else if (m_ButtonType == SWIMRINGBUTTON_TYPE.RENT_TYPE)
        {
            // Rings sold only by purchase, and rings already owned, cannot be rented; rent is
            // always paid in regular coins.
            if (SwimringData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.ONLYBUY_TYPE)
            {
                return;
            }
            if (CSSaveDataScript.m_SwimringSaveArray[(int)ItemScript.m_SwimringType].m_Count == -1)
            {
                return;
            }

            if(!CSPanelControllerScript.CheckCoinEnoughToBuySomething(SwimringData.m_RentPrice, false))
            {
                return;
            }
            CSMissionScript.Instance.CountSpendCoinsRecord(SwimringData.m_RentPrice);
            CSSaveDataScript.m_TotalCoins -= SwimringData.m_RentPrice;

            // Each successful rent adds one to the count, e.g. 0 becomes 1 and 2 becomes 3.
            CSSaveDataScript.m_SwimringSaveArray[(int)ItemScript.m_SwimringType].m_Count++;

            //flurry
            CSFlurryEventHandler.Instance.SwimRing_Rent((int)ItemScript.m_SwimringType);

			CSSaveDataScript.SaveSwimring();
			CSSaveDataScript.SaveCoins();
            CSMissionScript.Instance.UpdateMission(false);

            ItemScript.gameObject.SendMessage("InitialItem", ItemScript.m_DataIndex, SendMessageOptions.DontRequireReceiver);

            CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
        }

    }

}

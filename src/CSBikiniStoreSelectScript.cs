/*
 * Handles a click on a bikini store button, which selects, rents or buys the bikini of its linked
 * store item depending on m_ButtonType. Each path reads the bikini's data from the database and
 * its owned count from CSSaveDataScript.m_BikiniSaveArray. A count of 0 blocks selection, each
 * rental adds one, and buying sets it to -1, which then blocks renting or buying again. Selecting
 * updates the shared CSSelectScript choice, the store highlight, the 3D angel and the menu
 * preview. Renting and buying take coins, record mission progress and send InitialItem back to the
 * store item so it can refresh.
 */
using UnityEngine;

public class CSBikiniStoreSelectScript : MonoBehaviour
{
	public enum BIKINIBUTTON_TYPE
	{
		RENT_TYPE	= 0,
		BUY_TYPE	= 1,
		SELECT_TYPE = 2
	};

    /// <summary>
    /// Chooses which of the three branches in OnClick runs.
    /// </summary>
    public BIKINIBUTTON_TYPE        m_ButtonType;
    public CSBikiniStoreItemScript  m_BikiniStoreItemScript;
    public int                      m_StringID;

    void OnClick()
    {
        CSBikiniStoreItemScript itemScript = m_BikiniStoreItemScript;
        if ( itemScript == null )
        {
            return;
        }

        CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().GetBikiniData(itemScript.m_BikiniType);
        if ( bikiniData == null )
        {
            return;
        }

        // Selection path; it quietly returns when the bikini is already worn, unowned, or when the
        // angel or store instance cannot be found.
        if ( m_ButtonType == BIKINIBUTTON_TYPE.SELECT_TYPE )
        {
            if ( CSSelectScript.m_SelectBikini.m_BikiniType == itemScript.m_BikiniType )
            {
                return;
            }

            // A count of 0 means the bikini is neither rented nor bought; positive rental counts
            // and -1 for a bought one both pass.
            if ( CSSaveDataScript.m_BikiniSaveArray[(int)itemScript.m_BikiniType].m_Count == 0 )
            {
                return;
            }

            GameObject angel = GameObject.FindGameObjectWithTag("Angel");
            if ( angel == null )
            {
                return;
            }

            CSAngelScript angelScript = angel.GetComponent<CSAngelScript>();
            if ( angelScript == null )
            {
                return;
            }

            CSBikiniStoreScript storeScript = CSBikiniStoreScript.m_Instance;
            if ( storeScript == null )
            {
                return;
            }

            // The old highlight is closed using the type still held in m_SelectBikini, so this
            // must run before the new type is stored below.
            storeScript.CloseBikiniSelect(CSSelectScript.m_SelectBikini.m_BikiniType);
            storeScript.ShowBikiniSelect(itemScript.m_BikiniType);

            CSSelectScript.m_SelectBikini.m_BikiniType = itemScript.m_BikiniType;

            // The new bikini type is already stored in the shared selection when SwitchAngel runs.
            angelScript.SwitchAngel(CSSelectScript.m_SelectAngel.m_AngelType, false);
            CSSelectScript.m_SelectBikini.m_BikiniType = itemScript.m_BikiniType;

            //播放按钮声
            CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);

            GameObject selectMenu = GameObject.FindGameObjectWithTag("CharacterSelectMenu");
            CSCharacterSelectMenuControlScript selectMenuScript = selectMenu.GetComponent<CSCharacterSelectMenuControlScript>();
            selectMenuScript.ChangeBikiniPreView(itemScript.m_BikiniType);

            angelScript.PlaySelectPose(false);

            // Tutorial steps advance here: SELECT_BIKINI goes to PRESS_PLAY_BUTTON and
            // SELECT_BIKINIFROMTASK goes to PRESS_ITEMSTORE, each followed by ChangeStep.
            if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINI )
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_PLAY_BUTTON;
                CSTutorialStepScript.ChangeStep();
            }
            else if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINIFROMTASK )
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.PRESS_ITEMSTORE;
                CSTutorialStepScript.ChangeStep();
            }
        }
        else if ( m_ButtonType == BIKINIBUTTON_TYPE.RENT_TYPE )
        {
            // Buy-only bikinis cannot be rented.
            if ( bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.ONLYBUY_TYPE )
            {
                return;
            }

            // A count of -1 marks a bought bikini, so renting it again is refused.
            if ( CSSaveDataScript.m_BikiniSaveArray[(int)itemScript.m_BikiniType].m_Count == -1 )
            {
                return;
            }

            // If the check fails, nothing is charged and the count is unchanged.
            if ( !CSPanelControllerScript.CheckCoinEnoughToBuySomething(bikiniData.m_RentPrice) )
            {
                return;
            }

            // For example, with 500 coins and a rent price of 120, the total becomes 380 and a
            // count of 2 becomes 3.
            CSSaveDataScript.m_TotalCoins = CSSaveDataScript.m_TotalCoins - bikiniData.m_RentPrice;
            CSSaveDataScript.m_BikiniSaveArray[(int)itemScript.m_BikiniType].m_Count++;

            CSMissionScript.Instance.CountSpendCoinsRecord(bikiniData.m_RentPrice);

            // The rental is saved to storage only once the tutorial is over; during the tutorial
            // the change stays in memory.
            if (CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END)
            {
                CSSaveDataScript.SaveBikini();
                CSSaveDataScript.SaveCoins();
            }

            CSFlurryEventHandler.Instance.SwimSuit_Rent((int)itemScript.m_BikiniType);

            CSMissionScript.Instance.UpdateMission();

            // Sends the item's data index to its InitialItem handler so it can redraw its state;
            // DontRequireReceiver means nothing is raised when no handler exists.
            itemScript.gameObject.SendMessage("InitialItem", itemScript.m_DataIndex, SendMessageOptions.DontRequireReceiver);

            //播放按钮声
            CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
            // The RENT_BIKINI tutorial step moves on to SELECT_BIKINI.
            if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.RENT_BIKINI )
            {
                CSSaveDataScript.m_TutorialStep = CSSaveDataScript.TUTORIALSTEP_TYPE.SELECT_BIKINI;
                CSTutorialStepScript.ChangeStep();
            }
        }
        else if ( m_ButtonType == BIKINIBUTTON_TYPE.BUY_TYPE )
        {
            // Rent-only bikinis cannot be bought.
            if ( bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTONLY_TYPE )
            {
                return;
            }

            if ( CSSaveDataScript.m_BikiniSaveArray[(int)itemScript.m_BikiniType].m_Count == -1 )
            {
                return;
            }

            // Coin-priced types are paid from m_TotalCoins; every other buy type is paid from
            // m_TotalChildhoodCoins, checked with the extra true argument.
            if ( bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.BUYBYCOIN_TYPE ||
                 bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.RENTBUYBYCOIN_TYPE )
            {
                if ( !CSPanelControllerScript.CheckCoinEnoughToBuySomething(bikiniData.m_BuyPrice) )
                {
                    return;
                }

                CSSaveDataScript.m_TotalCoins = CSSaveDataScript.m_TotalCoins - bikiniData.m_BuyPrice;
                CSMissionScript.Instance.CountSpendCoinsRecord(bikiniData.m_BuyPrice);
            }
            else
            {
                if ( !CSPanelControllerScript.CheckCoinEnoughToBuySomething(bikiniData.m_BuyPrice, true) )
                {
                    return;
                }

                CSSaveDataScript.m_TotalChildhoodCoins = CSSaveDataScript.m_TotalChildhoodCoins - bikiniData.m_BuyPrice;
                CSMissionScript.Instance.CountSpendChildhoodCoinsRecord(bikiniData.m_BuyPrice);
            }
            Debug.Log("buy bikini");

            CSFlurryEventHandler.Instance.SwimSuit_Buy((int)itemScript.m_BikiniType);

            // -1 marks the bikini as permanently owned, and unlike renting, buying saves at once
            // whatever the tutorial step.
            CSSaveDataScript.m_BikiniSaveArray[(int)itemScript.m_BikiniType].m_Count = -1;
            CSSaveDataScript.SaveBikini();
            CSSaveDataScript.SaveCoins();

            CSMissionScript.Instance.UpdateMission();

            itemScript.gameObject.SendMessage("InitialItem", itemScript.m_DataIndex, SendMessageOptions.DontRequireReceiver);

            //播放按钮声
            CSAudioManager.PlaySound(CSGlobalDefineScript.SOUNDEFFECT_TYPE.BUTTON01);
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

using Soomla.Store;

/// <summary>
/// Popup shown when the player cannot afford an item. It offers currency packs that give at least
/// the missing amount and logs whether the player bought or cancelled.
/// </summary>
public class cPopupNotEnoughGems : cPopupBase
{
    // rive-specific texts
    [Multiline]
    public string m_Body = string.Empty;
    public string m_StoreButtonText = string.Empty;
    public string m_CancelButtonText = string.Empty;


    // components
    public TextMeshProUGUI m_TitleComponent;
    public TextMeshProUGUI m_BodyComponent;
    public TextMeshProUGUI m_StoreButtonTextComponent;
    public TextMeshProUGUI m_CancelButtonTextComponent;
    public cStoreItemIAP[] m_StoreItems;
    private string m_DesiredItemID = string.Empty;
    private string m_DesiredCurrencyId = string.Empty;

    public override bool SetupPopup()
    {
        UpdateContents();

        return true;
    }

    protected override void UpdateContents()
    {
        if (m_TitleComponent != null)
        {
            m_TitleComponent.text = m_Title;
        }

        if (m_BodyComponent != null)
        {
            m_BodyComponent.text = m_Body;
        }

        if (m_StoreButtonTextComponent != null)
        {
            m_StoreButtonTextComponent.text = m_StoreButtonText;
        }

        if (m_CancelButtonTextComponent != null)
        {
            m_CancelButtonTextComponent.text = m_CancelButtonText;
        }
    }

    /// <summary>
    /// amountNeeded is compared with each pack's currency amount. itemCost is not used in this
    /// method.
    /// </summary>
    public void SetupPurchaseOptions(string itemID, string currencyId, int itemCost, int amountNeeded)
    {

        m_DesiredItemID = itemID;
        m_DesiredCurrencyId = currencyId;
        foreach (cStoreItemIAP item in m_StoreItems)
        {
            if (item != null)
            {
                item.SetItemIsInNotEnoughCurrencyPopup(this);
            }
        }


        int IAPCount = StoreInfo.CurrencyPacks.Count;
        List<VirtualCurrencyPack> desiredCurrency = new List<VirtualCurrencyPack>();
        for (int i = 0; i < IAPCount; i++)
        {
            // Only packs that grant the currency the player is short of are collected, kept in
            // store order.
            if (string.Compare(StoreInfo.CurrencyPacks[i].CurrencyItemId, currencyId) == 0)
            {
                desiredCurrency.Add(StoreInfo.CurrencyPacks[i]);
            }
        }

        int numIapStores = m_StoreItems.Length;
        int count = desiredCurrency.Count;
        List<int> selectedValidIAPIndexes = new List<int>();

        //check if what currency amount is over the amount needed
        for (int i = 0; i < count; ++i)
        {
            // Packs are kept in store order, not by size, so the first packs that give enough fill
            // the slots. For example, with 3 slots and packs of 50, 200, 500 and 1000 when 150 is
            // needed, the packs shown are 200, 500 and 1000.
            if (desiredCurrency[i].CurrencyAmount >= amountNeeded)
            {
                selectedValidIAPIndexes.Add(i);

                //very basic way of stopping the loop early
                if (selectedValidIAPIndexes.Count >= numIapStores)
                {
                    break;
                }
            }
        }

        int selectedValidIAPSize = selectedValidIAPIndexes.Count;
        // loop through index array and display store items accordingly.
        for (int i = 0; i < numIapStores; ++i)
        {
            // Slots with no qualifying pack are hidden. If no pack gives enough, every slot is
            // hidden.
            if (i < selectedValidIAPSize)
            {
                //makes sure the item is active in the scene
                m_StoreItems[i].gameObject.SetActive(true);

                // Index i is the slot number. selectedValidIAPIndexes[i] maps the slot back into
                // desiredCurrency, not into StoreInfo.CurrencyPacks.
                m_StoreItems[i].CreateStoreItem(desiredCurrency[selectedValidIAPIndexes[i]].ItemId);

            }
            else
            {
                m_StoreItems[i].gameObject.SetActive(false);
            }
        }
    }

    public void PlayerPurchasedItemInPopup(string purchasedCurrencyPackId)
    {
        TelemetryCall("Purchased");

        //closing popup and unpausing the game is done

        // if the pause_ui_page is visible, the player is in the menu, and doesn't need to be unpaused
        // unpausing here will close the pause menu
        if (cUIManager.GetInstance().IsPageVisibleOrBecomingVisible("pause_ui_page") == false)
        {
            //this is a function that will unpause in the backend as well
            cGameManager.GetInstance().TryUnpauseGameDuringRun();
        }
        
        ClosePopup(false);
    }

    public void CancelPopUp()
    {
        TelemetryCall("Cancelled");
        // tells the gamemanager to unpause
        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        if (cUIManager.GetInstance().IsPageVisibleOrBecomingVisible("pause_ui_page") == false)
        {
            cGameManager.GetInstance().TryUnpauseGameDuringRun();
        }

        ClosePopup(false);
    }

    /// <summary>
    /// The event pairs the currency with the outcome, such as "&lt;currency&gt; - Purchased", and
    /// uses the item's category name when one exists. Otherwise it uses the raw item id.
    /// </summary>
    private void TelemetryCall(string purchaseStatus)
    {
        string analay = m_DesiredCurrencyId + " - " + purchaseStatus;

        //check if the desired item is an upgrade - special case
        //example: 2x magnet - > magnet && 3x magnet -> magnet
        string outputItemName = m_DesiredItemID;
        VirtualItem item = StoreInfo.GetItemByItemId(m_DesiredItemID);
        if (item != null && item.GetType() == typeof(Soomla.Store.UpgradeVG))
        {
            //change the desired item id so we can just see powerup type as a whole like magnet, jetpack, etc
            m_DesiredItemID = ((UpgradeVG)item).GoodItemId;
        }

        VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(m_DesiredItemID);
        if(category != null)
        {
            outputItemName = category.Name;
        }

        cAnalyticsManager.GetInstance().LogEvent("Not Enough Currency", new string[]
        {
            "Type", m_DesiredCurrencyId,//the actual item the player didn't have enough currency for
            analay, outputItemName,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory()
        });
    }

}

using UnityEngine;
using Soomla.Store;
using TMPro;

/// <summary>
/// Airdrop boost entry. While the player holds any of this item, pressing it uses one instead of
/// buying.
/// </summary>
public class cStoreItemAirdrop : cStoreItem {

    public string m_FreeText = "FREE";

    /// <summary>
    /// Refresh this instance.
    /// </summary>
    public override void Refresh() {

        // The active-page check in the base class is skipped, so this also refreshes while hidden.
        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {
            SetupStoreItem();
        }

        // If we have items, never show a cost
        if (GetItemBalance(m_SoomlaItemID) > 0) {

            ShowPriceText(false);
            ShowCurrencyIcon(false);

            ShowAmountOwnedText(true);

        } else {

            ShowPriceText(true);
            ShowCurrencyIcon(true);

            ShowAmountOwnedText(false);

            SetPriceText(GetItemCost(m_SoomlaItemID));
        }
    }

    /// <summary>
    /// Handles buying the item.
    /// </summary>
    public override void PurchaseItem() {

        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

        if (item == null) {
            return;
        }

        // This assumes the item is priced in in-game currency. A market-priced item would throw on
        // this cast.
        int costAmount = ((PurchaseWithVirtualItem)item.PurchaseType).Amount;
        string costItemId = ((PurchaseWithVirtualItem)item.PurchaseType).TargetItemId;

        if (GetItemBalance(m_SoomlaItemID) > 0) {

            AirDropStart();

        } else if (ElneRex.cFatStoreManager.GetInstance().CanAffordItem(costItemId, costAmount)) {

            // Purchase the offer item first - then take the free bombs after success
            PurchaseItem(m_SoomlaItemID);

        } else {

            // Not enough currency
            ElneRex.cFatStoreManager.GetInstance().HandleCantAffordItem(m_SoomlaItemID, costItemId, costAmount);
        }
    }

    /// <summary>
    /// This does not call the base method, so the wait popup is not closed and the entry is not
    /// refreshed here.
    /// </summary>
    public override void OnPurchaseSuccess() {

        AirDropStart();
    }

    private void AirDropStart() {

        // Take airdrops
        ElneRex.cFatStoreManager.GetInstance().TakeItem("Boost_AirDrop", 1, "In Game Use");

        // The balance is read after taking one, so the menu button is given the count that is
        // left.
        int remainingItems = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Boost_AirDrop");

        // Start the flash transition
        cGameManager.GetInstance().StartFullScreenTransitionToWhiteForAirdrop();

        // Turn off the button in the menu - otherwise it flickers
        cEasyMenu.GetInstance().HideButton(cButton.eButton.INGAME_AIRDROP, remainingItems);

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
    }
}

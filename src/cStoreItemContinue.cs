using UnityEngine;
using Soomla.Store;
using TMPro;

/// <summary>
/// Continue entry for a run. It uses an owned continue, a perk's free first continue, or currency
/// at a price that doubles with each paid continue.
/// </summary>
public class cStoreItemContinue : cStoreItem {

    /// <summary>
    /// Worked out in Refresh, and read by CanAfford and PurchaseItem. Call Refresh before these so
    /// the cost is current.
    /// </summary>
    private int m_CurrentCost;

    private bool m_AttemptedToBuy = false;

    public string m_FreeText = "FREE";

    private string m_ContinueType = "Purchased";

    protected override void AfterEnable() {
        // Each time the entry is shown, the buy attempt starts over.
        m_AttemptedToBuy = false;
    }

    /// <summary>
    /// Refresh this instance.
    /// </summary>
    public override void Refresh() {

        int balance = 0;

        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {
            SetupStoreItem();
        }

        // Pull the bundled amounts for the item
        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {
			

			bool canApplyPerkRule = false;

			// The perk only applies before any continue has been used in this run.
			if (cGameManager.GetInstance().GetContinuesUsed() == 0) {

				// Is it the first time we died in this run?
				bool givePerkContinue = cCharacterPerkManager.GetInstance().ShouldGiveFirstFreeContinue();

				if (givePerkContinue) {

					m_ContinueType = "Perk";

					canApplyPerkRule = true;
					m_CurrentCost = 0;
				}

			} // else it doesn't matter, you have used a continue this time 

            if (!canApplyPerkRule) {

                

                // Show items owned
                balance = GetItemBalance(m_SoomlaItemID);

                // Owned continues are used before anything is paid for.
                if (balance > 0) {

                    m_CurrentCost = 0;
                    m_ContinueType = "Owned";

                } else {

                    int paidContinuesUsed = 0;

                    if (cGameManager.GetInstance() != null) {
                        paidContinuesUsed = cGameManager.GetInstance().GetPaidContinuesUsed();
                    }

                    PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

                    if (item == null) {
                        return;
                    }

                    // This assumes the continue is priced in in-game currency.
                    int continueCost = ((PurchaseWithVirtualItem)item.PurchaseType).Amount;

                    // More than 1 paid continues - it doubles each time
                    if (paidContinuesUsed > 0) {

                        m_CurrentCost = continueCost;

                        // Double the base cost for the continue price
                        for (int i = 0; i < paidContinuesUsed; i++) {
                            m_CurrentCost *= 2;
                        }

                    } else {

                        // Base cost
                        m_CurrentCost = continueCost;
                    }
                }
            }
        }

        // If no ID is set, the cost from the previous Refresh stays in place. A non-zero cost
        // always marks the type as "Purchased".
        if (m_CurrentCost == 0) {
            SetPriceText(m_FreeText);
        } else {
            SetPriceText(m_CurrentCost.ToString());

			m_ContinueType = "Purchased";
        }
    }

    #region Purchase Callback Overrides

    /// <summary>
    /// Returns whether the player has attempted to buy the item.
    /// </summary>
    public bool HasAttemptedToBuy() {
        return m_AttemptedToBuy;
    }

    /// <summary>
    /// Sets whether the user has atttempted to purchase the item yet.
    /// </summary>
    public void SetAttemptedToBuy(bool status) {
        m_AttemptedToBuy = status;
    }

    /// <summary>
    /// Returns whether the player can afford the item.
    /// </summary>
    public bool CanAfford() {

        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

        if (item == null) {
            return false;
        }

        int costAmount = m_CurrentCost;
        string costItemId = ((PurchaseWithVirtualItem)item.PurchaseType).TargetItemId;

        if (ElneRex.cFatStoreManager.GetInstance().CanAffordItem(costItemId, costAmount)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Handles buying the item.
    /// </summary>
    public override void PurchaseItem() {

        // Reset the attempt flag
        m_AttemptedToBuy = false;

        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

        if (item == null) {
            return;
        }

        int costAmount = m_CurrentCost;
        string costItemId = ((PurchaseWithVirtualItem)item.PurchaseType).TargetItemId;

        bool wasSuccessfulPurchase = true;

        // The checks run in the same order as in Refresh: the perk first, then owned, then paying.
        if (cCharacterPerkManager.GetInstance().ShouldGiveFirstFreeContinue() && cGameManager.GetInstance().GetContinuesUsed() <= 0) {

            cEasyMenu.GetInstance().ButtonContinuePressed();

        } else if (GetItemBalance(m_SoomlaItemID) > 0) {
            

            ElneRex.cFatStoreManager.GetInstance().TakeItem(m_SoomlaItemID, 1, "");

            cEasyMenu.GetInstance().ButtonContinuePressed();

		} else if (ElneRex.cFatStoreManager.GetInstance().CanAffordItem(costItemId, costAmount)) {

			// Take the cost
			if (costAmount > 0) {
				ElneRex.cFatStoreManager.GetInstance().TakeItem(costItemId, costAmount, "");
				cGameManager.GetInstance().IncreasePaidContinuesUses();

				// Log it
				cAnalyticsManager.GetInstance().LogSpentMoneyEvent(costItemId, costAmount, "Continue");


				// Only these two currency IDs feed the spending statistics and missions.
				if (costItemId == "currency_microfilms") {
					cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_MICROFILMS_SPENT, costAmount);
					cMissionManager.GetInstance().CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SPEND_MICROFILMS, cStatsEnum.eIntStats.INTSTAT_MICROFILMS_SPENT);
				} else if (costItemId == "currency_gems")  {
					cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_GEMS_SPENT, costAmount);
					cMissionManager.GetInstance().CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SPEND_GEMS, cStatsEnum.eIntStats.INTSTAT_GEMS_SPENT);
				}
			}

			cEasyMenu.GetInstance().ButtonContinuePressed();


        } else { // Asking for a free life

            // Not enough money to purchase
            ElneRex.cFatStoreManager.GetInstance().HandleCantAffordItem(m_SoomlaItemID, costItemId, costAmount);

            // Lets the caller find out the player could not afford it, for example after the popup
            // closes.
            m_AttemptedToBuy = true;
            wasSuccessfulPurchase = false;
        }

        if (wasSuccessfulPurchase) {
            // m_ContinueType comes from the last Refresh.
            cAnalyticsManager.GetInstance().LogEvent("Continue", "Type", m_ContinueType, m_ContinueType, cGameManager.GetInstance().GetContinuesUsed().ToString(), "Distance", cSaveDataComponent_Stats.GetInstance().GetDistanceRunCategory());
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_PURCHASE);

        } else {
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
        }
    }

    #endregion
}

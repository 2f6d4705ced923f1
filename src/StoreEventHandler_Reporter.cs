/*
 * Listens for store purchases that are paid with a virtual item. When the price is paid in gems or
 * microfilms, it adds the amount spent to the matching stat in every period and asks the mission
 * manager to recheck missions tied to that stat.
 */
using UnityEngine;
using Soomla.Store;

public class StoreEventHandler_Reporter : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // The subscription is made in Start, so purchases raised before this component starts are
        // not counted.
        StoreEvents.OnItemPurchased += onItemPurchased;
	}
	
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        // Only purchases paid with another virtual item have an Amount and TargetItemId; other
        // purchase types are ignored.
        if (pvi.PurchaseType is PurchaseWithVirtualItem)
        {
            int amount = ((PurchaseWithVirtualItem)pvi.PurchaseType).Amount;

            // Free or zero-price purchases are skipped, so stats never get a zero or negative
            // increment.
            if (amount > 0)
            {
                if (((PurchaseWithVirtualItem)pvi.PurchaseType).TargetItemId == "currency_gems")
                {
                    // The stat is incremented first so that the mission check reads the updated
                    // total.
                    cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_GEMS_SPENT, amount);
                    cMissionManager.GetInstance().CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SPEND_GEMS, cStatsEnum.eIntStats.INTSTAT_GEMS_SPENT);
                }
                else if (((PurchaseWithVirtualItem)pvi.PurchaseType).TargetItemId == "currency_microfilms")
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_MICROFILMS_SPENT, amount);
                    cMissionManager.GetInstance().CheckMissionsWithStat(cMissionTypes.eMissionEventTypes.MISSION_EVENT_SPEND_MICROFILMS, cStatsEnum.eIntStats.INTSTAT_MICROFILMS_SPENT);
                }
            }
        }
    }
}

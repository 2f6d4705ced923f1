/*
 * A store entry for the daily play reward that switches between locked and unlocked visuals and
 * grants its reward for free. GiveReward reads the item's virtual-item price and hands that target
 * item and amount to cFatStoreManager.
 */
using UnityEngine;
using Soomla.Store;
using ElneRex;

public class cDailyPlayItem : cStoreItem {

	public GameObject m_Locked = null;
	public GameObject m_Unlocked = null;

	public void Init()
	{
		Refresh ();
	}

	public void RefreshCurrencyIcon()
	{
		Refresh ();
		SetupCurrencyIcon (m_SoomlaItemID);
	}

	public void SetPrizeVisible(bool visible)
	{
		m_Locked.SetActive (!visible);
		m_Unlocked.SetActive (visible);
	}

	public void GiveReward()
	{
		PurchasableVirtualItem vi = (PurchasableVirtualItem)GetVirtualItem (m_SoomlaItemID);
		if (vi != null) {
			int amount = 0;
			string currency = "gems";
			// Requires the item to be priced in a virtual item; its amount and target id overwrite
			// the defaults above.
			amount = ((PurchaseWithVirtualItem)vi.PurchaseType).Amount;
			currency = ((PurchaseWithVirtualItem)vi.PurchaseType).TargetItemId;
			cFatStoreManager.GetInstance().GiveItemForFree (currency, amount, "Daily Play");
		} else {
			Debug.LogError("Couldn't find virtual item - " + m_SoomlaItemID);
		}
	}


}

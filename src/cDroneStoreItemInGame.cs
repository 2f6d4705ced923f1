using UnityEngine;
using UnityEngine.UI;
using ElneRex;
using Soomla;
using Soomla.Store;

public class cDroneStoreItemInGame : cStoreItem 
{
	//Need to override this, because a drone can be bought as many times as you like
	public override void Refresh()
	{
		//Some purchases like Aston, cant be bought more than once, so the quantity of the store item should reflect
		//the maximum this vg can be saved as. Can be 10 quantity, and quantity 5 Aston's will just get put in the same
		//grocery container if it weren't overriden like this
		if (string.IsNullOrEmpty(m_SoomlaItemID) == false)
		{
			SetupStoreItem();
		}

		//Perhaps a string filter should be put on here (like in cMenuStat) - however it gets tricky as the Soomla Item Ids could vary slightly
		//all Heist items all contain the same part, Heist. At this moment, only cDroneStoreItem's are tied to the grocery ever anyway, so having
		//a filter is unnecessary
		int balance = GetItemBalance(m_SoomlaItemID);
		SetPriceText(GetItemCost(m_SoomlaItemID));
		
		if (balance > 0)
		{
			ShowAmountOwnedText(true);
			SetAmountOwnedText(balance);
		}
		else
		{
			ShowAmountOwnedText(false);
		}
	}

	/// <summary>
	/// The purchase goes ahead only if the player can pay the currency cost. Otherwise the
	/// can't-afford flow runs. The button sound plays either way.
	/// </summary>
	public override void PurchaseItem()
	{
		//This is pretty tricky really, can't actually buy a drone, better to directly spend the gems
		VirtualItem vi = GetVirtualItem(m_SoomlaItemID);
		PurchasableVirtualItem pvi = vi as PurchasableVirtualItem;
		if (pvi == null)
		{
			return;
		}

		//Will check if this user has enough to purchase this item and if not, they get redirected to the shop, and a popup explaining to buy gems
		int cost = (pvi.PurchaseType as PurchaseWithVirtualItem).Amount;
		string targetId = (pvi.PurchaseType as PurchaseWithVirtualItem).TargetItemId;
		if (cFatStoreManager.GetInstance().CanAffordItem(targetId, cost) == true)
		{
			PurchaseItem(m_SoomlaItemID);
		}
		else 
		{
			cFatStoreManager.GetInstance().HandleCantAffordItem(m_SoomlaItemID, targetId, cost);
		}

		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
	}

	public override void OnPurchaseSuccess()
	{
		//If it works, its because we bought a drone with gems, so update the shown drone count in the game
		int balance = GetItemBalance(m_SoomlaItemID);
		cGameManager.GetInstance().m_DroneUsesLeftForRun++;
		cEasyMenu.GetInstance().UpdatedText_Value(cButton.eButton.INGAME_USE_DRONE, balance);
		SetAmountOwnedText(balance);
		
		if (cFatStoreManager.GetInstance().CanAffordItem(StoreInfo.GetItemByItemId("Standard_Drone") as VirtualGood) == false)
		{
			//Can't afford drone, hide the buy button
			cEasyMenu.GetInstance().HideButton(cButton.eButton.INGAME_BUY_DRONE);
		}

		//Keep this count going for mission tracking
		cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_DRONES_PURCHASED, 1);
	}
}

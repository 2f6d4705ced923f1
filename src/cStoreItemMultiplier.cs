/*
 * Store entry for a consumable score multiplier. When the player already holds one, pressing it
 * spends one and sets a 5x temporary score multiplier. Otherwise it buys one if affordable and
 * applies it once the purchase succeeds. Refresh swaps between showing the owned count and the
 * price.
 */
using UnityEngine;
using Soomla.Store;
using ElneRex;

public class cStoreItemMultiplier : cStoreItem
{
	public string m_FreeText = "FREE";
	
	public override void Refresh() 
	{	
		if (!string.IsNullOrEmpty(m_SoomlaItemID))
		{
			SetupStoreItem ();
		}
		
		int purchaseCount = GetItemBalance(m_SoomlaItemID);

		// A positive balance hides the price and currency icon and shows the count instead; zero
		// or less shows the cost.
		if(purchaseCount > 0)
		{
			ShowPriceText(false);
            ShowCurrencyIcon(false);
			ShowAmountOwnedText(true);
            
            SetAmountOwnedText(purchaseCount);
		}
		else
		{
            ShowPriceText(true);
            ShowCurrencyIcon(true);
            ShowAmountOwnedText(false);
            SetPriceText(GetItemCost(m_SoomlaItemID));
		}
	}
	
	public override void PurchaseItem()
	{
		var tempItem = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);
		if (tempItem == null)
        {
			return;
		}

		// These casts assume the item is priced in a virtual currency; the amount and currency id
		// feed both the afford check and the can't-afford handler.
		int itemCost = ((PurchaseWithVirtualItem)tempItem.PurchaseType).Amount;
		string virtualCurrencyId = ((PurchaseWithVirtualItem)tempItem.PurchaseType).TargetItemId;

        // A held multiplier is used straight away instead of buying another.
        if (GetItemBalance(m_SoomlaItemID) > 0)
        {
            ApplyMultiplier();
        }
        else if (cFatStoreManager.GetInstance().CanAffordItem(virtualCurrencyId, itemCost))
        {
            PurchaseItem(m_SoomlaItemID);
        }
		else
		{
			cFatStoreManager.GetInstance().HandleCantAffordItem(m_SoomlaItemID, virtualCurrencyId, itemCost);
		}
		
		return;
	}

	public override void OnPurchaseSuccess()
	{
		ApplyMultiplier();
	}

	private void ApplyMultiplier()
	{
		// This spends one of the fixed 5X_Multiplier item, and the balance left afterwards is
		// passed to the menu when hiding the in-game button.
		cFatStoreManager.GetInstance().TakeItem("5X_Multiplier", 1, "In Game Use");

		int num_5X = cFatStoreManager.GetInstance().GetItemBalance ("5X_Multiplier");

		// Add the 5X score multiplier to the player's save data
		cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryScoreMultiplier(5f);
		cGameManager.GetInstance().UpdateScoreMultiplier();
		// Update the UI
		cEasyMenu.GetInstance ().HideButton (cButton.eButton.INGAME_PLUS_5_MULTIPLIER, num_5X);

		cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
	}
}

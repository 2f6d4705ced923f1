/*
 * Store entry for one character item, adding to the shared store item an equip step for Agent Dash
 * and a collectable flag. Init and RefreshCurrencyIcon both set that flag from the item's
 * currency: anything other than gems or microfilms counts as collectable. A successful purchase
 * shows the reward popup, resets the runs-since-bought stat and notifies the owning manager.
 */
using UnityEngine;
using ElneRex;
using Soomla.Store;

public class cCharacterStoreItem : cStoreItem 
{
	cCharacterStoreItemManager m_Manager;
	bool m_bIsCollectable;
	
	public void Init(string itemID, cCharacterStoreItemManager manager)
	{
		m_SoomlaItemID = itemID;
		m_Manager = manager;
		
		// An owned Agent Dash item is equipped as soon as its entry is set up.
		if(m_SoomlaItemID == "Character_Agent_Dash" && cCharacterManager.GetInstance().IsCharacterOwned(cCharacterManager.eRunner.AgentDash))
		{
			Equip(m_SoomlaItemID);
			IsItemEquipped();
		}
		this.Refresh();
		
		string currencyID = GetCurrencyID();
		m_bIsCollectable =  currencyID != "currency_gems" && currencyID != "currency_microfilms";
	}
	
	public bool IsUnlocked()
	{
		int itemBalance = GetItemBalance(m_SoomlaItemID);
		return (itemBalance > 0);
	}

	public bool IsEquipped() 
	{
		return IsItemEquipped();
	}

	public void RefreshCurrencyIcon() 
	{
		this.Refresh();
		base.SetupCurrencyIcon(m_SoomlaItemID);
		
		string currencyID = GetCurrencyID();
		m_bIsCollectable =  currencyID != "currency_gems" && currencyID != "currency_microfilms";
	}

	public void ResetCurrencyIconAndPrice()
	{
		m_CurrencyTexture = null;
		m_CurrencyIcon = null;
		m_PriceText.m_TextMeshPro = null;
		m_LockedPriceText.m_TextMeshPro = null;
	}

	public override void OnPurchaseSuccess() 
	{
		base.OnPurchaseSuccess();

		cUnlockedItemManager.GetInstance().ShowRewardPopup(cUnlockedItemManager.eUnlockRewardType.CHARACTER, m_SoomlaItemID);		
		
		cSaveDataComponent_Stats.GetInstance().SetStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_CHARACTER_BOUGHT, 0);
		
		m_Manager.PurchaseSuccess();		
	}

	public bool IsCollectable()
	{
		return m_bIsCollectable;
	}
};

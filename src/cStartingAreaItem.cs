/*
 * Store item for a starting area that unlocks through the player's score multiplier or by owning
 * an alternate-price item. Refresh recomputes the lock, grants a default area, sets up the base
 * item and then picks the cost or equip text. All live instances share a static list, so a
 * purchase equips the bought area and unequips the others.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Soomla.Store;

public class cStartingAreaItem : cStoreItem
{
	/// <summary>
	/// Static, so it outlives scenes; destroyed entries are pruned in Awake before any adding.
	/// </summary>
	static List<cStartingAreaItem> m_StartingAreaItems;
	public bool m_UnlockAndEquipByDefault;

	public string m_AlternatePriceSoomlaItemID = string.Empty;
	bool m_IsLocked = true;

	public GameObject m_PurchaseCostText;
	public GameObject m_PurchaseEquipText;

	public UnityEvent m_Action_OnSuccess;

	void Awake()
	{
		if(m_StartingAreaItems == null)
		{
			m_StartingAreaItems = new List<cStartingAreaItem>();
		}
		// An item is added only when no listed item has the same m_SoomlaItemID. The first one
		// registered for an ID is the one equipped and refreshed on purchase.
		m_StartingAreaItems.RemoveAll(item => item == null);
		
		int startingAreaCount = m_StartingAreaItems.Count;
		bool bIsUnique = false;
		for(int i=0; i<startingAreaCount; ++i)
		{
			if(string.Compare(m_StartingAreaItems[i].m_SoomlaItemID, m_SoomlaItemID)==0)
			{
				bIsUnique = true;
			}
		}
		
		if(!bIsUnique)
		{
			m_StartingAreaItems.Add(this);	
		}
	}
	
	public cSectionsManager.eEnvironment GetStartAreaEnvironmentForItem()
	{
		// Unrecognised IDs fall back to JUNGLE.
		if( string.Compare(m_SoomlaItemID, "Starting_Area_Jungle")==0)
		{
			return cSectionsManager.eEnvironment.JUNGLE;
		}else if(string.Compare(m_SoomlaItemID, "Starting_Area_Town")==0)
		{
			return cSectionsManager.eEnvironment.TOWN;
		}else if(string.Compare(m_SoomlaItemID, "Starting_Area_Snow")==0)
		{
			return cSectionsManager.eEnvironment.SNOW;
		}
		
		return cSectionsManager.eEnvironment.JUNGLE;
	}
	
	public override void Refresh()
	{
		if(string.IsNullOrEmpty(m_SoomlaItemID) == false)
		{
			// UpdateLockedDisplay reads m_IsLocked, so the lock is refreshed before the display
			// steps.
			RefreshLockStatus();

			IsItemEquipped();
			FirstTimeSetup();
			SetupStoreItem();
			UpdateLockedDisplay();
		}
	}

	void UpdateLockedDisplay()
	{
		if(m_IsLocked)
		{
			m_PurchaseCostText.SetActive(true);
			m_PurchaseEquipText.SetActive(false);
			// While locked, the name, description and price come from the alternate-price item.
			// The price is either a market price string or a currency amount with its icon.
			VirtualGood altVirtualGood = GetVirtualItem(m_AlternatePriceSoomlaItemID) as VirtualGood;
			if(altVirtualGood != null)
			{
				SetNameText(altVirtualGood.Name);
				SetDescriptionText(altVirtualGood.Description);
				if(altVirtualGood.PurchaseType is PurchaseWithMarket)
				{
					SetPriceText(((PurchaseWithMarket)altVirtualGood.PurchaseType).MarketItem.MarketPriceAndCurrency);
				}else if( altVirtualGood.PurchaseType is PurchaseWithVirtualItem)
				{
					SetupCurrencyIcon(((PurchaseWithVirtualItem)altVirtualGood.PurchaseType).TargetItemId);
					SetPriceText(((PurchaseWithVirtualItem)altVirtualGood.PurchaseType).Amount.ToString("#,##0"));
				}
			}


		}else{
			bool bIsPurchasedWithCoins = false;
			VirtualGood virtualGood = GetVirtualItem(m_SoomlaItemID) as VirtualGood;
			if(virtualGood.PurchaseType is PurchaseWithMarket)
			{
			}else if( ((PurchaseWithVirtualItem)virtualGood.PurchaseType).Amount == 0 )
			{
				bIsPurchasedWithCoins = true;
			}


			if(IsItemEquipped())
			{
				m_PurchaseCostText.SetActive(false);
				m_PurchaseEquipText.SetActive(false);
			}else if(bIsPurchasedWithCoins)
			{
				m_PurchaseCostText.SetActive(false);
				m_PurchaseEquipText.SetActive(true);	
			}else{
				SetupCurrencyIcon(m_SoomlaItemID);
				m_PurchaseCostText.SetActive(true);
				m_PurchaseEquipText.SetActive(false);
			}
		}
	}

	void RefreshLockStatus()
	{
		int currentMultipler = (int)cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier();

		// The multiplier is truncated, so 3.9 counts as 3 and fails an unlock value of 4. An ID
		// missing from the manager's table gets 0.
		if(currentMultipler >= cStartingAreaManager.GetInstance().GetUnlockAtMultiplierValue(m_SoomlaItemID))
		{
			m_IsLocked = false;
		}else{
			// Below the threshold, owning at least one alternate-price item unlocks the area.
			if(!string.IsNullOrEmpty(m_AlternatePriceSoomlaItemID) && ElneRex.cFatStoreManager.GetInstance().GetItemBalance(m_AlternatePriceSoomlaItemID) > 0)
			{
				m_IsLocked = false;
			}
		}
	}
	
	public override void Equip(string itemId)
	{
		RefreshLockStatus();

		if(!m_IsLocked)
		{
			ElneRex.cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned(itemId, "Starting area unlocked and equipped");
			StoreInventory.EquipVirtualGood(itemId);

			// If the default equip runs while FirstTimeSetup is still in progress, m_SetupComplete
			// is false and the start section stays unchanged.
			if(cGameManager.GetInstance() != null && m_SetupComplete)
			{
				cGameManager.GetInstance().ChangeStartSection(GetStartAreaEnvironmentForItem());
			}
		}
	}

	void FirstTimeSetup()
	{
		m_SetupComplete = false;

		// The default grant depends on owning the alternate-price item: if it isn't owned, one is
		// given and this area is equipped.
		if(m_UnlockAndEquipByDefault && !string.IsNullOrEmpty(m_AlternatePriceSoomlaItemID))
		{
			ElneRex.cFatStoreManager.GetInstance().InvokeIfItemIsNotOwned(
				m_AlternatePriceSoomlaItemID,
				delegate() {
				ElneRex.cFatStoreManager.GetInstance().GiveItemForFree(m_AlternatePriceSoomlaItemID, 1, "Giving default starting area");
				Equip(m_SoomlaItemID);
				IsItemEquipped();
			});
		}

		m_SetupComplete = true;
	}

	public override void PurchaseItem ()
	{
		// A locked item not yet owned is bought through its alternate-price ID, and with no such
		// ID the press does nothing.
		if(!m_AlreadyOwnLifetimePurchase && m_IsLocked)
		{
			if(!string.IsNullOrEmpty(m_AlternatePriceSoomlaItemID))
			{
				base.PurchaseItem(m_AlternatePriceSoomlaItemID);
			}
		}else{
			base.PurchaseItem();
		}
	}

	public override void OnPurchaseSuccess ()
	{
		foreach(cStartingAreaItem item in m_StartingAreaItems)
		{
			if( string.Compare(item.m_SoomlaItemID, m_SoomlaItemID) == 0 )
			{
				item.Equip();
				// The runs-since-changed stat is reset once for each matching item, and every item
				// is refreshed so its texts follow the new equip state.
				cSaveDataComponent_Stats.GetInstance().SetStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_STARTING_AREA_CHANGED, 0);
			}else{
				item.Unequip();
			}
			
			item.Refresh();
		}

		m_Action_OnSuccess.Invoke();
	}
}

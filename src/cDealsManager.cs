using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using System;
using ElneRex;

/// <summary>
/// Holds every deal set up in the inspector, keyed by Soomla deal id, and tracks countdowns and
/// grants the contents of each deal, both on purchase and on a store restore.
/// </summary>
public class cDealsManager : MonoBehaviour 
{
	public enum eDealType
	{
		DEAL_TIMED,
		DEAL_PERMANENT
	};

	public enum eDealItemType
	{
		CAN_BE_RESTORED,			//Will give these items on an Apple restore, e.g. a gift
		CANT_BE_RESTORED			//These won't be given out if an Apple restore is done, e.g. gems & microfilms
	};

	/// <summary>
	/// One deal: its Soomla id, what it contains and, if it is timed, how long it lasts measured
	/// from the first time this id was seen on the device.
	/// </summary>
	[Serializable]
	public class cDealsManagerItem
	{
		[Serializable]
		public class cDealItems
		{
			public eDealItemType m_DealItemType = eDealItemType.CAN_BE_RESTORED;
			public string m_ItemSoomlaId = string.Empty;		//For gems, microfilms, upgrades etc
		}
		public eDealType m_DealType;				//Does this deal time-out or does it stay?
		public string m_SoomlaDealId = string.Empty;

		public List<cDealItems> m_DealItems = new List<cDealItems>();		//Things that form part of this deal - e.g. Gems, microfilms, upgrades

		//When editing there will be a maximum of 3 items in this list, all sprites (dynamic deals used to need an animating sprite list, but not any more)
		public List<Sprite> m_Icons = new List<Sprite>();

		[Tooltip("If this is a time limited deal, how long should it last for?")]
		public int m_DealTimer;

		bool m_RefreshRequested = false;
		private string m_FirstInstalledTimeKey = string.Empty;
		private const string m_FirstInstalledTimeKeyPrefix = "DealsFirstRunTimestamp_";

		private int m_TimeRemainingInt = -1;
		private string m_TimeRemaining = string.Empty;
		private bool m_bRestored = false;

		public void RequestRefresh(bool status)
		{
			m_RefreshRequested = status;
		}

		public bool HasRefreshBeenRequested()
		{
			return m_RefreshRequested;
		}

		/// <summary>
		/// Only timed deals update the text. Once a deal expires or is bought, timerText keeps
		/// whatever value it last had rather than showing zero or a negative time.
		/// </summary>
		public void UpdateTimeRemaining(ref string timerText, bool numbersOnly = false, bool countDays = false, bool includeSeconds = false)
		{
			if (m_DealType == eDealType.DEAL_TIMED)
			{
				m_TimeRemainingInt = GetTimeRemaining();

				//If the deal is no longer valid, don't update the string
				if (IsDealValid() == true)
				{
					string str = GetTimeRemainingAsString(numbersOnly, countDays, includeSeconds);
					m_TimeRemaining = str;
					timerText = m_TimeRemaining;
				}
			}
		}

		/// <summary>
		/// m_bRestored counts as bought even when the local balance is still zero. This lets a deal
		/// granted by a restore be hidden straight away.
		/// </summary>
		public bool HasDealBeenBought()
		{
			//Look up the deal in Soomla's local data.  It may have to have been fetched from Google / Apple, but its already compared timestamps of our local data with theirs
			return m_bRestored || cFatStoreManager.GetInstance().GetItemBalance(m_SoomlaDealId) > 0;
		}

		public bool IsDealValid()
		{
			if (m_DealType == eDealType.DEAL_PERMANENT)
			{
				//If this deal is permanent, the deal is over once it has been bought by the player
				if (HasDealBeenBought() == true)
				{
					return false;
				}

				return true;
			}
			else if (m_DealType == eDealType.DEAL_TIMED)
			{
				// -1 means the countdown has not been read yet. The cached value is refreshed only
				// by UpdateTimeRemaining, so a deal nobody updates keeps its first reading.
				if (m_TimeRemainingInt == -1)
				{
					m_TimeRemainingInt = GetTimeRemaining();
				}

				if (HasDealBeenBought() == true)
				{
					return false;
				}

				if (m_TimeRemainingInt <= 0)
				{
					return false;
				}

				return true;
			}

			//Some odd deal type?
			return false;
		}

		public void SetRestored()
		{
			m_bRestored = true;
		}

		/// <summary>
		/// Seconds since the Unix epoch stored in an int. PlayerPrefs.SetInt only accepts int
		/// values.
		/// </summary>
		public int GetTimeNow()
		{
			DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			return (int)(DateTime.UtcNow - epochStart).TotalSeconds;
		}

		/// <summary>
		/// Counts down from the first time this deal id was seen. For example, with m_DealTimer
		/// 86400, a deal first seen at 1000 and a time now of 50000 leaves 86400 - 49000 = 37400
		/// seconds.
		/// </summary>
		public int GetTimeRemaining()
		{
			//Time now
			int time_now = GetTimeNow();
			int first_installed = GetFirstInstalledTimestamp();
			return m_DealTimer - ((time_now) - (first_installed));
		}

		/// <summary>
		/// The version without days adds whole days onto the hours. For example, 90061 seconds
		/// shows as "25h:01m:01s" and not "01h:01m:01s".
		/// </summary>
		public string GetTimeRemainingAsString(bool numbersOnly, bool countDays, bool includeSeconds = false)
		{
			TimeSpan ts = TimeSpan.FromSeconds(m_TimeRemainingInt);

			if (numbersOnly == false)
			{
				if (countDays == false)
				{
					return string.Format("{0:D2}h:{1:D2}m:{2:D2}s", ts.Hours + (24 * ts.Days), ts.Minutes, ts.Seconds);
				}
				else
				{
					if (includeSeconds == false)
					{
						return string.Format("{0:D2}d:{1:D2}h:{2:D2}m", ts.Days, ts.Hours, ts.Minutes);
					}
					else
					{
						return string.Format("{0:D2}d:{1:D2}h:{2:D2}m:{3:D2}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
					}
				}
			}
			else
			{
				if (countDays == false)
				{
					return string.Format("{0:D2} {1:D2} {2:D2}", ts.Hours + (24 * ts.Days), ts.Minutes, ts.Seconds);
				}
				else
				{
					if (includeSeconds == false)
					{
						return string.Format("{0:D2} {1:D2} {2:D2}", ts.Days, ts.Hours, ts.Minutes);
					}
					else
					{
						return string.Format("{0:D2} {1:D2} {2:D2} {3:D2}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
					}
				}
				
			}
		}

		/// <summary>
		/// The timestamp is written only once per deal id, so reinstalling the app or restarting it
		/// never resets a countdown. A deal with an empty id gets no key.
		/// </summary>
		public void SetupFirstInstalledTimestamp()
		{
			if (string.IsNullOrEmpty(m_SoomlaDealId) == true)
			{
				return;		//Empty
			}

			m_FirstInstalledTimeKey = m_FirstInstalledTimeKeyPrefix + m_SoomlaDealId;
			if (PlayerPrefs.HasKey(m_FirstInstalledTimeKey) == false)
			{
				int timestamp = GetTimeNow();
				PlayerPrefs.SetInt(m_FirstInstalledTimeKey, timestamp);
				//Something new added here?  Create a new timestamp
			}
		}

		/// <summary>
		/// If no key was ever set up this returns 0, and then the deal counts as expired at once
		/// unless m_DealTimer is larger than the current epoch time.
		/// </summary>
		public int GetFirstInstalledTimestamp()
		{
			return PlayerPrefs.GetInt(m_FirstInstalledTimeKey);
		}

		public List<string> GetAllItems()
		{
			List<string> dealItems = new List<string>();

			int numDealItems = m_DealItems.Count;
			for (int d = 0; d < numDealItems; d++)
			{
				dealItems.Add(m_DealItems[d].m_ItemSoomlaId);
			}

			return dealItems;
		}
	};

	/// <summary>
	/// Returns null for an unknown id. Callers such as cStarterPackPrompt check for this.
	/// </summary>
	public cDealsManagerItem GetDealItem(string soomlaItemId)
	{
		if (m_DealItems.ContainsKey(soomlaItemId) == true)
		{
			return m_DealItems[soomlaItemId];
		}

		return null;
	}

	/// <summary>
	/// Get the actual items which form this deal
	/// </summary>
	public List<string> GetDealItems(string soomlaItemId)
	{
		if (m_DealItems.ContainsKey(soomlaItemId) == true)
		{
			return m_DealItems[soomlaItemId].GetAllItems();
		}

		return null;
	}

	/// <summary>
	/// Used for timers indicating when the deal will refresh
	/// </summary>
	public eDealType GetDealType(string soomlaItemId)
	{
		if (m_DealItems.ContainsKey(soomlaItemId) == true)
		{
			return m_DealItems[soomlaItemId].m_DealType;
		}

		return eDealType.DEAL_PERMANENT;
	}

	/// <summary>
	/// The popup may need to know the deal it will be promoting each time its opened in the game
	/// </summary>
	string m_DealForPresentation = string.Empty;
	public void SetItemIDForPresentation(string itemId)
	{
		m_DealForPresentation = itemId;
	}

	public string GetItemIDForPresentation()
	{
		return m_DealForPresentation;
	}

	//Deals manager starts with item (not game object) gives for free the itemId, and proper vg level
	void Start()
	{
		StoreEvents.OnRestoreTransactionsFinished += HandleRestore;

		m_DealItems.Clear();
		foreach(cDealsManagerItem dealItem in m_DealItemsEditor)
		{
			//Add to dictionary & setup refresh time stamp
			if (m_DealItems.ContainsKey(dealItem.m_SoomlaDealId) == false)
			{
				dealItem.SetupFirstInstalledTimestamp();
				m_DealItems.Add(dealItem.m_SoomlaDealId, dealItem);
			}
		}
	}

	/// <summary>
	/// Grants every item inside a deal. When isFromRestore is true, items marked CANT_BE_RESTORED
	/// are skipped so currency is not handed out a second time.
	/// </summary>
	public void AwardDealItems(cDealsManagerItem dealItem, bool isFromRestore)
	{
		//Okay, here we have the alternative strategy - go through all the sub items of a deal, and award the bonuses accordingly, could have gems + upgrades in a single deal (Not as a vg themselves of course!)
		int numItems = dealItem.m_DealItems.Count;
		for (int i = 0; i < numItems; i++)
		{
			cDealsManagerItem.cDealItems soomlaInfo = dealItem.m_DealItems[i];
			if (isFromRestore == true && soomlaInfo.m_DealItemType == eDealItemType.CANT_BE_RESTORED)
			{
				continue;		//Microfilms and gems shouldn't be given out via a restore
			}

			string upgradeToGive = string.Empty;
			bool addUpgradeMission = false;
			int upgradeLevel = 0;		//Can't give 'all upgrades' in one deal, so have to hardcode the cost awarded
			// The upgrade deal items are matched by exact id and turned into a level on the real
			// upgrade good. Any new upgrade deal id needs a branch here.
			if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Upgrade_Jetpack_to_Level_3") == 0)
			{
				upgradeToGive = "Upgrade_Jetpack";
				addUpgradeMission = true;
				upgradeLevel = 3;
			}
			else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Upgrade_Magnet_to_Level_3") == 0)
			{
				upgradeToGive = "Upgrade_Magnet";
				addUpgradeMission = true;
				upgradeLevel = 3;
			}
			else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Upgrade_Jetpack_to_Level_4") == 0)
			{
				upgradeToGive = "Upgrade_Jetpack";
				addUpgradeMission = true;
				upgradeLevel = 4;
			}
			else
			{
				// Each currency deal id points to a "_Value" item. The amount and the currency
				// come from that item's PurchaseWithVirtualItem price, so the amount is set in
				// store data and not in code.
				PurchasableVirtualItem pvi = null;
				if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Premium_Gems") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Premium_Gem_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Premium_Microfilms") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Premium_Microfilm_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Value_Gems") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Value_Gem_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Value_Microfilms") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Value_Microfilm_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Starter_Gems") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Starter_Gem_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deal_Starter_Microfilms") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Starter_Microfilm_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deals_Bargain_Gems") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Bargain_Gem_Value") as PurchasableVirtualItem;
				}
				else if (string.Compare(soomlaInfo.m_ItemSoomlaId, "Deals_Bargain_Microfilms") == 0)
				{
					pvi = StoreInfo.GetItemByItemId("Deals_Bargain_Microfilm_Value") as PurchasableVirtualItem;
				}

				if (pvi != null)
				{
					int amount = (pvi.PurchaseType as PurchaseWithVirtualItem).Amount;
					string id = (pvi.PurchaseType as PurchaseWithVirtualItem).TargetItemId;
					cFatStoreManager.GetInstance().GiveItemForFree(id, amount, "Part of Deals Package");				 
				}
			}

			if (string.IsNullOrEmpty(upgradeToGive) == false)
			{
				VirtualItem vg = StoreInfo.GetItemByItemId(upgradeToGive);
				if (vg != null)
				{
					cFatStoreManager.GetInstance().UpgradeVirtualGoodToLevel(upgradeToGive, upgradeLevel, true, "Part of Deal");
				}
			}
			else
			{
				cFatStoreManager.GetInstance().GiveItemForFree(soomlaInfo.m_ItemSoomlaId, 1, "Part of Deal");
			}

			if (addUpgradeMission == true)
			{
				cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UPGRADE_A_GADGET, 1, false);
				cMissionManager.GetInstance().CheckGadgetMissions();
			}
		}
	}

	//Android can wait for restore calls, iOS needs more manual checking
	public IEnumerator InitialAndroidRestore()
	{
		while(cFatStoreManager.GetInstance() == null)
		{
			yield return null;
		}

		while(cFatStoreManager.GetInstance().IsWaitingForSoomlaSync() == true)
		{
			yield return null;
		}

		//Now it will be called - !
		HandleRestore(true);
		yield return null;
	}

	public void HandleRestore(bool success)
	{
		//Very important - more than any other thing granted - if an app is restored onto another system, we go through the list of all active deals granting the proper amounts
		//of microfilms/gems and upgrades bearing in mind that gems/microfilms shouldn't be granted again (because they are just 'free amounts of currency'
		//upgrades - should be granted again to avoid piracy
		if (success == true)
		{
			foreach (KeyValuePair<string, cDealsManagerItem> keyValuePair in m_DealItems)
			{
				if(keyValuePair.Value == null)
				{
					continue;
				}
				cDealsManagerItem dealItem = keyValuePair.Value;

				// Apple can stack the restore calls by their very nature.
				// This is because they check for where you are in the game to restore differently,
				// so we need to debounce it by item
				string itemToDebounce = dealItem.m_SoomlaDealId;

				// The grant happens only if the store reports the deal as owned. m_bRestored is
				// set afterwards, so IsDealValid hides the deal.
				cFatStoreManager.GetInstance().InvokeIfItemIsOwned(itemToDebounce, delegate
                {
                    AwardDealItems(dealItem, true);
                    
                    // Also mark as a paying user, stop adverts from showing!
                    AdFrameworkManager.GetInstance().SetPaymentMade();
                    dealItem.SetRestored();
                });
			}

			// Owning one of these _RMP items grants the matching character.
			// GiveItemForFreeIfNotOwned stops the character being added twice across repeated
			// restores.
			cFatStoreManager.GetInstance().InvokeIfItemIsOwned("Character_Dr_Quantumfinger_RMP", delegate
           {
               cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned("Character_Dr_Quantumfinger", "Character Restore From Previous Version", false);
           });

			cFatStoreManager.GetInstance().InvokeIfItemIsOwned("Character_Golden_Goodtug_RMP", delegate
           {
               cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned("Character_Golden_Goodtug", "Character Restore From Previous Version", false);
           });

			cFatStoreManager.GetInstance().InvokeIfItemIsOwned("Character_Golden_Dash_RMP", delegate
           {
               cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned("Character_Golden_Dash", "Character Restore From Previous Version", false);
           });
		}
	}

	//Deals that can be shown
	//THIS IS PUT INTO THE INSPECTOR AS IT CAN CONTAIN LIST DATA/DELAY INFORMATION
	public List<cDealsManagerItem> m_DealItemsEditor = new List<cDealsManagerItem>();

	//SoomlaIDs to REAL deals
	private Dictionary<string, cDealsManagerItem> m_DealItems = new Dictionary<string,cDealsManagerItem>();
	
	private static cDealsManager m_Instance = null;
	
	// Singleton
	void Awake()
	{
		// Only the first instance survives across scene loads. Any later copy is destroyed right
		// away, before its Start can subscribe to the restore event a second time.
		if(m_Instance == null) 
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
		} 
		else 
		{
			DestroyImmediate(gameObject);
		}
	}

	public static cDealsManager GetInstance()
	{
		if(m_Instance != null)
		{
			return m_Instance;
		}
		return m_Instance;
	}
}

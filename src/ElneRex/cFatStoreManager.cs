using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla.Store;

namespace ElneRex
{
	/// <summary>
	/// Persistent singleton between the game and the Soomla store: it initialises the store with
	/// the FatStore catalogue, answers balances, ownership, equipping and upgrade levels, gives and
	/// takes items, runs purchases and calls the caller back, and raises the events the popups and
	/// analytics listen to. Unknown item ids are logged and answered with 0 / false / empty.
	/// </summary>
	public class cFatStoreManager : MonoBehaviour
	{
		#region Types
		/// <summary>
		/// Size of the currency icon texture; part of the icon's resource name.
		/// </summary>
		public enum eCurrencyIconSizes
		{
			SIZE_64,
		}

		/// <summary>
		/// Store item ids used from code; the value name is the item id.
		/// </summary>
		public enum kItemNames
		{
			Standard_Drone,
		}

		public delegate void StartPurchaseCallback();
		public delegate void SuccessfulPurchaseCallback();
		public delegate void FailedPurchaseCallback();
		#endregion

		#region Events
		/// <summary>(itemID, currencyId, itemCost, amountNeeded): the player is short of amountNeeded of the currency.</summary>
		public static event Action<string, string, int, int> OnCantAffordVirtualItem;
		public static event Action OnStartMarketPurchase;
		public static event Action OnEndMarketPurchase;
		public static event Action OnStartMarketRestore;
		public static event Action OnEndMarketRestore;
		/// <summary>A purchase was asked for while the store state was syncing; it is refused.</summary>
		public static event Action OnStoreAccessDuringSync;
		public static event Action OnSoomlaSyncStarted;
		public static event Action OnSoomlaSyncFinished;
		/// <summary>(currencyId, amount, why)</summary>
		public static event Action<string, int, string> OnGiveCurrencyForFree;
		/// <summary>(itemId, why)</summary>
		public static event Action<string, string> OnGiveItemForFree;
		#endregion

		#region Inspector
		/// <summary>Resources folder of the currency and IAP icons.</summary>
		public string m_IconResourcesPath = "StoreIcons/";
		#endregion

		#region Private Data
		private static cFatStoreManager m_Instance = null;

		private bool m_bSoomlaInitialised = false;
		private bool m_bWaitingForSoomlaSync = false;

		// The one market purchase in progress, and the callbacks to answer it with.
		private string m_PendingMarketItemId = null;
		private bool m_bPendingMarketShowsWaitPopup = false;
		private SuccessfulPurchaseCallback m_PendingMarketSuccess = null;
		private FailedPurchaseCallback m_PendingMarketFailed = null;

		// Set by the store when an item is bought, read back right after a purchase with currency.
		private string m_LastPurchasedItemId = null;

		/// <summary>Items the player must always own, given again after every restore and sync.</summary>
		private class cAlwaysHaveRule
		{
			public string m_ItemId;
			public string m_Reason;
			public bool m_bEquip;
		}
		private List<cAlwaysHaveRule> m_AlwaysHaveRules = new List<cAlwaysHaveRule>();

		private List<cStoreCategory> m_StoreCategories = new List<cStoreCategory>();
		private List<cStoreCategory> m_CategoriesWaitingForStore = new List<cStoreCategory>();

		private Dictionary<string, Texture2D> m_Icons = new Dictionary<string, Texture2D>();

		// LevelUp: the level being played, its scores this play and its play time.
		private const string LEVELUP_KEY = "levelup.";
		private string m_CurrentLevelId = null;
		private bool m_bLevelPaused = false;
		private float m_fLevelPlayTime = 0.0f;
		private Dictionary<string, int> m_LevelScores = new Dictionary<string, int>();
		#endregion

		#region Unity Functions
		public static cFatStoreManager GetInstance()
		{
			return m_Instance;
		}

		void Awake()
		{
			// Only the first instance survives scene loads and listens to the store; later copies
			// are destroyed before they subscribe.
			if (m_Instance == null)
			{
				m_Instance = this;
				DontDestroyOnLoad(gameObject);
				HookUpStoreEvents(true);

				if (cGameInit.m_Instance)
					cGameInit.m_Instance.UpdateLoadingProgress();
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}

		void Start()
		{
			// The conflict strategy must be registered before the store state is ever synced.
			StoreEventHandler_ConflictResolver conflictResolver = GetComponent<StoreEventHandler_ConflictResolver>();
			if (conflictResolver != null)
			{
				conflictResolver.RegisterConflictStrategy();
			}

			SoomlaStore.Initialize(new FatStore());

			// Bring back anything already paid for on this account.
			if (OnStartMarketRestore != null)
			{
				OnStartMarketRestore();
			}
			SoomlaStore.RestoreTransactions();
		}

		void Update()
		{
			if (m_CurrentLevelId != null && !m_bLevelPaused)
			{
				m_fLevelPlayTime += Time.deltaTime;
			}
		}

		void OnDestroy()
		{
			if (m_Instance == this)
			{
				HookUpStoreEvents(false);
				m_Instance = null;
			}
		}

		private void HookUpStoreEvents(bool hookUp)
		{
			if (hookUp)
			{
				StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
				StoreEvents.OnItemPurchased += OnSoomlaItemPurchased;
				StoreEvents.OnMarketPurchase += OnSoomlaMarketPurchase;
				StoreEvents.OnMarketPurchaseCancelled += OnSoomlaMarketPurchaseCancelled;
				StoreEvents.OnUnexpectedErrorInStore += OnSoomlaUnexpectedError;
				StoreEvents.OnRestoreTransactionsFinished += OnSoomlaRestoreFinished;
				Soomla.Highway.HighwayEvents.OnStateSyncStarted += OnSoomlaStateSyncStarted;
				Soomla.Highway.HighwayEvents.OnStateSyncFinished += OnSoomlaStateSyncFinished;
			}
			else
			{
				StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
				StoreEvents.OnItemPurchased -= OnSoomlaItemPurchased;
				StoreEvents.OnMarketPurchase -= OnSoomlaMarketPurchase;
				StoreEvents.OnMarketPurchaseCancelled -= OnSoomlaMarketPurchaseCancelled;
				StoreEvents.OnUnexpectedErrorInStore -= OnSoomlaUnexpectedError;
				StoreEvents.OnRestoreTransactionsFinished -= OnSoomlaRestoreFinished;
				Soomla.Highway.HighwayEvents.OnStateSyncStarted -= OnSoomlaStateSyncStarted;
				Soomla.Highway.HighwayEvents.OnStateSyncFinished -= OnSoomlaStateSyncFinished;
			}
		}
		#endregion

		#region Store State
		public bool HasSoomlaBeenInitialised()
		{
			return m_bSoomlaInitialised;
		}

		/// <summary>
		/// True between the start and the end of a sync of the store state with the server.
		/// </summary>
		public bool IsWaitingForSoomlaSync()
		{
			return m_bWaitingForSoomlaSync;
		}

		private void OnSoomlaStoreInitialized()
		{
			Debug.Log("cFatStoreManager: store initialised");
			m_bSoomlaInitialised = true;

			ApplyAlwaysHaveRules();

			// Categories that registered before the catalogue was loaded get their items now.
			for (int i = 0; i < m_CategoriesWaitingForStore.Count; i++)
			{
				if (m_CategoriesWaitingForStore[i] != null)
				{
					CreateCategoryItems(m_CategoriesWaitingForStore[i]);
				}
			}
			m_CategoriesWaitingForStore.Clear();
		}

		private void OnSoomlaStateSyncStarted()
		{
			m_bWaitingForSoomlaSync = true;
			if (OnSoomlaSyncStarted != null)
			{
				OnSoomlaSyncStarted();
			}
		}

		private void OnSoomlaStateSyncFinished(IList<string> changedComponents, IList<string> failedComponents)
		{
			m_bWaitingForSoomlaSync = false;

			// The synced state may have lost an item the player must always have.
			ApplyAlwaysHaveRules();
			RefreshStoreCategories();

			if (OnSoomlaSyncFinished != null)
			{
				OnSoomlaSyncFinished();
			}
		}

		private void OnSoomlaRestoreFinished(bool success)
		{
			Debug.Log("cFatStoreManager: restore finished, success " + success);
			if (success)
			{
				ApplyAlwaysHaveRules();
			}

			if (OnEndMarketRestore != null)
			{
				OnEndMarketRestore();
			}
		}
		#endregion

		#region Balances
		/// <summary>
		/// Balance of a currency or good; 0 for an id the store does not know.
		/// </summary>
		public int GetItemBalance(string itemId)
		{
			try
			{
				return StoreInventory.GetItemBalance(itemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.GetItemBalance: " + e.Message);
				return 0;
			}
		}

		public bool CanAffordItem(string currencyId, int amount)
		{
			return GetItemBalance(currencyId) >= amount;
		}

		/// <summary>
		/// Only a price in a virtual currency can be checked; a good with a market price answers
		/// false.
		/// </summary>
		public bool CanAffordItem(VirtualGood good)
		{
			if (good == null)
			{
				return false;
			}

			PurchaseWithVirtualItem price = good.PurchaseType as PurchaseWithVirtualItem;
			if (price == null)
			{
				return false;
			}

			return CanAffordItem(price.TargetItemId, price.Amount);
		}

		/// <summary>
		/// Tells the listeners (the not-enough-currency popups) how much of the currency is missing.
		/// </summary>
		public void HandleCantAffordItem(string itemId, string currencyId, int cost)
		{
			int amountNeeded = cost - GetItemBalance(currencyId);

			Debug.Log("cFatStoreManager: can't afford " + itemId + ", " + amountNeeded + " more " + currencyId + " needed");

			if (OnCantAffordVirtualItem != null)
			{
				OnCantAffordVirtualItem(itemId, currencyId, cost, amountNeeded);
			}
		}
		#endregion

		#region Giving And Taking
		/// <summary>
		/// Gives amount of a currency or good; a pack gives its contents.
		/// </summary>
		public void GiveItemForFree(string itemId, int amount, string reason)
		{
			if (amount <= 0)
			{
				return;
			}

			try
			{
				VirtualItem item = StoreInfo.GetItemByItemId(itemId);
				StoreInventory.GiveItem(itemId, amount);

				Debug.Log("cFatStoreManager: gave " + amount + " " + itemId + " (" + reason + ")");

				if (item is VirtualCurrency)
				{
					if (OnGiveCurrencyForFree != null)
					{
						OnGiveCurrencyForFree(itemId, amount, reason);
					}
				}
				else if (OnGiveItemForFree != null)
				{
					OnGiveItemForFree(itemId, reason);
				}
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.GiveItemForFree: " + e.Message);
			}
		}

		/// <summary>
		/// Raises the balance to amount; a balance already at or above it is left alone.
		/// </summary>
		public void GiveAmountForFreeIfHigherThanCurrent(string itemId, int amount, string reason)
		{
			int current = GetItemBalance(itemId);
			if (amount > current)
			{
				GiveItemForFree(itemId, amount - current, reason);
			}
		}

		/// <summary>
		/// Gives one of the item unless it is already owned; with bEquip an equippable item given
		/// here is also equipped.
		/// </summary>
		public void GiveItemForFreeIfNotOwned(string itemId, string reason, bool bEquip = false)
		{
			if (GetItemBalance(itemId) > 0)
			{
				return;
			}

			GiveItemForFree(itemId, 1, reason);

			if (bEquip && GetItemBalance(itemId) > 0)
			{
				VirtualItem item = StoreInfo.GetItemByItemId(itemId);
				if (item is EquippableVG)
				{
					EquipItem(itemId, false);
				}
			}
		}

		/// <summary>
		/// The item is given now if it is not owned, and again whenever a restore or a sync
		/// leaves it unowned.
		/// </summary>
		public void AddRule_alwaysHaveItem(string itemId, string reason, bool bEquip = false)
		{
			bool bKnownRule = false;
			for (int i = 0; i < m_AlwaysHaveRules.Count; i++)
			{
				if (m_AlwaysHaveRules[i].m_ItemId == itemId)
				{
					bKnownRule = true;
				}
			}

			if (!bKnownRule)
			{
				cAlwaysHaveRule rule = new cAlwaysHaveRule();
				rule.m_ItemId = itemId;
				rule.m_Reason = reason;
				rule.m_bEquip = bEquip;
				m_AlwaysHaveRules.Add(rule);
			}

			if (m_bSoomlaInitialised)
			{
				GiveItemForFreeIfNotOwned(itemId, reason, bEquip);
			}
		}

		private void ApplyAlwaysHaveRules()
		{
			for (int i = 0; i < m_AlwaysHaveRules.Count; i++)
			{
				GiveItemForFreeIfNotOwned(m_AlwaysHaveRules[i].m_ItemId, m_AlwaysHaveRules[i].m_Reason, m_AlwaysHaveRules[i].m_bEquip);
			}
		}

		/// <summary>
		/// Takes amount of the item (a balance never goes below 0); the shown store items are refreshed.
		/// </summary>
		public void TakeItem(string itemId, int amount, string reason)
		{
			try
			{
				StoreInventory.TakeItem(itemId, amount);
				Debug.Log("cFatStoreManager: took " + amount + " " + itemId + " (" + reason + ")");
				RefreshStoreCategories();
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.TakeItem: " + e.Message);
			}
		}
		#endregion

		#region Equipping
		/// <summary>
		/// Equips an owned equippable good (unequipping the others of its category); with
		/// bTakeItem one of it is then taken.
		/// </summary>
		public void EquipItem(string itemId, bool bTakeItem)
		{
			try
			{
				StoreInventory.EquipVirtualGood(itemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.EquipItem: " + e.Message);
				return;
			}
			catch (NotEnoughGoodsException e)
			{
				Debug.LogError("cFatStoreManager.EquipItem: " + e.Message);
				return;
			}

			if (bTakeItem)
			{
				TakeItem(itemId, 1, "Equipped");
			}
		}

		public void UnEquipItem(string itemId, bool bTakeItem)
		{
			try
			{
				StoreInventory.UnEquipVirtualGood(itemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.UnEquipItem: " + e.Message);
				return;
			}

			if (bTakeItem)
			{
				TakeItem(itemId, 1, "Unequipped");
			}
		}

		public bool IsEquipped(string itemId)
		{
			try
			{
				return StoreInventory.IsVirtualGoodEquipped(itemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.IsEquipped: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Runs action only if the item is owned.
		/// </summary>
		public void InvokeIfItemIsOwned(string itemId, Action action)
		{
			if (GetItemBalance(itemId) > 0 && action != null)
			{
				action();
			}
		}

		/// <summary>
		/// Runs action only if the item is not owned.
		/// </summary>
		public void InvokeIfItemIsNotOwned(string itemId, Action action)
		{
			if (GetItemBalance(itemId) <= 0 && action != null)
			{
				action();
			}
		}
		#endregion

		#region Upgrades
		/// <summary>
		/// Item id of the good's current upgrade tier, or "" when it has none.
		/// </summary>
		public string GetVirtualGoodCurrentUpgrade(string goodItemId)
		{
			try
			{
				return StoreInventory.GetGoodCurrentUpgrade(goodItemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.GetVirtualGoodCurrentUpgrade: " + e.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// 0 with no upgrade, else the tier number of the current upgrade; -1 for an id the store
		/// does not know.
		/// </summary>
		public int GetVirtualGoodUpgradeLevel(string goodItemId)
		{
			try
			{
				return StoreInventory.GetGoodUpgradeLevel(goodItemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.GetVirtualGoodUpgradeLevel: " + e.Message);
				return -1;
			}
		}

		/// <summary>
		/// True when the current upgrade is the last tier; a good without upgrades counts as
		/// fully upgraded.
		/// </summary>
		public bool IsVirtualGoodFullyUpgraded(string goodItemId)
		{
			try
			{
				List<UpgradeVG> upgrades = StoreInfo.GetUpgradesForVirtualGood(goodItemId);
				if (upgrades == null)
				{
					return true;
				}

				string currentUpgrade = StoreInventory.GetGoodCurrentUpgrade(goodItemId);
				if (string.IsNullOrEmpty(currentUpgrade))
				{
					return false;
				}

				return string.IsNullOrEmpty(((UpgradeVG)StoreInfo.GetItemByItemId(currentUpgrade)).NextItemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.IsVirtualGoodFullyUpgraded: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Raises the good's upgrade, one tier at a time, up to level; it is never lowered. With
		/// bForFree the tiers (and the good itself, if not owned) are given, otherwise each tier is
		/// bought until the player can't afford the next one.
		/// </summary>
		public void UpgradeVirtualGoodToLevel(string goodItemId, int level, bool bForFree, string reason)
		{
			int currentLevel = GetVirtualGoodUpgradeLevel(goodItemId);
			if (currentLevel < 0 || currentLevel >= level)
			{
				return;
			}

			UpgradeVG firstUpgrade = StoreInfo.GetFirstUpgradeForVirtualGood(goodItemId);
			if (firstUpgrade == null)
			{
				Debug.LogError("cFatStoreManager.UpgradeVirtualGoodToLevel: " + goodItemId + " has no upgrades");
				return;
			}

			if (bForFree)
			{
				GiveItemForFreeIfNotOwned(goodItemId, reason);
			}

			while (currentLevel < level)
			{
				string currentUpgrade = StoreInventory.GetGoodCurrentUpgrade(goodItemId);
				string nextUpgrade = string.IsNullOrEmpty(currentUpgrade) ? firstUpgrade.ItemId : ((UpgradeVG)StoreInfo.GetItemByItemId(currentUpgrade)).NextItemId;
				if (string.IsNullOrEmpty(nextUpgrade))
				{
					break;
				}

				if (bForFree)
				{
					GiveItemForFree(nextUpgrade, 1, reason);
				}
				else if (!BuyWithVirtualItemNow(nextUpgrade))
				{
					break;
				}

				currentLevel = StoreInventory.GetGoodUpgradeLevel(goodItemId);
			}
		}

		public void FullyUpgradeVirtualGood(string goodItemId, bool bForFree)
		{
			List<UpgradeVG> upgrades = null;
			try
			{
				upgrades = StoreInfo.GetUpgradesForVirtualGood(goodItemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager.FullyUpgradeVirtualGood: " + e.Message);
				return;
			}

			if (upgrades != null)
			{
				UpgradeVirtualGoodToLevel(goodItemId, upgrades.Count, bForFree, "Fully Upgraded");
			}
		}
		#endregion

		#region Purchasing
		/// <summary>
		/// Buys the item. An in-game price is paid at once; a market (real money) price goes to the
		/// market and the callbacks come when it answers. bShowWaitPopup shows the wait popup
		/// while the market works. A purchase asked for during a store sync is refused; an owned
		/// equippable good succeeds without a charge.
		/// </summary>
		public void StartPurchaseItem(string itemId, bool bShowWaitPopup, StartPurchaseCallback onStart, SuccessfulPurchaseCallback onSuccess, FailedPurchaseCallback onFailed)
		{
			PurchasableVirtualItem item = GetPurchasableItem(itemId);
			if (item == null || !CanUseStore())
			{
				if (onFailed != null)
				{
					onFailed();
				}
				return;
			}

			// An owned equippable good is switched to by buying it (cStartingAreaItem.PurchaseItem):
			// that succeeds without a charge.
			if (item is EquippableVG && GetItemBalance(itemId) > 0)
			{
				if (onStart != null)
				{
					onStart();
				}
				if (onSuccess != null)
				{
					onSuccess();
				}
				return;
			}

			if (item.PurchaseType is PurchaseWithMarket)
			{
				StartMarketPurchase(itemId, bShowWaitPopup, onStart, onSuccess, onFailed);
			}
			else
			{
				PurchaseWithVirtualItemNow(itemId, onStart, onSuccess, onFailed);
			}
		}

		/// <summary>
		/// Buys an item with an in-game price straight away, without the wait popup.
		/// </summary>
		public void QuickPurchaseItem(string itemId, StartPurchaseCallback onStart, SuccessfulPurchaseCallback onSuccess, FailedPurchaseCallback onFailed)
		{
			StartPurchaseItem(itemId, false, onStart, onSuccess, onFailed);
		}

		private PurchasableVirtualItem GetPurchasableItem(string itemId)
		{
			try
			{
				PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
				if (item == null)
				{
					Debug.LogError("cFatStoreManager: " + itemId + " can't be bought");
				}
				return item;
			}
			catch (VirtualItemNotFoundException e)
			{
				Debug.LogError("cFatStoreManager: " + e.Message);
				return null;
			}
		}

		private bool CanUseStore()
		{
			if (!m_bSoomlaInitialised)
			{
				Debug.LogError("cFatStoreManager: store used before it was initialised");
				return false;
			}

			if (m_bWaitingForSoomlaSync)
			{
				if (OnStoreAccessDuringSync != null)
				{
					OnStoreAccessDuringSync();
				}
				return false;
			}

			return true;
		}

		private void PurchaseWithVirtualItemNow(string itemId, StartPurchaseCallback onStart, SuccessfulPurchaseCallback onSuccess, FailedPurchaseCallback onFailed)
		{
			if (onStart != null)
			{
				onStart();
			}

			if (BuyWithVirtualItemNow(itemId))
			{
				RefreshStoreCategories();
				if (onSuccess != null)
				{
					onSuccess();
				}
			}
			else if (onFailed != null)
			{
				onFailed();
			}
		}

		/// <summary>
		/// True when the store took the price and gave the item. Short of currency: the
		/// can't-afford path runs and nothing changes. An item that can't be bought in its state
		/// (an owned lifetime good, an upgrade out of turn) is refused.
		/// </summary>
		private bool BuyWithVirtualItemNow(string itemId)
		{
			m_LastPurchasedItemId = null;
			try
			{
				StoreInventory.BuyItem(itemId);
			}
			catch (InsufficientFundsException)
			{
				PurchaseWithVirtualItem price = (PurchaseWithVirtualItem)((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).PurchaseType;
				HandleCantAffordItem(itemId, price.TargetItemId, price.Amount);
				return false;
			}

			if (m_LastPurchasedItemId != itemId)
			{
				Debug.Log("cFatStoreManager: " + itemId + " was not bought");
				return false;
			}

			return true;
		}

		private void StartMarketPurchase(string itemId, bool bShowWaitPopup, StartPurchaseCallback onStart, SuccessfulPurchaseCallback onSuccess, FailedPurchaseCallback onFailed)
		{
			// One market purchase at a time, and an owned lifetime item is not bought twice.
			if (m_PendingMarketItemId != null || (StoreInfo.GetItemByItemId(itemId) is LifetimeVG && GetItemBalance(itemId) > 0))
			{
				Debug.Log("cFatStoreManager: market purchase of " + itemId + " refused");
				if (onFailed != null)
				{
					onFailed();
				}
				return;
			}

			m_PendingMarketItemId = itemId;
			m_bPendingMarketShowsWaitPopup = bShowWaitPopup;
			m_PendingMarketSuccess = onSuccess;
			m_PendingMarketFailed = onFailed;

			if (onStart != null)
			{
				onStart();
			}

			if (bShowWaitPopup)
			{
				ShowWaitPopup();
			}

			if (OnStartMarketPurchase != null)
			{
				OnStartMarketPurchase();
			}

			// The market answers through the store events (OnSoomlaMarketPurchase / Cancelled).
			StoreInventory.BuyItem(itemId);
		}

		private void EndMarketPurchase(bool success)
		{
			SuccessfulPurchaseCallback onSuccess = m_PendingMarketSuccess;
			FailedPurchaseCallback onFailed = m_PendingMarketFailed;
			bool bCloseWaitPopup = m_bPendingMarketShowsWaitPopup;

			m_PendingMarketItemId = null;
			m_PendingMarketSuccess = null;
			m_PendingMarketFailed = null;
			m_bPendingMarketShowsWaitPopup = false;

			if (bCloseWaitPopup)
			{
				CloseWaitPopup();
			}

			if (OnEndMarketPurchase != null)
			{
				OnEndMarketPurchase();
			}

			if (success)
			{
				RefreshStoreCategories();
				if (onSuccess != null)
				{
					onSuccess();
				}
			}
			else if (onFailed != null)
			{
				onFailed();
			}
		}

		private void OnSoomlaItemPurchased(PurchasableVirtualItem pvi, string payload)
		{
			m_LastPurchasedItemId = pvi.ItemId;
		}

		private void OnSoomlaMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> extra)
		{
			if (m_PendingMarketItemId == pvi.ItemId)
			{
				EndMarketPurchase(true);
			}
		}

		private void OnSoomlaMarketPurchaseCancelled(PurchasableVirtualItem pvi)
		{
			if (m_PendingMarketItemId == pvi.ItemId)
			{
				EndMarketPurchase(false);
			}
		}

		private void OnSoomlaUnexpectedError(string message)
		{
			Debug.LogError("cFatStoreManager: store error " + message);
			if (m_PendingMarketItemId != null)
			{
				EndMarketPurchase(false);
			}
		}
		#endregion

		#region Popups
		/// <summary>
		/// Shows the store's wait popup (the one cStorePopupController keeps for market operations).
		/// </summary>
		public void ShowWaitPopup()
		{
			if (cStorePopupController.startMarketOperationAction != null)
			{
				cStorePopupController.startMarketOperationAction();
			}
		}

		public void CloseWaitPopup()
		{
			if (cStorePopupController.endMarketOperationAction != null)
			{
				cStorePopupController.endMarketOperationAction();
			}
		}
		#endregion

		#region Store Categories
		/// <summary>
		/// Keeps the category to refresh after purchases; with bCreateItems it gets one store item
		/// per good of the store category of the same name (or, failing that, per currency pack of
		/// the currency of that name), as soon as the store is initialised.
		/// </summary>
		public void RegisterStoreCategory(cStoreCategory category, bool bCreateItems)
		{
			if (!m_StoreCategories.Contains(category))
			{
				m_StoreCategories.Add(category);
			}

			if (bCreateItems)
			{
				if (m_bSoomlaInitialised)
				{
					CreateCategoryItems(category);
				}
				else if (!m_CategoriesWaitingForStore.Contains(category))
				{
					m_CategoriesWaitingForStore.Add(category);
				}
			}
		}

		private void CreateCategoryItems(cStoreCategory category)
		{
			string categoryName = category.GetName();

			for (int i = 0; i < StoreInfo.Categories.Count; i++)
			{
				if (StoreInfo.Categories[i].Name == categoryName)
				{
					foreach (string goodItemId in StoreInfo.Categories[i].GoodItemIds)
					{
						category.MakeStoreItem((VirtualGood)StoreInfo.GetItemByItemId(goodItemId));
					}
					return;
				}
			}

			bool bFoundPack = false;
			for (int i = 0; i < StoreInfo.CurrencyPacks.Count; i++)
			{
				if (StoreInfo.CurrencyPacks[i].CurrencyItemId == categoryName)
				{
					category.MakeStoreItem(StoreInfo.CurrencyPacks[i]);
					bFoundPack = true;
				}
			}

			if (!bFoundPack)
			{
				Debug.LogError("cFatStoreManager: no store category or currency named " + categoryName);
			}
		}

		private void RefreshStoreCategories()
		{
			for (int i = m_StoreCategories.Count - 1; i >= 0; i--)
			{
				if (m_StoreCategories[i] == null)
				{
					m_StoreCategories.RemoveAt(i);
				}
				else if (m_StoreCategories[i].gameObject.activeInHierarchy)
				{
					m_StoreCategories[i].RefreshAllItems();
				}
			}
		}
		#endregion

		#region Icons
		/// <summary>
		/// Icon of a currency at the given size (SIZE_64 is the only one), loaded once from
		/// Resources (m_IconResourcesPath + currencyId + "_64").
		/// </summary>
		public Texture2D GetCurrencyIcon(string currencyId, eCurrencyIconSizes size)
		{
			return GetIcon(currencyId + "_64");
		}

		/// <summary>
		/// Icon of an in-app purchase, loaded once from Resources (m_IconResourcesPath + itemId).
		/// </summary>
		public Texture GetIAPIcon(string itemId)
		{
			return GetIcon(itemId);
		}

		private Texture2D GetIcon(string iconName)
		{
			Texture2D icon;
			if (!m_Icons.TryGetValue(iconName, out icon))
			{
				icon = Resources.Load<Texture2D>(m_IconResourcesPath + iconName);
				m_Icons[iconName] = icon;
			}
			return icon;
		}
		#endregion

		#region LevelUp
		/// <summary>
		/// Starts a play of the level: its scores and play time start from 0.
		/// </summary>
		public void LevelUpStartLevel(string levelId)
		{
			m_CurrentLevelId = levelId;
			m_bLevelPaused = false;
			m_fLevelPlayTime = 0.0f;
			m_LevelScores.Clear();

			PlayerPrefs.SetInt(LEVELUP_KEY + levelId + ".started", PlayerPrefs.GetInt(LEVELUP_KEY + levelId + ".started", 0) + 1);
		}

		/// <summary>
		/// Stops the level's play time until the level is started or ended.
		/// </summary>
		public void LevelUpPauseLevel(string levelId)
		{
			if (m_CurrentLevelId == levelId)
			{
				m_bLevelPaused = true;
			}
		}

		public void LevelUpIncScore(string levelId, string scoreId, int amount)
		{
			if (m_CurrentLevelId != levelId)
			{
				return;
			}

			int score = 0;
			m_LevelScores.TryGetValue(scoreId, out score);
			m_LevelScores[scoreId] = score + amount;
		}

		/// <summary>
		/// Ends the play: counts it as played (and completed if so), keeps each score's record
		/// and adds the play time. Ending a level that is not being played does nothing.
		/// </summary>
		public void LevelUpEndLevel(string levelId, bool completed)
		{
			if (m_CurrentLevelId != levelId)
			{
				return;
			}

			string levelKey = LEVELUP_KEY + levelId;
			PlayerPrefs.SetInt(levelKey + ".played", PlayerPrefs.GetInt(levelKey + ".played", 0) + 1);
			if (completed)
			{
				PlayerPrefs.SetInt(levelKey + ".completed", PlayerPrefs.GetInt(levelKey + ".completed", 0) + 1);
			}

			foreach (KeyValuePair<string, int> score in m_LevelScores)
			{
				string recordKey = levelKey + "." + score.Key + ".record";
				if (score.Value > PlayerPrefs.GetInt(recordKey, 0))
				{
					PlayerPrefs.SetInt(recordKey, score.Value);
				}
			}

			PlayerPrefs.SetFloat(levelKey + ".timeplayed", PlayerPrefs.GetFloat(levelKey + ".timeplayed", 0.0f) + m_fLevelPlayTime);
			PlayerPrefs.Save();

			Debug.Log("cFatStoreManager: level " + levelId + " ended, completed " + completed + ", played " + PlayerPrefs.GetInt(levelKey + ".played", 0) + " times");

			m_CurrentLevelId = null;
			m_bLevelPaused = false;
		}
		#endregion
	}
}

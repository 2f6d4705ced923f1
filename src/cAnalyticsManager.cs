/*
 * Collects social and store events and forwards them to the AnalyticsInterface held in m_Interface
 * as named analytics events with string arguments. One instance survives scene loads as a
 * singleton. In Awake it subscribes its handlers to the Facebook, Game Center, Soomla store and
 * cFatStoreManager events, and OnDestroy removes them. Each handler builds an event name and
 * argument list, often resolving a store item to its category name and adding the time-played
 * category from the stats save data. Events with an amount use the overload that sends the
 * arguments to Flurry and the amount as a sum to Countly.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using ElneRex;
using System;

public class cAnalyticsManager : MonoBehaviour {

	private static cAnalyticsManager m_Instance = null;


	/// <summary>
	/// Must be assigned before any event arrives, because every logging method calls it without a
	/// null check.
	/// </summary>
	public AnalyticsInterface m_Interface = null;

	/// <summary>
	/// The first instance becomes the singleton, reports loading progress and subscribes its
	/// handlers. Any later copy is destroyed at once, so the handlers are never subscribed twice.
	/// </summary>
	void Awake()
	{
		if (m_Instance == null)
		{
			if(cGameInit.m_Instance != null)
			{
				cGameInit.m_Instance.UpdateLoadingProgress(2.0f);
			}

			m_Instance = this;
			DontDestroyOnLoad(gameObject);
			HookUpActions ();
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		if(cGameInit.m_Instance != null)
		{
			cGameInit.m_Instance.UpdateLoadingProgress(4.0f);
		}
	}

	public static cAnalyticsManager GetInstance()
	{
		return m_Instance;
	}

	void HookUpActions()
	{
		//Social
		ZendeNor.cFacebookManager.OnShareStorySuccess += OnShareSuccess;
		ZendeNor.cFacebookManager.OnFBFirstEverLoginSuccess += LogInFirstTimeFacebook;
		ZendeNor.cGameCenterManager.OnFirstEverAuthenticatedSuccess += LogInfirstTimeGameCenter;

		//Store
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnItemPurchased += onItemPurchased;
		cFatStoreManager.OnGiveCurrencyForFree += GiveCurrencyForFree;
		cFatStoreManager.OnGiveItemForFree += GiveItemForFree;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedErrorInStore += onMarketUnexpectedError;
		StoreEvents.OnUnexpectedStoreError += onMarketStoreError;
	}

	/// <summary>
	/// Also runs for destroyed duplicates. Unsubscribing there removes only delegates bound to that
	/// duplicate, so the singleton's handlers stay attached.
	/// </summary>
	void OnDestroy()
	{
		//Social
		ZendeNor.cFacebookManager.OnShareStorySuccess -= OnShareSuccess;
		ZendeNor.cFacebookManager.OnFBFirstEverLoginSuccess -= LogInFirstTimeFacebook;
		ZendeNor.cGameCenterManager.OnFirstEverAuthenticatedSuccess -= LogInfirstTimeGameCenter;

		//Store
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
		StoreEvents.OnItemPurchased -= onItemPurchased;
		cFatStoreManager.OnGiveCurrencyForFree -= GiveCurrencyForFree;
		cFatStoreManager.OnGiveItemForFree -= GiveItemForFree;
		StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedErrorInStore -= onMarketUnexpectedError;
		StoreEvents.OnUnexpectedStoreError -= onMarketStoreError;

	}

	//---------------------------------------------------------------//

	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
	{
		LogEvent ("Soomla Validation", "Type", "STARTED", "STARTED", pvi.ItemId);
	}

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		LogEvent ("Soomla Validation", "Type", "CANCELLED", "CANCELLED", pvi.ItemId);
	}

	public void onMarketUnexpectedError(string message)
	{
		LogEvent ("Soomla Validation", "Type", "ERROR", "ERROR" ,message);
	}

	/// <summary>
	/// Code 1 is logged as an allowed verification connection. Any other code is logged with its
	/// number as the value.
	/// </summary>
	public void onMarketStoreError(int errorCode)
	{
		if (errorCode == 1) {
			LogEvent ("Soomla Validation", "Type", "VERIFICATION CONNECTION", "VERIFICATION CONNECTION", "Allowed");
		} 
		else {
			LogEvent ("Soomla Validation", "Type", "VERIFICATION ERROR", "VERIFICATION ERROR", errorCode.ToString());
		}
	}

	//---------------------------------------------------------------//

	public void GiveItemForFree(string soomlaID, string why)
	{
		// An upgrade is reported under the good it upgrades, then under that good's category name
		// if one exists. For an upgrade speed_up2 of good speed in category Powerups, the value is
		// "Powerups - speed_up2". Without a category it is "speed - speed_up2".
		PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId (soomlaID);
		string virtualGoodCategory = soomlaID;
		// This is an exact type match, so a subclass of UpgradeVG keeps its own id here, unlike
		// the is test in onItemPurchased.
		if (item.GetType () == typeof(UpgradeVG)) 
		{
			virtualGoodCategory = ((UpgradeVG)item).GoodItemId;
		}

		VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(virtualGoodCategory);

		if (category != null) 
		{
			virtualGoodCategory = category.Name;
		}



		string soomlaIDDash = virtualGoodCategory + " - " + soomlaID;
		LogEvent("Free IG Item", "Type", why, why, soomlaIDDash);
	}

	//---------------------------------------------------------------//

	public void RecievedCurrency(string currencyId, int amount, string why)
	{
		string tempCurrency = "Recieved IGC - " + currencyId;
		LogEvent(tempCurrency, amount, "Type", why);
	}



	/// <summary>
	/// Each free grant produces two events, the Free IGC one and the Recieved IGC one, so Recieved
	/// IGC totals free and purchased currency together.
	/// </summary>
	public void GiveCurrencyForFree(string currencyId, int amount, string why)
	{
		string tempCurrency = "Free IGC - " + currencyId;
		LogEvent(tempCurrency, amount, "Type", why);
		RecievedCurrency (currencyId, amount, why);
	}

	//---------------------------------------------------------------//



	public void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> dict)
	{
		LogEvent("Soomla Validation", "Type", "COMPLETED", "COMPLETED", pvi.ItemId);
		string currencyName = "Other";
		int amount = 0;

		// Only exact VirtualCurrencyPack purchases report a currency and amount. Any other item is
		// logged as "Other" with amount 0.
		if(pvi.GetType() == typeof(VirtualCurrencyPack))
		{
			currencyName = ((VirtualCurrencyPack)pvi).CurrencyItemId;
			amount = ((VirtualCurrencyPack)pvi).CurrencyAmount;
			RecievedCurrency(currencyName, amount, "In-App Purchase");
		}

		LogEvent ("In-App Purchase", amount, "Type", currencyName, "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
	}
		
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{
		// Only purchases paid with a virtual item are logged here. Other purchase types produce no
		// event from this handler.
		if (pvi.PurchaseType is PurchaseWithVirtualItem) 
		{
			string virtualGoodCategory = pvi.ItemId;
			if (pvi is UpgradeVG) 
			{
				virtualGoodCategory = ((UpgradeVG)pvi).GoodItemId;
			}

			VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(virtualGoodCategory);

			if (category != null) 
			{
				virtualGoodCategory = category.Name;
			}

			// The amount is the price in the target currency. A good costing 50 coins logs 50
			// under "Virtual Purchase - coins" and again under "Spent IGC - coins".
			int amount = ((PurchaseWithVirtualItem)pvi.PurchaseType).Amount;
			string currency = ((PurchaseWithVirtualItem)pvi.PurchaseType).TargetItemId;
			string spendingItem = "Virtual Purchase - " + currency; 
			LogEvent(spendingItem, amount, "Type", virtualGoodCategory, virtualGoodCategory, pvi.ItemId,  "Time",cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
			LogSpentMoneyEvent (currency, amount, virtualGoodCategory);
		}
	}

	//---------------------------------------------------------------//

	public void LogSpentMoneyEvent(string currencyName, int amount, string reason)
	{
		string tempCurrency = "Spent IGC - " + currencyName;
		LogEvent(tempCurrency, amount, "Type", reason);
	}
		
	private void LogInFirstTimeFacebook()
	{
		OnLogInSocialFirstTime ("Facebook");
	}

	private void LogInfirstTimeGameCenter()
	{
		OnLogInSocialFirstTime ("GameCenter");
	}

	private void OnLogInSocialFirstTime(string socialName)
	{
		string runCompleteText = "Runs completed - " + socialName;
		// The value sent with the "Runs completed" label is the all-time runs-started stat, read
		// at the moment of the first login.
		LogEvent("Social", "Type", socialName, runCompleteText, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_RUNS_STARTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME).ToString(), "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
	}

	private void OnShareSuccess()
	{
		LogEvent ("Social", "Facebook Interaction", "Share", "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
	}


	public void LogEvent(string eventName, params string[] args)
	{
		m_Interface.LogEvent (eventName, args);
	}

	/// <summary>
	/// Each call counts as one Countly occurrence with the given sum.
	/// </summary>
	public void LogEvent(string eventName, double sum, params string[] args)
	{
		//Flurry no longer supports Double
		m_Interface.LogEventFlurry(eventName, args);
		m_Interface.LogEventCountly(eventName, 1, sum, args);
	}



	//BEST NOT TO USE THIS
	public void LogEventBegin(string eventName, params string[] args)
	{
		m_Interface.LogEventBegin (eventName, args);
	}

	//BEST NOT TO USE THIS
	public void LogEventEnd(string eventName, params string[] args)
	{
		m_Interface.LogEventEnd (eventName, args);
	}



	//FLURRY DIRECT CALL---------------//
	public void LogEventFlurry(string eventName, params string[] args)
	{
		m_Interface.LogEventFlurry(eventName, args);
	}

	//BEST NOT TO USE THIS
	public void LogEventFlurryBegin(string eventName, params string[] args)
	{
		m_Interface.LogEventFlurryBegin (eventName, args);
	}

	//BEST NOT TO USE THIS
	public void LogEventFlurryEnd(string eventName, params string[] args)
	{
		m_Interface.LogEventFlurryEnd (eventName, args);
	}

	//COUNTLY DIRECT CALL-------------------//
	public void LogEventCountly(string eventName, int count, double sum, params string[] args)
	{
		m_Interface.LogEventCountly (eventName, count, sum, args);
	}

}

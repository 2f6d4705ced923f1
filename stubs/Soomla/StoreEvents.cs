// Stands in for the Soomla Store SDK (Soomla.Store): StoreEvents, the static events the store raises.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// Static store events, each an empty delegate at first, so raising one with no subscriber does
	/// nothing.
	/// </summary>
	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
		public static Action<int> OnUnexpectedStoreError = delegate { };
	}
}

// Stands in for the Soomla Store SDK (Soomla.Store): SoomlaStore, initialisation and the market (billing), which never pays and answers a restore on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// There is no market (billing service) here: a real-money purchase is started and then
	/// cancelled, and never credits; a restore finds nothing paid.
	/// </summary>
	public static class SoomlaStore
	{
		/// <summary>
		/// Test switch: only a test's own call sets this. When true a market purchase is paid and
		/// credits the item. Nothing in the game, the host, a setting or the environment sets it.
		/// </summary>
		public static bool TestOnlyMarketPays = false;

		private static int s_TestOrderNumber = 0;

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>No market to ask: nothing is restored. As a store's, the answer comes on a later frame.</summary>
		public static void RestoreTransactions()
		{
			Debug.Log("SOOMLA SoomlaStore: no market; restore finds no paid purchases");
			Object.DontDestroyOnLoad(new GameObject("SoomlaRestore").AddComponent<SoomlaRestoreAnswer>().gameObject);
		}

		internal static void BuyMarketItem(PurchaseWithMarket purchase, string payload)
		{
			PurchasableVirtualItem pvi = purchase.AssociatedItem;
			StoreEvents.OnMarketPurchaseStarted(pvi);

			if (!TestOnlyMarketPays)
			{
				Debug.Log("SOOMLA SoomlaStore: no market; purchase of " + purchase.MarketItem.ProductId + " is cancelled unpaid");
				StoreEvents.OnMarketPurchaseCancelled(pvi);
				return;
			}

			s_TestOrderNumber++;
			string token = "test-order-" + s_TestOrderNumber;
			pvi.Give(1);
			StoreEvents.OnMarketPurchase(pvi, token, new Dictionary<string, string>());
			StoreEvents.OnItemPurchased(pvi, payload);
		}
	}

	/// <summary>The market's answer to a restore: raised on the frame after it was asked, then gone.</summary>
	public class SoomlaRestoreAnswer : MonoBehaviour
	{
		private int m_iAskedFrame = Time.frameCount;

		void Update()
		{
			if (Time.frameCount > m_iAskedFrame)
			{
				Destroy(gameObject);
				StoreEvents.OnRestoreTransactionsFinished(true);
			}
		}
	}
}

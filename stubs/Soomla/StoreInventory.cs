// Stands in for the Soomla Store SDK (Soomla.Store): StoreInventory, balances, buying, equipping and upgrade levels.
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// What the player holds. Every call given an unknown item id throws
	/// VirtualItemNotFoundException (the rule of StoreInfo).
	/// </summary>
	public static class StoreInventory
	{
		/// <summary>
		/// Buys one of the item. With a virtual price: takes the price and gives the item, raising
		/// StoreEvents.OnItemPurchased, or throws InsufficientFundsException and changes nothing.
		/// With a market price: goes to the market (SoomlaStore.BuyMarketItem). An item that
		/// cannot be bought in its state (an owned lifetime good, an upgrade out of turn) is
		/// refused without any event.
		/// </summary>
		public static void BuyItem(string itemId, string payload = "")
		{
			PurchasableVirtualItem pvi = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			if (!pvi.CanBuy())
			{
				Debug.Log("SOOMLA StoreInventory: " + itemId + " can't be bought in its current state");
				return;
			}
			pvi.PurchaseType.Buy(payload);
		}

		public static int GetItemBalance(string itemId)
		{
			return StoreInfo.GetItemByItemId(itemId).GetBalance();
		}

		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Give(amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Take(amount);
		}

		/// <summary>Throws NotEnoughGoodsException when the good is not owned.</summary>
		public static void EquipVirtualGood(string goodItemId)
		{
			((EquippableVG)StoreInfo.GetItemByItemId(goodItemId)).Equip();
		}

		public static void UnEquipVirtualGood(string goodItemId)
		{
			((EquippableVG)StoreInfo.GetItemByItemId(goodItemId)).Unequip();
		}

		public static bool IsVirtualGoodEquipped(string goodItemId)
		{
			StoreInfo.GetItemByItemId(goodItemId);
			return StoreStorage.IsEquipped(goodItemId);
		}

		/// <summary>The good's current upgrade item id, or "" when it has none.</summary>
		public static string GetGoodCurrentUpgrade(string goodItemId)
		{
			StoreInfo.GetItemByItemId(goodItemId);
			return StoreStorage.GetCurrentUpgrade(goodItemId);
		}

		/// <summary>0 without an upgrade, else the tier number of the current upgrade (1 for the first tier).</summary>
		public static int GetGoodUpgradeLevel(string goodItemId)
		{
			string upgradeItemId = GetGoodCurrentUpgrade(goodItemId);
			int level = 0;
			while (!string.IsNullOrEmpty(upgradeItemId))
			{
				level++;
				upgradeItemId = ((UpgradeVG)StoreInfo.GetItemByItemId(upgradeItemId)).PrevItemId;
			}
			return level;
		}
	}
}

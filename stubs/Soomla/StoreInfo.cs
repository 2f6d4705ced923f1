// Stands in for the Soomla Store SDK (Soomla.Store): StoreInfo, the catalogue set from an IStoreAssets, and the storage of balances.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// The catalogue. Rule for unknown ids, kept everywhere in this stand-in: any call given an
	/// item id that is not in the catalogue (or any lookup before SoomlaStore.Initialize) throws
	/// VirtualItemNotFoundException. A known good with no upgrades or no category answers null
	/// from the upgrade and category queries.
	/// </summary>
	public static class StoreInfo
	{
		/// <summary>Null until the store is initialised.</summary>
		public static List<VirtualGood> Goods = null;
		public static List<VirtualCurrencyPack> CurrencyPacks = null;
		public static List<VirtualCategory> Categories = null;

		private static Dictionary<string, VirtualItem> s_Items = new Dictionary<string, VirtualItem>();
		private static Dictionary<string, VirtualCategory> s_GoodsCategories = new Dictionary<string, VirtualCategory>();
		private static Dictionary<string, List<UpgradeVG>> s_GoodsUpgrades = new Dictionary<string, List<UpgradeVG>>();

		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			Goods = new List<VirtualGood>(storeAssets.GetGoods());
			CurrencyPacks = new List<VirtualCurrencyPack>(storeAssets.GetCurrencyPacks());
			Categories = new List<VirtualCategory>(storeAssets.GetCategories());

			s_Items.Clear();
			s_GoodsCategories.Clear();
			s_GoodsUpgrades.Clear();

			foreach (VirtualCurrency currency in storeAssets.GetCurrencies())
			{
				s_Items[currency.ItemId] = currency;
			}
			foreach (VirtualCurrencyPack pack in CurrencyPacks)
			{
				s_Items[pack.ItemId] = pack;
			}
			foreach (VirtualGood good in Goods)
			{
				s_Items[good.ItemId] = good;

				UpgradeVG upgrade = good as UpgradeVG;
				if (upgrade != null)
				{
					List<UpgradeVG> upgrades;
					if (!s_GoodsUpgrades.TryGetValue(upgrade.GoodItemId, out upgrades))
					{
						upgrades = new List<UpgradeVG>();
						s_GoodsUpgrades[upgrade.GoodItemId] = upgrades;
					}
					upgrades.Add(upgrade);
				}
			}
			foreach (VirtualCategory category in Categories)
			{
				foreach (string goodItemId in category.GoodItemIds)
				{
					s_GoodsCategories[goodItemId] = category;
				}
			}

			Debug.Log("SOOMLA StoreInfo: catalogue version " + storeAssets.GetVersion() + " with " + s_Items.Count + " items");
		}

		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId == null || !s_Items.TryGetValue(itemId, out item))
			{
				throw new VirtualItemNotFoundException("itemId", itemId);
			}
			return item;
		}

		public static VirtualCategory GetCategoryForVirtualGood(string goodItemId)
		{
			GetItemByItemId(goodItemId);
			return FindCategoryOfGood(goodItemId);
		}

		/// <summary>The tiers in catalogue order, or null for a good without upgrades.</summary>
		public static List<UpgradeVG> GetUpgradesForVirtualGood(string goodItemId)
		{
			GetItemByItemId(goodItemId);
			List<UpgradeVG> upgrades;
			if (s_GoodsUpgrades.TryGetValue(goodItemId, out upgrades))
			{
				return upgrades;
			}
			return null;
		}

		/// <summary>The tier with no previous tier, or null for a good without upgrades.</summary>
		public static UpgradeVG GetFirstUpgradeForVirtualGood(string goodItemId)
		{
			List<UpgradeVG> upgrades = GetUpgradesForVirtualGood(goodItemId);
			if (upgrades != null)
			{
				foreach (UpgradeVG upgrade in upgrades)
				{
					if (string.IsNullOrEmpty(upgrade.PrevItemId))
					{
						return upgrade;
					}
				}
			}
			return null;
		}

		internal static VirtualCategory FindCategoryOfGood(string goodItemId)
		{
			VirtualCategory category;
			if (s_GoodsCategories.TryGetValue(goodItemId, out category))
			{
				return category;
			}
			return null;
		}
	}

	/// <summary>
	/// Balances, equipped flags and current upgrades, kept in PlayerPrefs (so they survive a
	/// restart) under "soomla.store.*" keys named by item id.
	/// </summary>
	internal static class StoreStorage
	{
		private const string BALANCE_KEY = "soomla.store.balance.";
		private const string EQUIPPED_KEY = "soomla.store.equipped.";
		private const string UPGRADE_KEY = "soomla.store.upgrade.";

		internal static int GetBalance(string itemId)
		{
			return PlayerPrefs.GetInt(BALANCE_KEY + itemId, 0);
		}

		internal static void SetBalance(string itemId, int balance)
		{
			PlayerPrefs.SetInt(BALANCE_KEY + itemId, balance);
			PlayerPrefs.Save();
		}

		internal static bool IsEquipped(string itemId)
		{
			return PlayerPrefs.GetInt(EQUIPPED_KEY + itemId, 0) == 1;
		}

		internal static void SetEquipped(string itemId, bool equipped)
		{
			PlayerPrefs.SetInt(EQUIPPED_KEY + itemId, equipped ? 1 : 0);
			PlayerPrefs.Save();
		}

		/// <summary>The item id of the good's current upgrade, or "" when it has none.</summary>
		internal static string GetCurrentUpgrade(string goodItemId)
		{
			return PlayerPrefs.GetString(UPGRADE_KEY + goodItemId, "");
		}

		internal static void SetCurrentUpgrade(string goodItemId, string upgradeItemId)
		{
			PlayerPrefs.SetString(UPGRADE_KEY + goodItemId, upgradeItemId == null ? "" : upgradeItemId);
			PlayerPrefs.Save();
		}
	}
}

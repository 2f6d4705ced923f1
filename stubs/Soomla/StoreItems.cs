// Stands in for the Soomla Store SDK (Soomla.Store): the catalogue item classes, purchase types and store exceptions.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soomla.Store
{
	/// <summary>
	/// The catalogue a game hands to SoomlaStore.Initialize.
	/// </summary>
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	/// <summary>
	/// Any item of the catalogue. Give/Take change the balance kept in storage; the subclasses
	/// say what a balance means for them.
	/// </summary>
	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		internal virtual int GetBalance()
		{
			return StoreStorage.GetBalance(ItemId);
		}

		internal virtual void Give(int amount)
		{
			StoreStorage.SetBalance(ItemId, GetBalance() + amount);
		}

		internal virtual void Take(int amount)
		{
			StoreStorage.SetBalance(ItemId, Math.Max(0, GetBalance() - amount));
		}

		/// <summary>Lifetime goods and upgrades refuse a purchase in some states.</summary>
		internal virtual bool CanBuy()
		{
			return true;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}

	/// <summary>
	/// An item with a price: either a virtual currency/good amount or a market (real money) product.
	/// </summary>
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			PurchaseType.AssociatedItem = this;
		}
	}

	/// <summary>
	/// A pack of currency: giving one pack adds CurrencyAmount of the currency; the pack itself
	/// keeps no balance.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		internal override int GetBalance()
		{
			return 0;
		}

		internal override void Give(int amount)
		{
			StoreInfo.GetItemByItemId(CurrencyItemId).Give(CurrencyAmount * amount);
		}

		internal override void Take(int amount)
		{
			StoreInfo.GetItemByItemId(CurrencyItemId).Take(CurrencyAmount * amount);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>A good used up one at a time; the balance counts how many are held.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// A pack of GoodAmount single-use goods: giving one pack adds GoodAmount of the good; the
	/// pack itself keeps no balance.
	/// </summary>
	public class SingleUsePackVG : VirtualGood
	{
		internal string GoodItemId;
		internal int GoodAmount;

		public SingleUsePackVG(string goodItemId, int goodAmount, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			GoodAmount = goodAmount;
		}

		internal override int GetBalance()
		{
			return 0;
		}

		internal override void Give(int amount)
		{
			StoreInfo.GetItemByItemId(GoodItemId).Give(GoodAmount * amount);
		}

		internal override void Take(int amount)
		{
			StoreInfo.GetItemByItemId(GoodItemId).Take(GoodAmount * amount);
		}
	}

	/// <summary>A good owned once: the balance is 0 or 1 and an owned one cannot be bought again.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override void Give(int amount)
		{
			if (amount > 0)
			{
				StoreStorage.SetBalance(ItemId, 1);
			}
		}

		internal override void Take(int amount)
		{
			if (amount > 0)
			{
				StoreStorage.SetBalance(ItemId, 0);
			}
		}

		internal override bool CanBuy()
		{
			return GetBalance() < 1;
		}
	}

	/// <summary>
	/// A lifetime good that can be equipped. CATEGORY (the only model): equipping it unequips the
	/// other equippable goods of its category. Taking it away also unequips it.
	/// </summary>
	public class EquippableVG : LifetimeVG
	{
		public enum EquippingModel
		{
			CATEGORY,
		}

		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override void Take(int amount)
		{
			base.Take(amount);
			if (GetBalance() == 0)
			{
				Unequip();
			}
		}

		internal void Equip()
		{
			if (GetBalance() < 1)
			{
				throw new NotEnoughGoodsException(ItemId);
			}

			VirtualCategory category = StoreInfo.FindCategoryOfGood(ItemId);
			if (category != null)
			{
				foreach (string otherId in category.GoodItemIds)
				{
					if (otherId != ItemId && StoreStorage.IsEquipped(otherId))
					{
						StoreStorage.SetEquipped(otherId, false);
					}
				}
			}

			StoreStorage.SetEquipped(ItemId, true);
		}

		internal void Unequip()
		{
			StoreStorage.SetEquipped(ItemId, false);
		}
	}

	/// <summary>
	/// One tier of a good's upgrade chain. Owning it makes it the good's current upgrade; it can
	/// be bought only when the good's current upgrade is its previous tier (or, for the first
	/// tier, when the good has no upgrade yet).
	/// </summary>
	public class UpgradeVG : LifetimeVG
	{
		public string GoodItemId;
		public string NextItemId;
		internal string PrevItemId;

		public UpgradeVG(string goodItemId, string nextItemId, string prevItemId, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			NextItemId = nextItemId;
			PrevItemId = prevItemId;
		}

		internal override void Give(int amount)
		{
			if (amount > 0)
			{
				StoreStorage.SetCurrentUpgrade(GoodItemId, ItemId);
			}
			base.Give(amount);
		}

		internal override void Take(int amount)
		{
			if (amount > 0 && StoreStorage.GetCurrentUpgrade(GoodItemId) == ItemId)
			{
				StoreStorage.SetCurrentUpgrade(GoodItemId, PrevItemId);
			}
			base.Take(amount);
		}

		internal override bool CanBuy()
		{
			string current = StoreStorage.GetCurrentUpgrade(GoodItemId);
			if (string.IsNullOrEmpty(current))
			{
				return string.IsNullOrEmpty(PrevItemId);
			}
			return current == PrevItemId;
		}
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	/// <summary>How an item is paid for; Buy takes the price and gives the item.</summary>
	public abstract class PurchaseType
	{
		internal PurchasableVirtualItem AssociatedItem;

		internal abstract void Buy(string payload);
	}

	/// <summary>
	/// Paid with an amount of a virtual currency (or good). Buy throws InsufficientFundsException
	/// when the balance is short, and then changes nothing.
	/// </summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public bool CanAfford()
		{
			return StoreInfo.GetItemByItemId(TargetItemId).GetBalance() >= Amount;
		}

		internal override void Buy(string payload)
		{
			VirtualItem target = StoreInfo.GetItemByItemId(TargetItemId);
			if (target.GetBalance() < Amount)
			{
				throw new InsufficientFundsException(TargetItemId);
			}

			target.Take(Amount);
			AssociatedItem.Give(1);
			StoreEvents.OnItemPurchased(AssociatedItem, payload);
		}
	}

	/// <summary>
	/// Paid with real money through the platform market; see SoomlaStore.BuyMarketItem.
	/// </summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}

		internal override void Buy(string payload)
		{
			SoomlaStore.BuyMarketItem(this, payload);
		}
	}

	/// <summary>
	/// A market product. No market answers here, so the displayed price is the catalogue price,
	/// taken to be in US dollars.
	/// </summary>
	public class MarketItem
	{
		internal string ProductId;
		public double Price;
		public string MarketPriceAndCurrency;

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
			MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Thrown for an item id that is not in the catalogue (see StoreInfo).</summary>
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string lookupBy, string lookupVal)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupVal)
		{
		}
	}

	/// <summary>Thrown when a purchase costs more of a currency than the balance holds.</summary>
	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId)
			: base("You tried to buy with itemId: " + itemId + " but you don't have enough funds to buy it.")
		{
		}
	}

	/// <summary>Thrown when equipping a good that is not owned.</summary>
	public class NotEnoughGoodsException : Exception
	{
		public NotEnoughGoodsException(string itemId)
			: base("You tried to use virtual good: " + itemId + " but you don't have any of it.")
		{
		}
	}
}

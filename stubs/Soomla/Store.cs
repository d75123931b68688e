// Stand-in for the Soomla store (Soomla.Store), a billing service: it keeps the store's items so
// they can be found by id, and answers unpaid. Every balance starts at 0, a market purchase is
// started and reported cancelled, and a restore restores nothing. Only a test's own call to
// StoreInventory.GiveItem makes an item owned.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem
	{
		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		public string Name { get; private set; }
		public string Description { get; private set; }
		public string ItemId { get; private set; }

		public string toJSONObject()
		{
			return "{\"itemId\":\"" + ItemId + "\",\"name\":\"" + Name + "\"}";
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		public PurchaseType PurchaseType { get; private set; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class EquippableVG : LifetimeVG
	{
		EquippableVG() : base(null, null, null, null)
		{
		}
	}

	public class UpgradeVG : LifetimeVG
	{
		UpgradeVG() : base(null, null, null, null)
		{
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		VirtualCurrency() : base(null, null, null)
		{
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		VirtualCurrencyPack() : base(null, null, null, null)
		{
		}
	}

	public class VirtualCategory
	{
		/// <summary>
		/// The name and item ids are dropped in this stub; Soomla's VirtualCategory keeps them.
		/// </summary>
		public VirtualCategory(string name, List<string> goodItemIds)
		{
		}
	}

	public abstract class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}

		public MarketItem MarketItem { get; private set; }
	}

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE }

		/// <summary>
		/// The consumable kind is dropped here; Soomla's MarketItem keeps it.
		/// </summary>
		public MarketItem(string productId, Consumable consumable, double price)
		{
			ProductId = productId;
			Price = price;
		}

		public string ProductId { get; private set; }
		public double Price { get; private set; }
		/// <summary>
		/// Empty until the market fills them; the stand-in's market never does.
		/// </summary>
		public string MarketTitle { get; private set; } = "";
		public string MarketDescription { get; private set; } = "";

		public string toJSONObject()
		{
			return "{\"productId\":\"" + ProductId + "\",\"price\":" + Price.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}";
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<EquippableVG> OnGoodEquipped;
		public static Action<EquippableVG> OnGoodUnEquipped;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action OnBillingSupported;
		public static Action OnBillingNotSupported;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedErrorInStore;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action OnRestoreTransactionsStarted;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static Action OnIabServiceStarted;
		public static Action OnIabServiceStopped;
	}

	public static class SoomlaStore
	{
		/// <summary>
		/// Keeps the assets' goods and refreshes their market items, as the store does when it
		/// starts.
		/// </summary>
		public static bool Initialize(IStoreAssets storeAssets)
		{
			// Only goods are read here: currencies, packs and categories are ignored, while Soomla
			// registers those too.
			List<MarketItem> marketItems = new List<MarketItem>();
			foreach (VirtualGood good in storeAssets.GetGoods())
			{
				StoreInfo.items[good.ItemId] = good;
				if (good.PurchaseType is PurchaseWithMarket)
					marketItems.Add(((PurchaseWithMarket)good.PurchaseType).MarketItem);
			}
			Debug.Log("[Soomla] store initialised with " + StoreInfo.items.Count + " items");
			if (StoreEvents.OnMarketItemsRefreshFinished != null)
				StoreEvents.OnMarketItemsRefreshFinished(marketItems);
			return true;
		}

		public static void StartIabServiceInBg()
		{
			if (StoreEvents.OnIabServiceStarted != null)
				StoreEvents.OnIabServiceStarted();
		}

		public static void StopIabServiceInBg()
		{
			if (StoreEvents.OnIabServiceStopped != null)
				StoreEvents.OnIabServiceStopped();
		}

		public static void RestoreTransactions()
		{
			if (StoreEvents.OnRestoreTransactionsStarted != null)
				StoreEvents.OnRestoreTransactionsStarted();
			Debug.Log("[Soomla] nothing to restore");
			if (StoreEvents.OnRestoreTransactionsFinished != null)
				StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInfo
	{
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		/// <summary>
		/// Null when no item has that id.
		/// </summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			items.TryGetValue(itemId, out item);
			return item;
		}
	}

	public static class StoreInventory
	{
		static Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		/// <summary>
		/// For tests only: the billing stand-in itself never makes anything owned.
		/// </summary>
		public static void GiveItem(string itemId, int amount)
		{
			balances[itemId] = GetItemBalance(itemId) + amount;
		}

		/// <summary>
		/// Starts the market purchase, which the stand-in reports cancelled: nothing is paid.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (item == null)
				throw new ArgumentException("no purchasable item " + itemId);
			if (StoreEvents.OnMarketPurchaseStarted != null)
				StoreEvents.OnMarketPurchaseStarted(item);
			Debug.Log("[Soomla] purchase of " + itemId + " not paid");
			if (StoreEvents.OnMarketPurchaseCancelled != null)
				StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}

// Stand-in for the Soomla store (billing): it keeps the catalog and answers every purchase
// unpaid. Only a test's own call (PayNextPurchase) lets the next purchase go through.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo ("Tests")]

namespace Soomla.Store {
	public class PurchaseWithMarket {
		public string ProductId;
		public double Price;

		public PurchaseWithMarket (string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem {
		public string Name;
		public string Description;
		public string ItemId;
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem (string name, string description, string itemId, PurchaseWithMarket purchaseType) {
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem {
		public VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType) {
		}
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType) {
		}
	}

	public class VirtualCurrency {
	}

	public class VirtualCurrencyPack {
	}

	public class VirtualCategory {
	}

	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
	}

	public static class SoomlaStore {
		internal static Dictionary<string, VirtualGood> catalog = new Dictionary<string, VirtualGood> ();

		/// <summary>
		/// Only goods are read into the catalog here; the currencies, packs and categories from the
		/// assets are ignored, unlike the real store.
		/// </summary>
		public static void Initialize (IStoreAssets assets) {
			foreach (VirtualGood g in assets.GetGoods ()) {
				catalog[g.ItemId] = g;
			}
			Console.WriteLine ("SOOMLA store initialized with " + catalog.Count + " items");
		}
	}

	public static class StoreInventory {
		static Dictionary<string, int> balances = new Dictionary<string, int> ();
		static bool paid;

		/// <summary>
		/// For tests only: the next purchase is paid.
		/// </summary>
		internal static void PayNextPurchase () {
			paid = true;
		}

		public static void BuyItem (string itemId) {
			// Here a purchase without a prior PayNextPurchase only prints and returns, firing no
			// event; the real Soomla store opens the market billing flow instead.
			if (!paid) {
				Console.WriteLine ("SOOMLA purchase of " + itemId + " did not go through: not paid");
				return;
			}
			paid = false;
			balances[itemId] = GetItemBalance (itemId) + 1;
			StoreEvents.OnMarketPurchase (SoomlaStore.catalog[itemId], "", new Dictionary<string, string> ());
		}

		public static void TakeItem (string itemId, int amount) {
			balances[itemId] = Math.Max (0, GetItemBalance (itemId) - amount);
			Console.WriteLine ("SOOMLA took " + amount + " of " + itemId + ", " + balances[itemId] + " left");
		}

		static int GetItemBalance (string itemId) {
			int b;
			return balances.TryGetValue (itemId, out b) ? b : 0;
		}
	}
}

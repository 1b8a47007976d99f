// Stand-in for SOOMLA Store (Unity): store set-up, catalogue, purchases and store events. The billing
// market never pays: BuyItem of a known item is logged and nothing else happens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {

	public static class SoomlaStore {

		/// <summary>
		/// Only goods and currency packs are kept in StoreInfo, and each call replaces them.
		/// Currencies and categories are only counted for the log, whereas SOOMLA's StoreInfo also
		/// keeps them.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets) {
			StoreInfo.Goods = new List<VirtualGood>(storeAssets.GetGoods());
			StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack>(storeAssets.GetCurrencyPacks());
			Debug.Log("Soomla: store initialized, assets version " + storeAssets.GetVersion() + ", "
				+ storeAssets.GetCurrencies().Length + " currencies, " + StoreInfo.Goods.Count + " goods, "
				+ StoreInfo.CurrencyPacks.Count + " currency packs, " + storeAssets.GetCategories().Length + " categories");
		}
	}

	public static class StoreInfo {
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();

		internal static PurchasableVirtualItem GetPurchasableItem(string itemId) {
			foreach (VirtualGood good in Goods) {
				if (good.ItemId == itemId) {
					return good;
				}
			}
			foreach (VirtualCurrencyPack pack in CurrencyPacks) {
				if (pack.ItemId == itemId) {
					return pack;
				}
			}
			throw new VirtualItemNotFoundException("itemId", itemId);
		}
	}

	public static class StoreInventory {

		public static void BuyItem(string itemId) {
			PurchasableVirtualItem item = StoreInfo.GetPurchasableItem(itemId);
			PurchaseWithMarket market = item.PurchaseType as PurchaseWithMarket;
			Debug.Log("Soomla: purchase of " + itemId + (market != null ? " (market product " + market.MarketItem.ProductId + ")" : "")
				+ " started; the market does not pay");
		}

		// Test-only: only a test's own call may make the market pay. Raises OnMarketPurchase for a known item.
		public static void TestPayMarket(string itemId) {
			PurchasableVirtualItem item = StoreInfo.GetPurchasableItem(itemId);
			Debug.Log("Soomla: market paid for " + itemId);
			StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
	}

	public class VirtualItemNotFoundException : Exception {
		public VirtualItemNotFoundException(string lookupBy, string lookupVal)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupVal) {
		}
	}
}

/*
 * Upsell dialog shown when a limit is reached. It counts down to local midnight, offers the first
 * store good at its market price, and reports accept, reject and bought events to
 * InfinarioController. The constructor subscribes onMarketPurchase to
 * StoreEvents.OnMarketPurchase. Cancel or a completed purchase unsubscribes it and hides the
 * window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla.Store;

public class UpgradeProWindow : BaseWindow {
	
	Texture2D goldIcon;

	public UpgradeProWindow(Rect rect) : base(rect){
		goldIcon = goldIcon;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
	}

	public override void drawContent (int windowID) {
		caption = Menu.Instance.Lang.GetString("reached_limit");
		GUILayout.Space(20 * ratio);
		GUILayout.Label(Menu.Instance.Lang.GetString("upgrade_msg1"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.Space(10 * ratio);
		// The time left until the next local midnight is recomputed on every pass, so the label
		// ticks; at 21:15:30, for example, it shows "2h 44min 30s".
		DateTime timeNow = DateTime.Now;
		DateTime midNight = DateTime.Today.AddDays(1.0);
		TimeSpan diff = midNight - timeNow;
		GUILayout.Label(diff.Hours + "h " + diff.Minutes + "min " + diff.Seconds + "s", labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.Label(Menu.Instance.Lang.GetString("upgrade_msg2"), labelStyle, GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio));
		GUILayout.Space(20 * ratio);
		// The good at index 0 of StoreInfo.Goods is the item offered, and its purchase type is
		// read as a market purchase.
		VirtualGood good = StoreInfo.Goods[0];

		
		String priceAndCurrency = (good.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceAndCurrency;
		// Without a price string from the market, the bare Price is shown with two decimals; for
		// example, 1.5 becomes "1.50".
		if(string.IsNullOrEmpty(priceAndCurrency)) {
			priceAndCurrency = (good.PurchaseType as PurchaseWithMarket).MarketItem.Price.ToString("0.00");
		}

		if (GUILayout.Button(new GUIContent(Menu.Instance.Lang.GetString("upgrade_pro") + " (" + priceAndCurrency + ")"), Menu.Instance.yellowButtonStyle, GUILayout.Width(260 * ratio), GUILayout.Height(57 * ratio))){
			InfinarioController.Instance.ReportPopupProAccept();
			// A failure to start the purchase is only logged, and the window stays open.
			try {
				StoreInventory.BuyItem (good.ItemId);
			} catch (Exception e) {
				Debug.Log ("SOOMLA/UNITY " + e.Message);
			}
		}
		GUILayout.Space(10 * ratio);
		if (GUILayout.Button(Menu.Instance.Lang.GetString("cancel"), GUILayout.Width (260 * ratio), GUILayout.Height (57 * ratio))) {
			Showing = false;
			InfinarioController.Instance.ReportPopupProReject();
			StoreEvents.OnMarketPurchase -= onMarketPurchase;
		}
	}

	/// <summary>
	/// Runs for any market purchase while subscribed. Only item id "pro" sets hasPro and reports
	/// the sale, but the player definition is saved and the window hidden in every case.
	/// </summary>
	void onMarketPurchase (PurchasableVirtualItem pvi, String payload, Dictionary<string, string> extra) {
		PlayerDefinition playerDefinition = PreferencesManager.PlayerDefinition;
		
		if (pvi.ItemId == "pro") {
			playerDefinition.hasPro = true;
			InfinarioController.Instance.ReportPopupProBought();
		}
		
		PreferencesManager.SavePlayerDefinition();

		Showing = false;
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
	}
}

/*
 * Sells virtual currency packs through the Soomla store. The constructor subscribes
 * onMarketPurchase to StoreEvents.OnMarketPurchase and sorts the shared StoreInfo.CurrencyPacks by
 * amount, so LeftColumn lists packs 0 to 3 from smallest to largest. Each row's buy button reports
 * the click to InfinarioController and then starts StoreInventory.BuyItem. Currency is credited
 * only later, in onMarketPurchase, which maps item ids to money, gold or the pro flag and saves
 * the player definition. OnScreenLeave removes the subscription the constructor added.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla.Store;
using System;

public class CoinsScreen : MenuScreen
{
	string country;

	public CoinsScreen()
	{
		OnScreenChanged();

		StoreEvents.OnMarketPurchase += onMarketPurchase;
		// systemLanguage.ToString gives the enum name, such as "English". That name is what gets
		// passed as the country to the analytics calls.
		country = Application.systemLanguage.ToString();
		// The sort happens in place on the store's own list, so every other reader of
		// CurrencyPacks also sees ascending order. List.Sort is not stable, so packs with equal
		// amounts may swap places.
		StoreInfo.CurrencyPacks.Sort(delegate(VirtualCurrencyPack p1, VirtualCurrencyPack p2) { return p1.CurrencyAmount.CompareTo(p2.CurrencyAmount); });
	}

	protected override void OnScreenChanged()
	{
		
	}

	protected override void LeftColumn()
	{
		// gold buttons
		VirtualCurrencyPack cpack1 = StoreInfo.CurrencyPacks[0];
		GUILayout.BeginHorizontal();
		
		GUILayout.Label(new GUIContent(" + "+cpack1.CurrencyAmount, i_coins_gold), Menu.Instance.frameStyle,
		                GUILayout.Width(100f*ratio), GUILayout.Height(57f*ratio));
		
		GUILayout.Space(10f*ratio);
		// The cast assumes every pack is bought through the market. When no localized price text
		// is available, the numeric price is shown with two decimals and no currency symbol, for
		// example 0.99 becomes "0.99".
		string priceLabel = ((PurchaseWithMarket)cpack1.PurchaseType).MarketItem.MarketPriceAndCurrency;
		if(string.IsNullOrEmpty(priceLabel))
		{
			priceLabel = ((PurchaseWithMarket)cpack1.PurchaseType).MarketItem.Price.ToString("0.00");
		}
		if(GUILayout.Button(Menu.Instance.Lang.GetString("buy")+" ("+priceLabel+")", GUILayout.Width(150f*ratio), GUILayout.Height(57f*ratio)))
		{
			// The click is reported before the purchase starts, so it is counted even if BuyItem
			// throws or the purchase never completes.
			InfinarioController.Instance.ReportClickedVirtualItem(cpack1.ItemId, "gold_pack", country);
			// buy pack
			try{
				// Any exception from starting the purchase is logged and swallowed, so the GUI
				// pass goes on.
				StoreInventory.BuyItem(cpack1.ItemId);
			}catch(Exception e){
				Debug.Log("SOOMLA/UNITY " + e.Message);
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10f*ratio);
		VirtualCurrencyPack cpack2 = StoreInfo.CurrencyPacks[1];
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" +"+cpack2.CurrencyAmount, i_coins_gold), Menu.Instance.frameStyle,
		                GUILayout.Width(100f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f*ratio); 
		priceLabel = ((PurchaseWithMarket)cpack2.PurchaseType).MarketItem.MarketPriceAndCurrency;
		if(string.IsNullOrEmpty(priceLabel))
		{
			priceLabel = ((PurchaseWithMarket)cpack2.PurchaseType).MarketItem.Price.ToString("0.00");
		}
		if(GUILayout.Button(Menu.Instance.Lang.GetString("buy")+" ("+priceLabel+")", GUILayout.Width(150f*ratio), GUILayout.Height(57f*ratio)))
		{
			InfinarioController.Instance.ReportClickedVirtualItem(cpack2.ItemId, "gold_pack", country);
			// buy pack
			try{
				StoreInventory.BuyItem(cpack2.ItemId);
			}catch(Exception e){
				Debug.Log("SOOMLA/UNITY " + e.Message);
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10f);
		VirtualCurrencyPack cpack3 = StoreInfo.CurrencyPacks[2];
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" +"+cpack3.CurrencyAmount, i_coins_gold), Menu.Instance.frameStyle,
		                GUILayout.Width(100f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f*ratio); 
		priceLabel = ((PurchaseWithMarket)cpack3.PurchaseType).MarketItem.MarketPriceAndCurrency;
		if(string.IsNullOrEmpty(priceLabel))
		{
			priceLabel = ((PurchaseWithMarket)cpack3.PurchaseType).MarketItem.Price.ToString("0.00");
		}
		if(GUILayout.Button(Menu.Instance.Lang.GetString("buy")+" ("+priceLabel+")", GUILayout.Width(150f*ratio), GUILayout.Height(57f*ratio)))
		{
			InfinarioController.Instance.ReportClickedVirtualItem(cpack3.ItemId, "gold_pack", country);
			// buy pack
			try{
				StoreInventory.BuyItem(cpack3.ItemId);
			}catch(Exception e){
				Debug.Log("SOOMLA/UNITY " + e.Message);
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10f*ratio);
		VirtualCurrencyPack cpack4 = StoreInfo.CurrencyPacks[3];
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(" +"+cpack4.CurrencyAmount, i_coins_gold), Menu.Instance.frameStyle,
		                GUILayout.Width(100f*ratio), GUILayout.Height(57f*ratio));
		GUILayout.Space(10f*ratio); 
		priceLabel = ((PurchaseWithMarket)cpack4.PurchaseType).MarketItem.MarketPriceAndCurrency;
		if(string.IsNullOrEmpty(priceLabel))
		{
			priceLabel = ((PurchaseWithMarket)cpack4.PurchaseType).MarketItem.Price.ToString("0.00");
		}
		if(GUILayout.Button(Menu.Instance.Lang.GetString("buy")+" ("+priceLabel+")", GUILayout.Width(150f*ratio), GUILayout.Height(57f*ratio)))
		{
			InfinarioController.Instance.ReportClickedVirtualItem(cpack4.ItemId, "gold_pack", country);
			// buy pack
			try{
				StoreInventory.BuyItem(cpack4.ItemId);
			}catch(Exception e){
				Debug.Log("SOOMLA/UNITY " + e.Message);
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10f*ratio);
	}

	protected override void RightColumn()
	{
		VirtualGood pro = StoreInfo.Goods[0];
		string priceLabel = ((PurchaseWithMarket)pro.PurchaseType).MarketItem.MarketPriceAndCurrency;
		if(string.IsNullOrEmpty(priceLabel))
		{
			priceLabel = ((PurchaseWithMarket)pro.PurchaseType).MarketItem.Price.ToString("0.00");
		}

		// These empty labels and spaces fill the column's rows so that it lines up with the left
		// column.
		GUILayout.Label(string.Empty);
		GUILayout.Space(10f*ratio);
		GUILayout.Label(string.Empty);
		GUILayout.Space(10f*ratio);
		GUILayout.Label(string.Empty);
		GUILayout.Space(10f*ratio);
		GUILayout.Label(string.Empty, Menu.Instance.emptyStyle, GUILayout.Height(57f));
		GUILayout.Space(10f*ratio);
	}

	void onMarketPurchase (
		PurchasableVirtualItem pvi, string payload, 
		Dictionary<string, string> extra)
	{
		// Runs for each completed market purchase. Each id check is independent and compares
		// against a literal id. An unknown id changes nothing but still triggers the save at the
		// end.
		PlayerDefinition playerDef = PreferencesManager.PlayerDefinition;
		if(pvi.ItemId == "coins_pack_1")
		{
			// Money amounts per pack: 50, 200, 500 and 2000.
			playerDef.money += 50f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "money_pack", country);
		}
		if(pvi.ItemId == "coins_pack_2")
		{
			playerDef.money += 200f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "money_pack", country);
		}
		if(pvi.ItemId == "coins_pack_3")
		{
			playerDef.money += 500f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "money_pack", country);
		}
		if(pvi.ItemId == "coins_pack_4")
		{
			playerDef.money += 2000f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "money_pack", country);
		}
		if(pvi.ItemId == "pro")
		{
			// Pro is a flag, so buying it again leaves it true with no further effect.
			playerDef.hasPro = true;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "pro", country);
		}
		if(pvi.ItemId == "gold_pack_1")
		{
			// Gold amounts per pack: 10, 40, 100 and 220.
			playerDef.gold += 10f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "gold_pack", country);
		}
		if(pvi.ItemId == "gold_pack_2")
		{
			playerDef.gold += 40f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "gold_pack", country);
		}
		if(pvi.ItemId == "gold_pack_3")
		{
			playerDef.gold += 100f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "gold_pack", country);
		}
		if(pvi.ItemId == "gold_pack_4")
		{
			playerDef.gold += 220f;
			InfinarioController.Instance.ReportBoughtVirtualItem(pvi.ItemId, "gold_pack", country);
		}
		// Saving here persists the new balance at once, without waiting for the player to leave
		// the screen.
		PreferencesManager.SavePlayerDefinition();
	}

	protected override void OnScreenLeave()
	{
		// The constructor subscribes each time a CoinsScreen is built. Without this line the old
		// handler would stay attached, and a later screen would add a second one, crediting one
		// purchase twice.
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
	}

	protected override void ActionsArea()
	{
		if(GUILayout.Button(i_back, Menu.Instance.greyButtonStyle, GUILayout.Width(57f*ratio), GUILayout.Height(57f*ratio)))
		{
			// Only tutorial stage 2 moves on to 3 when leaving through the back button, and other
			// stages are kept. The save happens before PreviousScreen so the change is stored.
			if(playerDef.menuTutorialStage == 2)
			{
				playerDef.menuTutorialStage = 3;
			}
			PreferencesManager.SavePlayerDefinition();
			PreviousScreen();
		}
	}

}

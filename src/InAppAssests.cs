using Soomla.Store;

/// <summary>
/// The store catalogue: the gold currency, its four packs and the pro upgrade. Each market
/// product id equals its item id. CoinsScreen credits the gold of a pack when the market pays.
/// </summary>
public class InAppAssests : IStoreAssets {

	private static readonly VirtualCurrency gold = new VirtualCurrency("Gold", "", "currency_gold");

	private static readonly VirtualCurrencyPack[] goldPacks = new VirtualCurrencyPack[] {
		new VirtualCurrencyPack("10 Gold", "", "gold_pack_1", 10, "currency_gold", new PurchaseWithMarket("gold_pack_1", 0.99)),
		new VirtualCurrencyPack("40 Gold", "", "gold_pack_2", 40, "currency_gold", new PurchaseWithMarket("gold_pack_2", 2.99)),
		new VirtualCurrencyPack("100 Gold", "", "gold_pack_3", 100, "currency_gold", new PurchaseWithMarket("gold_pack_3", 5.99)),
		new VirtualCurrencyPack("220 Gold", "", "gold_pack_4", 220, "currency_gold", new PurchaseWithMarket("gold_pack_4", 9.99))
	};

	// Bought once and kept: unlimited matches and no ads.
	private static readonly VirtualGood pro = new LifetimeVG("Pro", "Unlimited matches and no ads", "pro", new PurchaseWithMarket("pro", 1.99));

	public int GetVersion() {
		return 1;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] { gold };
	}

	/// <summary>
	/// The screens read the pro upgrade as Goods[0].
	/// </summary>
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] { pro };
	}

	/// <summary>
	/// CoinsScreen sorts these by amount and draws the first four.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return goldPacks;
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[0];
	}
}

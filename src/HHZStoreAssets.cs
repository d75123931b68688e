/*
 * Describes the store catalog passed to SoomlaStore.Initialize. It holds a single lifetime,
 * non-consumable no-ads good sold through the market, one general category, and no currencies or
 * currency packs.
 */
using System.Collections.Generic;
using Soomla.Store;

public class HHZStoreAssets : IStoreAssets {
	/// <summary>
	/// The category's item list is empty, so the no-ads good is not listed under it.
	/// </summary>
	private readonly VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"GENERAL", new List<string>()
	);

	// Nothing to do here...
	public int GetVersion() {
		return 0;
	}

    public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {NO_ADS_LTVG};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] {GENERAL_CATEGORY};
	}

    #region No Ads item based data

    private const string NO_ADS_PRODUCT_ID = "com.velbedex.hhz.removeads";
    private const string NO_ADS_ITEM_ID = "no_ads";

	/// <summary>
	/// Static so that HHZStoreManager can compare purchased item ids against its ItemId.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"Remove Ads",										// name
		"Enjoy an ad-free Zombie chomping experience by " +
        "removing ads (and supporting the developers!)",	// description
		NO_ADS_ITEM_ID,                                     // item id
		new PurchaseWithMarket(
			new MarketItem(
                NO_ADS_PRODUCT_ID,
				MarketItem.Consumable.NONCONSUMABLE,
				0.99) // 0.99$ is the price
		)
	);

    #endregion
}

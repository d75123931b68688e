/*
 * Wraps the Soomla store for the remove-ads purchase. Awake publishes this component as the
 * singleton, and Start attaches handlers to the store events and then initializes the store with
 * HHZStoreAssets. A no-ads purchase is recognised from a market purchase, an item purchase, or a
 * market refresh that shows a positive balance. Each of these sets the NO_ADS_PURCHASED player
 * flag and runs the one pending completion callback, which BuyItem and RestorePurchases share, so
 * a later call replaces an earlier one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Soomla.Store;
using CyraRix;

public class HHZStoreManager : MonoBehaviour {

    /// <summary>
    /// Null until Awake has run on the component.
    /// </summary>
    public static HHZStoreManager instance { get { return s_instance; } }
    private static HHZStoreManager s_instance = null;

    /// <summary>
    /// The single pending completion callback. It is cleared only when a buy or restore call throws
    /// or when a restore finishes, not after a no-ads purchase is handled.
    /// </summary>
    Action buyItemCompleteCallback = null;

    private void Awake() {
        s_instance = this;
    }

    /// <summary>
    /// Reads the local inventory balance, and the good counts as owned once that balance is above
    /// zero.
    /// </summary>
    public bool HasPurchsedItem(string itemId) {
        return StoreInventory.GetItemBalance(itemId) > 0;
    }

    /// <summary>
    /// The flag is written before the callback runs, so code in the callback that reads
    /// NO_ADS_PURCHASED sees true.
    /// </summary>
    private void HandleNoAdsPurchased() {
        PlayerData.SetBool(PlayerData.Keys.NO_ADS_PURCHASED, true);
        if (buyItemCompleteCallback != null) {
            buyItemCompleteCallback();
        }
    }

	// Use this for initialization
	void Start () {
        Debug.Log("HHZStoreManager - Initializing");
		// Set event-handlers
        StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		StoreEvents.OnMarketItemsRefreshFinished += onMarketItemRefreshFinished;

		// The handlers are attached above before the store is initialized, so they are already in
		// place for any events the store raises from then on.
		SoomlaStore.Initialize(new HHZStoreAssets());
	}

    /// <summary>
    /// Starts the in-app billing service in the background, and ExitStore stops it again.
    /// </summary>
    public void EnterStore() {
        SoomlaStore.StartIabServiceInBg();
    }

    public void ExitStore() {
        SoomlaStore.StopIabServiceInBg();
    }

    public void BuyItem(string itemId, Action completeCallback)
    {
        try
        {
            // Stored before the purchase starts so that the purchase event handlers can find it.
            buyItemCompleteCallback = completeCallback;
            // If the item is not a VirtualGood, the cast gives null and reading ItemId throws. Any
            // such exception lands in the catch, which logs it and drops the callback.
            VirtualGood good = StoreInfo.GetItemByItemId(itemId) as VirtualGood;
            StoreInventory.BuyItem(good.ItemId);
        }
        catch (Exception exception)
        {
            Debug.LogError("HHZStoreManager.BuyItem() Failed with exception: " + exception.Message);
            buyItemCompleteCallback = null;
        }
    }

    public void RestorePurchases(Action completeCallback)
    {
        try
        {
            // onRestoreTransactionsFinished runs this callback whether or not the restore
            // succeeded.
            buyItemCompleteCallback = completeCallback;
            SoomlaStore.RestoreTransactions();
        }
        catch (Exception exception)
        {
            Debug.LogError("HHZStoreManager.RestorePurchases() Failed with exception: " + exception.Message);
            buyItemCompleteCallback = null;
        }
    }

    private void onMarketItemRefreshFinished(List<MarketItem> marketItems) {
		Debug.Log("HHZStoreManager.onMarketItemRefreshFinished - " );
		// market items that were loaded from Google Play
		foreach (MarketItem mi in marketItems) {
			Debug.Log(String.Format(" - Item: {0}", mi.MarketTitle));
		}

        // Checks the local balance rather than the refreshed list, so an owned no-ads good sets
        // the flag and runs the callback after every refresh.
        if (instance.HasPurchsedItem(HHZStoreAssets.NO_ADS_LTVG.ItemId)) {
            Debug.Log("HHZStoreManager.onMarketItemRefreshFinished() - setting NO_ADS_PURCHASED");
            HandleNoAdsPurchased();
        }
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, String token, Dictionary<string,string> platformData) {
		Debug.Log("HHZStoreManager.onMarketPurchase - " + pvi.toJSONObject() + " - " + token);
		foreach(string key in platformData.Keys){
			Debug.Log("  - " + key + " = " + platformData[key]);
		}

        // Only the no-ads good is acted on, and any other item id is just logged. The analytics
        // event name ends with the item's display name.
        if (pvi.ItemId == HHZStoreAssets.NO_ADS_LTVG.ItemId) {
            Globals.analytics.logEvent("mainmenu.store.market.purchased." + pvi.Name);
            HandleNoAdsPurchased();
        }
	}

	public void onMarketRefund(PurchasableVirtualItem pvi) {
		Debug.Log("HHZStoreManager.onMarketRefund");
		// Item was refunded
	}

	public void onItemPurchased(PurchasableVirtualItem pvi, String token) {
		Debug.Log("HHZStoreManager.onItemPurchased - " + pvi.toJSONObject() + " - " + token);
        // If the thing we purchased was the NO_ADS item then mark ads as removed...
        if (pvi.ItemId == HHZStoreAssets.NO_ADS_LTVG.ItemId) {
            // Handled the same way as the market path, but with a separate analytics event name.
            Globals.analytics.logEvent("mainmenu.store.item.purchased." + pvi.Name);
            HandleNoAdsPurchased();
        }
	}

	public void onGoodEquipped(EquippableVG good){
		Debug.Log("HHZStoreManager.onGoodEquipped - " + good.toJSONObject());
	}
	
	public void onGoodUnequipped(EquippableVG good){
		Debug.Log("HHZStoreManager.onGoodUnequipped - " + good.toJSONObject());
	}

	public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade){
		Debug.Log("HHZStoreManager.onGoodUpgrade - " + good.toJSONObject() + " - " + currentUpgrade.toJSONObject());
	}

	public void onBillingSupported(){
		Debug.Log("HHZStoreManager.onBillingSupported");
	}

	public void onBillingNotSupported(){
		Debug.Log("HHZStoreManager.onBillingNotSupported");
	}

	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){
		Debug.Log("HHZStoreManager.onMarketPurchaseStarted - " + pvi.toJSONObject());
	}

	public void onItemPurchaseStarted(PurchasableVirtualItem pvi){
		Debug.Log("HHZStoreManager.onItemPurchaseStarted - " + pvi.toJSONObject());
	}
	
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
		Debug.Log("HHZStoreManager.onMarketPurchaseCancelled - ");
	}

	public void onUnexpectedErrorInStore(string message){
		Debug.Log("HHZStoreManager.onUnexpectedErrorInStore - " + message);
	}
	
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
		Debug.Log(String.Format("HHZStoreManager.onCurrencyBalanceChanged - {0} - {1} - {2}",
			virtualCurrency.toJSONObject(), balance, amountAdded));
	}
	
	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded){
		Debug.Log(String.Format("HHZStoreManager.onGoodBalanceChanged - {0} - {1} - {2}",
			good.toJSONObject(), balance, amountAdded));
	}

	public void onRestoreTransactionsStarted(){
		Debug.Log("HHZStoreManager.onRestoreTransactionsStarted");
	}
	
	public void onRestoreTransactionsFinished(bool success){
		Debug.Log("HHZStoreManager.onRestoreTransactionsFinished - " + success);
        // Runs the callback once whatever the value of success, then clears it so that a later
        // event cannot run it again.
        if (buyItemCompleteCallback != null) {
            buyItemCompleteCallback();
            buyItemCompleteCallback = null;
        }
	}

	public void onIabServiceStarted() {
		Debug.Log("HHZStoreManager.onIabServiceStarted");
	}

	public void onIabServiceStopped() {
		Debug.Log("HHZStoreManager.onIabServiceStopped");
	}
}

/*
 * Store state that shows the remove-ads good with its market text and price, and switches between
 * the buy and purchased views using the ad manager's flag. Buying and restoring both report back
 * through HandlePurchaseComplete, which hides the banner ad and returns to the main menu. Entering
 * and leaving wrap the store manager's session in EnterStore and ExitStore.
 */
using Soomla.Store;
using UnityEngine;

public class StoreState : CyraRix.BaseGameState {
    public StoreScreen storeScreen;

    public override void Enter(object val) {
        CyraRix.Globals.screenManager.TransitionToScreen(storeScreen);

        HHZStoreManager.instance.EnterStore();
        UpdatePurchasableDisplay();

        
        // Update the display to have the correct text for the market value
        Debug.Log("StoreState.Enter() - Updating store item");
        var good = StoreInfo.GetItemByItemId(HHZStoreAssets.NO_ADS_LTVG.ItemId) as VirtualGood;

        if (good != null) {
            Soomla.Store.MarketItem mi = (good.PurchaseType as PurchaseWithMarket).MarketItem;
            string description = good.Description;
            // Market-supplied text is used only when it is non-empty; otherwise the catalog
            // description and name stay.
            if (mi.MarketDescription.Length > 0) {
                description = mi.MarketDescription;
            }

            string title = good.Name;
            if (mi.MarketTitle.Length > 0) {
                title = mi.MarketTitle;
            }
	
            // The price uses two decimals, so a price of 1.5 is shown as (1.50) after the title.
            storeScreen.marketTitle.text = string.Format("{0} ({1})", title, mi.Price.ToString("0.00"));
            storeScreen.marketDesc.text = description;
            Debug.Log("StoreState.Enter() - UPDATED Item text and description: " + mi.toJSONObject().ToString());
        } else {
            Debug.Log("StoreState.Enter() - FAILED TO FIND ITEM WITH ID: " + HHZStoreAssets.NO_ADS_LTVG.ItemId);
        }
    }

    public override void UpdateState(float deltaTime) {
    }

    public override void Exit() {
        HHZStoreManager.instance.ExitStore();
    }

    private void UpdatePurchasableDisplay() {
        // While ads are still shown the buy view appears; otherwise the purchased view does, and
        // only one of the two is active at a time.
        bool showPurchase = CyraRix.Globals.adManager.shouldShowAds;
        storeScreen.buyDisplay.SetActive(showPurchase);
        storeScreen.purchasedDisplay.SetActive(!showPurchase);
    }

    public void OpenMenu() {
        CyraRix.Globals.stateManager.TransitionToState(typeof(MainMenuState), null);
    }

    public void BuyRemoveAds() {
        CyraRix.Globals.analytics.logEvent("mainmenu.store.market.buying." + HHZStoreAssets.NO_ADS_LTVG.Name);
        HHZStoreManager.instance.BuyItem(HHZStoreAssets.NO_ADS_LTVG.ItemId, HandlePurchaseComplete);
    }

    public void HandlePurchaseComplete() {
        CyraRix.Globals.adManager.HideAd();
        OpenMenu();
    }

    public void RestorePurchases() {
        CyraRix.Globals.analytics.logEvent("mainmenu.store.market.restore");
        HHZStoreManager.instance.RestorePurchases(HandlePurchaseComplete);
    }

}

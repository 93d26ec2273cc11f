/*
 * Builds the fixed catalogue of store items keyed by item category: three non-consumable unlocks
 * and three consumable currency packs, all priced in real money. GCStoreManager registers each
 * real-money item with Unity IAP under skuBaseString plus the category name. It strips that prefix
 * again to map store product ids back to categories through Enum.Parse.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class StoreInventory : Dictionary<ItemCategory, StoreItem> {
    /// <summary>
    /// Prefix shared by every store product id. Changing it changes which products are requested
    /// from the store and how purchased ids are parsed back into categories.
    /// </summary>
    public static string skuBaseString = "com.norvoro.stickmanbasketballshootout.";

    public StoreInventory() {
        LoggingUtils.Log ("StoreInventory StoreInventory()");

        // Remove ads
        StoreItem storeItem 					    = new StoreItem();
        // Keys come from productKey, so a repeated category would make Dictionary.Add throw.
        storeItem.itemCoreData.productKey			= ItemCategory.remove_ads;
        storeItem.itemCoreData.itemName				= "Remove Ads";
        // Non-consumable unlocks are the items saveGameState persists as 1/0 flags in PlayerPrefs.
        storeItem.itemCoreData.productType          = ProductType.NonConsumable;
        storeItem.priceType						    = PriceType.RealMoney;
        this.Add(storeItem.itemCoreData.productKey, storeItem);

        // Hard Core Levels
        storeItem 									= new StoreItem();
        storeItem.itemCoreData.productKey			= ItemCategory.hard_levels;
        storeItem.itemCoreData.itemName				= "Unlock Hard Levels";
        storeItem.itemCoreData.productType          = ProductType.NonConsumable;
        storeItem.priceType							= PriceType.RealMoney;
        this.Add(storeItem.itemCoreData.productKey, storeItem);

        // Insane Levels
        storeItem 									= new StoreItem();
        storeItem.itemCoreData.productKey			= ItemCategory.insane_levels;
        storeItem.itemCoreData.itemName				= "Unlock Insane Levels";
        storeItem.itemCoreData.productType          = ProductType.NonConsumable;
        storeItem.priceType							= PriceType.RealMoney;
        this.Add(storeItem.itemCoreData.productKey, storeItem);

        // Shiny Things
        storeItem 									= new StoreItem();
        storeItem.itemCoreData.productKey			= ItemCategory.pileofdiamonds_con;
        // These names show only until updateStoreInventory replaces them with the store's
        // localized titles.
        storeItem.itemCoreData.itemName				= "Crossover";
        // Consumable packs can be bought repeatedly, and each purchase adds currency through
        // bumpShinyThingsAfterPurchase.
        storeItem.itemCoreData.productType          = ProductType.Consumable;
        storeItem.priceType							= PriceType.RealMoney;
        this.Add(storeItem.itemCoreData.productKey, storeItem);

        storeItem 									= new StoreItem();
        storeItem.itemCoreData.productKey			= ItemCategory.bagofdiamonds_con;
        storeItem.itemCoreData.itemName				= "Power-Up";
        storeItem.itemCoreData.productType          = ProductType.Consumable;
        storeItem.priceType							= PriceType.RealMoney;
        this.Add(storeItem.itemCoreData.productKey, storeItem);

        storeItem 									= new StoreItem();
        storeItem.itemCoreData.productKey			= ItemCategory.chestofdiamonds_con;
        storeItem.itemCoreData.itemName				= "Slam Dunk";
        storeItem.itemCoreData.productType          = ProductType.Consumable;
        storeItem.priceType							= PriceType.RealMoney;
        this.Add(storeItem.itemCoreData.productKey, storeItem);
    }
}

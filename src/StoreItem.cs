/*
 * Defines a store entry as a persistable core plus runtime pricing. Price and currency code start
 * as empty and "N/A" until updateStoreInventory fills them from store metadata.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class PersistableStoreItem {
	public string itemName						 = string.Empty;
	public string itemDescription			     = string.Empty;
	public string itemImage 					 = string.Empty;

	public ItemCategory productKey;
	public ProductType productType;
}

public class StoreItem {
	public string				  price				 = string.Empty;
	public string           	  currency_code		 = "N/A";
	public PriceType              priceType;
	public PersistableStoreItem   itemCoreData;
	/// <summary>
	/// Extra categories also marked as purchased when this item is bought; empty by default.
	/// </summary>
	public List<ItemCategory> 	  comprisesOf		 = new List<ItemCategory>();
	public Dictionary<string,string>  skuMap;

	public StoreItem() {
		itemCoreData = new PersistableStoreItem();
	}
}

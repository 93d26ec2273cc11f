using System;
using System.Collections.Generic;

/// <summary>
/// The player's saved data that GameStateManager keeps: the launch count and which store items
/// have been bought.
/// </summary>
public class MasterGameData
{
    public int launch_count;
    public Dictionary<ItemCategory, bool> purchasedItemsList = new Dictionary<ItemCategory, bool>();

    public MasterGameData()
    {
        // Every item is listed, unbought, so GameStateManager can save before anything is loaded.
        foreach (ItemCategory item in Enum.GetValues(typeof(ItemCategory)))
        {
            purchasedItemsList[item] = false;
        }
    }

    public void itemPurchased(ItemCategory item)
    {
        purchasedItemsList[item] = true;
    }

    public bool isPurchased(ItemCategory item)
    {
        return purchasedItemsList[item];
    }

    public bool isAnyItemBought()
    {
        return purchasedItemsList.ContainsValue(true);
    }
}

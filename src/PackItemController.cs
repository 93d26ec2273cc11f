/*
 * Shows one pack tile in a locked or unlocked state by comparing starsToUnlock with the player's
 * total stars. A locked pack whose storeId is not none shows a purchase button priced from its
 * store item, and Update watches for that purchase to unlock the tile once. Clicking an unlocked
 * tile records toMenu's name as the active child menu and swaps fromMenu for toMenu, whose
 * PackController then selects the pack. Unlocked tiles show earned stars against three per level
 * in the pack.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
using System.Xml.Serialization;

public class PackItemController : MonoBehaviour
{
    public GameObject lockIcon;
    public GameObject toMenu;
    public GameObject fromMenu;
    public int starsToUnlock;
    public Text lockText;
    public GameObject unlockButton;
    public Text unlockButtonText;
    public ItemCategory storeId;
    public GameObject starsEarnedContainer;
    public Text starsEarnedText;
    /// <summary>
    /// Set at Start by the star check and cleared in Update when the purchase is detected; onClick
    /// branches on it.
    /// </summary>
    private bool isLocked = false;
    /// <summary>
    /// Ensures the unlock changes in Update run only once after the purchase is detected.
    /// </summary>
    private bool updateHandled = false;
    /// <summary>
    /// When starsToUnlock equals this value, the lock icon and lock text are not shown even though
    /// the pack stays locked.
    /// </summary>
    private int outOfBounds = 9999;

    void Start()
    {
        // A total equal to starsToUnlock unlocks the pack; only a strictly larger requirement
        // locks it.
        if (starsToUnlock > LevelManager.instance.getTotalStarsEarned())
        {
            if (starsToUnlock != outOfBounds)
            {
                lockIcon.gameObject.SetActive(true);
                lockText.gameObject.SetActive(true);
            }
            Debug.Log("Store Id:" + storeId);
            if (storeId != ItemCategory.none)
            {
                // A purchasable pack shows both routes to unlock, and the button shows the store
                // item's price.
                lockText.text = "Earn " + starsToUnlock.ToString() + " stars \n OR";
                unlockButton.gameObject.SetActive(true);
                StoreItem storeItem = GCStoreManager.instance.getStoreItem(storeId);
                unlockButtonText.text = storeItem.price;
            }
            else
            {
                if (starsToUnlock != outOfBounds)
                {
                    lockText.text = starsToUnlock.ToString() + " stars to Unlock";
                }
            }

            isLocked = true;
        }
        else
        {
            starsEarnedContainer.gameObject.SetActive(true);
            int packNumber = toMenu.GetComponent<PackController>().packNumber;
            int howManyEarned = LevelManager.instance.getTotalStarsEarnedInPack(packNumber);
            // Each level can give at most three stars. Example: a pack of 20 levels with 35 stars
            // earned shows 35/60.
            int totalToEarn = LevelManager.instance.getMaxLevelNumberInPack(packNumber)*3;
            starsEarnedText.text = howManyEarned.ToString() + "/" + totalToEarn.ToString();
            starsEarnedText.gameObject.SetActive(true);
        }
    }

    public void onClick()
    {
        if (isLocked == false)
        {
            GameStateManager.instance.setActiveChildMenu(toMenu.gameObject.name);
            fromMenu.gameObject.SetActive(false);
            toMenu.gameObject.SetActive(true);
        }
        else if (isLocked == true && storeId != ItemCategory.none)
        {
            GCStoreManager.instance.PurchaseProduct(storeId.ToString());
        }
    }

    private void Update()
    {
        if (storeId != ItemCategory.none)
        {
            // A detected purchase unlocks the tile in place and fills the same star count that
            // Start shows for unlocked packs.
            if (GameStateManager.instance.data.isPurchased(storeId) && updateHandled == false)
            {
                updateHandled = true;
                isLocked = false;
                lockIcon.gameObject.SetActive(false);
                lockText.gameObject.SetActive(false);
                unlockButton.gameObject.SetActive(false);
                starsEarnedContainer.gameObject.SetActive(true);
                int packNumber = toMenu.GetComponent<PackController>().packNumber;
                int howManyEarned = LevelManager.instance.getTotalStarsEarnedInPack(packNumber);
                int totalToEarn = LevelManager.instance.getMaxLevelNumberInPack(packNumber)*3;
                starsEarnedText.text = howManyEarned.ToString() + "/" + totalToEarn.ToString();
                starsEarnedText.gameObject.SetActive(true);
            }
            else
            {
                StoreItem storeItem = GCStoreManager.instance.getStoreItem(storeId);
                // Until the purchase is detected, a non-empty price overwrites the button label
                // every frame, while an empty price leaves the previous text.
                if (storeId != ItemCategory.none && storeItem.price != string.Empty)
                {
                    unlockButtonText.text = storeItem.price;
                }
            }
        }
    }
}

/*
 * Wires store UI buttons to purchases: Start hides the remove-ads button unless
 * GameStateManager.canShowAds is true and fills the pack descriptions from AppSettings amounts,
 * button handlers ask GCStoreManager to buy a product or show a rewarded ad whose callback grants
 * shiny things, and Update copies each pack's store price into its label once that price is no
 * longer empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseHandler : MonoBehaviour
{
    public GameObject shinyOptions;

    public Text shinyPrice1;
    public Text shinyDescription1;
    /// <summary>
    /// Becomes true once its price label has been filled, so Update stops writing it; price2Set and
    /// price3Set do the same for the other two labels.
    /// </summary>
    bool price1Set = false;

    public Text shinyPrice2;
    public Text shinyDescription2;
    bool price2Set = false;

    public Text shinyPrice3;
    public Text shinyDescription3;
    bool price3Set = false;

    public bool isRemoveAdsButton;

    // Start is called before the first frame update
    void Start()
    {
        // Only an instance marked as the remove-ads button changes its own visibility; other
        // instances stay as placed.
        if (isRemoveAdsButton)
        {
            if (GameStateManager.instance.canShowAds())
            {
                transform.gameObject.SetActive(true);
            }
            else
            {
                transform.gameObject.SetActive(false);
            }
        }

        // Description labels are optional; a null one is skipped.
        if (shinyDescription1 != null)
        {
            shinyDescription1.text = AppSettings.kPileOfShinyThings + " Shiny Things";
        }

        if (shinyDescription2 != null)
        {
            shinyDescription2.text = AppSettings.kBagOfShinyThings + " Shiny Things";
        }

        if (shinyDescription3 != null)
        {
            shinyDescription3.text = AppSettings.kChestOfShinyThings + " Super Shiny Things";
        }
    }

    public void OnRemoveAds()
    {
        // Products are named by the ItemCategory enum value turned into a string.
        GCStoreManager.instance.PurchaseProduct(ItemCategory.remove_ads.ToString());
    }

    //Shiny Purchases
    public void OnPileOfDiamonds()
    {
        GCStoreManager.instance.PurchaseProduct(ItemCategory.pileofdiamonds_con.ToString());
    }

    public void OnBagOfDiamonds()
    {
        GCStoreManager.instance.PurchaseProduct(ItemCategory.bagofdiamonds_con.ToString());
    }

    public void OnChestOfDiamonds()
    {
        GCStoreManager.instance.PurchaseProduct(ItemCategory.chestofdiamonds_con.ToString());
    }

    /// <summary>
    /// Passed to the rewarded ad as its callback; grants shiny things under the rewardedvideo
    /// category.
    /// </summary>
    public void RewardHandler()
    {
        Debug.Log("PurchaseController: RewardHandler");
        GameStateManager.instance.bumpShinyThingsAfterPurchase(ItemCategory.rewardedvideo);
    }

    public void OnGiveMeSomeFreeDiamonds()
    {
        AdvertisementManager.instance.showRewardedInterstitial(RewardHandler);
    }

    public void OnShowShinyOptions()
    {
        shinyOptions.gameObject.SetActive(true);

        if (shinyOptions.GetComponent<Animator>() != null)
        {
            shinyOptions.GetComponent<Animator>().SetTrigger("startAnim");
        }

    }

    public void OnCloseShinyOptions()
    {
        shinyOptions.gameObject.SetActive(false);

        if (shinyOptions.GetComponent<Animator>() != null)
        {
            shinyOptions.GetComponent<Animator>().SetTrigger("endAnim");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Prices can arrive after Start, so each frame checks whether the store item's price is
        // non-empty; each label is written only once.
        if(shinyPrice1 != null && GCStoreManager.instance.getStoreItem(ItemCategory.pileofdiamonds_con).price != string.Empty && !price1Set)
        {
            shinyPrice1.text = GCStoreManager.instance.getStoreItem(ItemCategory.pileofdiamonds_con).price;
            price1Set = true;
        }

        if (shinyPrice2 != null && GCStoreManager.instance.getStoreItem(ItemCategory.bagofdiamonds_con).price != string.Empty && !price2Set)
        {
            shinyPrice2.text = GCStoreManager.instance.getStoreItem(ItemCategory.bagofdiamonds_con).price;
            price2Set = true;
        }

        if (shinyPrice3 != null && GCStoreManager.instance.getStoreItem(ItemCategory.chestofdiamonds_con).price != string.Empty && !price3Set)
        {
            shinyPrice3.text = GCStoreManager.instance.getStoreItem(ItemCategory.chestofdiamonds_con).price;
            price3Set = true;
        }
    }
}

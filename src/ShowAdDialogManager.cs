/*
 * Either shows an interstitial ad or starts the remove_ads purchase, then dismisses and destroys
 * the dialog. The purchase passes the enum name as the product id, without the SKU prefix.
 */
using UnityEngine;

public class ShowAdDialogManager : MonoBehaviour
{
	public ShowAdDialogManager()
    {

    }

	public void OnShowAds()
	{
        AdvertisementManager.instance.showInterstitial();
        this.cleanup();
	}

	public void OnHideAds()
	{
        GCStoreManager.instance.PurchaseProduct(ItemCategory.remove_ads.ToString());
        this.cleanup();
	}

    void cleanup () {
        this.gameObject.GetComponent<Animator>().SetTrigger("PopOut");
        Destroy(this.gameObject);
    }
}

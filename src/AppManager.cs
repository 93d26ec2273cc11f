/*
 * Declares enums naming item categories, such as ad removal, level packs and diamond bundles, and
 * price types.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public enum ItemCategory
{
    none,remove_ads,hard_levels,insane_levels,pileofdiamonds_con,bagofdiamonds_con,chestofdiamonds_con,rewardedvideo
}

public enum PriceType
{
		Normal,Premium,RealMoney
}

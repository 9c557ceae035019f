/*
 * Shows interstitials and rewarded videos by walking the network orders from ReaderXMLController
 * and stopping at the first network with an ad ready. An interstitial considers only the entries
 * whose AdNumber equals the requested chain and skips everything after a Remove Ads purchase; a
 * video considers every entry. Rewards from any network go through give_Reward to the static
 * videocomplete subscribers.
 */
using System;
using UnityEngine;

/// <summary>
/// Picks the network for an interstitial or rewarded video from the orders in
/// ReaderXMLController, and hands every network's reward on through videocomplete.
/// </summary>
public class MainAdsManagerController : MonoBehaviour
{
    public static MainAdsManagerController instance;

    /// <summary>
    /// The event is static, so subscribers outlive scenes and this object. removeall_rewardevent
    /// drops every one of them.
    /// </summary>
    public static event EventHandler videocomplete;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }

    void Start()
    {
        // Adscaller must already exist in the scene, since its Awake runs before this Start.
        Adscaller.instance.RequestVideo();
    }

    public void give_Reward()
    {
        Debug.Log("Reward video completed");
        // With no subscribers, a completed video only logs.
        if (videocomplete != null)
        {
            videocomplete(this, EventArgs.Empty);
        }
    }

    public void removeall_rewardevent()
    {
        videocomplete = null;
    }

    public void show_AD_Inster_NOW(int chain)
    {
        if (ReaderXMLController.instance.Ads_Purchase) return;
        // Entries are tried in list order. For example, with the order admob, unity and only unity
        // ready, unity shows.
        foreach (AdOrderData data in ReaderXMLController.instance.interstitial_AdOrder.order_list.ad_list)
        {
            if (data.AdNumber == chain && show_interstitial(data.AdOrderName))
            {
                Debug.Log("Interstitial shown by " + data.AdOrderName + " in chain " + chain);
                return;
            }
        }
        Debug.Log("No interstitial ready in chain " + chain);
    }

    // Also after Remove Ads: the handlers keep rewarded video then.
    public void show_AD_Video()
    {
        foreach (AdOrderData data in ReaderXMLController.instance.video_AdOrder.order_list.ad_list)
        {
            if (show_video(data.AdOrderName))
            {
                Debug.Log("Rewarded video shown by " + data.AdOrderName);
                return;
            }
        }
        Debug.Log("No rewarded video ready");
    }

    // Shows the network's ad when ready, then has it load the next (AdMob and StartApp do that themselves).
    bool show_interstitial(string network)
    {
        // Names match case-sensitively. An unknown name, or a network that is not ready, returns
        // false so the walk tries the next entry.
        if (network == "admob" && Adscaller.instance.checkisinterstitial)
        {
            Adscaller.instance.show_AdmobInsterstitial();
        }
        else if (network == "chartboost" && AdsChartboostController.instance.is_AvailableInstertitial())
        {
            AdsChartboostController.instance.show_instertitial();
            AdsChartboostController.instance.load_instertital();
        }
        else if (network == "unity" && UnityAdsEventHandler.instance.is_interestitialAD_Available())
        {
            UnityAdsEventHandler.instance.show_Interst_Ad();
        }
        else if (network == "applovin" && AdsApplovinEventHandler.instance.is_AvailableInstertitial())
        {
            AdsApplovinEventHandler.instance.ShowInterstitial();
            AdsApplovinEventHandler.instance.requestInterstitial();
        }
        else if (network == "ironsource" && IronSource.Agent.isInterstitialReady())
        {
            Ads_IrnSHandler.instance.show_instertitial();
            Ads_IrnSHandler.instance.load_instertital();
        }
        else if (network == "adcolony" && AdColonyAdsEventHandler.instance.is_Available_interst)
        {
            AdColonyAdsEventHandler.instance.PlayAd();
            AdColonyAdsEventHandler.instance.RequestAd();
        }
        else if (network == "startapp" && StartAppEventHandler.instance.is_Available_Interest)
        {
            StartAppEventHandler.instance.show_Interestad();
        }
        else
        {
            return false;
        }
        return true;
    }

    // The same for rewarded video.
    bool show_video(string network)
    {
        // The rules match show_interstitial, except that "startapp" always falls through to false.
        if (network == "admob" && Adscaller.instance.checkisvideo)
        {
            Adscaller.instance.show_AdmobVideo();
        }
        else if (network == "chartboost" && AdsChartboostController.instance.is_Chartboost_VideoAvailable())
        {
            AdsChartboostController.instance.show_rewardedvideo();
            AdsChartboostController.instance.load_rewardedvideo();
        }
        else if (network == "unity" && UnityAdsEventHandler.instance.is_VideoAD_Available())
        {
            UnityAdsEventHandler.instance.show_RewardVideo_Ad();
        }
        else if (network == "applovin" && AdsApplovinEventHandler.instance.is_AvailablerewardedVideo())
        {
            AdsApplovinEventHandler.instance.ShowRewardedInterstitial();
            AdsApplovinEventHandler.instance.requestRewardedInsterstitial();
        }
        else if (network == "ironsource" && IronSource.Agent.isRewardedVideoAvailable())
        {
            Ads_IrnSHandler.instance.show_rewardedvideo();
            Ads_IrnSHandler.instance.load_rewardedvideo();
        }
        else if (network == "adcolony" && AdColonyAdsEventHandler.instance.is_Available_video)
        {
            AdColonyAdsEventHandler.instance.Play_VideoAd();
            AdColonyAdsEventHandler.instance.Adcolony_Videoads();
        }
        else
        {
            // StartApp has no public rewarded video show.
            return false;
        }
        return true;
    }
}

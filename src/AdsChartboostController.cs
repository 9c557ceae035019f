/*
 * Wraps the Chartboost SDK for its default location only. It sets the SDK up at startup and keeps
 * a rewarded video cached, plus an interstitial unless Ads_Purchase is set. Each ad is shown only
 * when one is ready, and a finished rewarded video is passed to MainAdsManagerController as a
 * reward.
 */
using UnityEngine;

public class AdsChartboostController : MonoBehaviour
{

    public static AdsChartboostController instance;

    void Awake()
    {
        // Awake dereferences ReaderXMLController.instance for the app and signature IDs, so that
        // controller must have set its instance before this Awake runs.
        instance = this;
        DontDestroyOnLoad(instance);
        ChartboostSDK.Chartboost.CreateWithAppId(ReaderXMLController.instance.CBAppId, ReaderXMLController.instance.CBSignId);
    }
    void Start()
    {

        ChartboostSDK.Chartboost.setAutoCacheAds(true);
        SetupCBEvent();
        load_rewardedvideo();
        // With Ads_Purchase set, only the rewarded video is cached and the interstitial is
        // skipped.
        if(ReaderXMLController.instance.Ads_Purchase)return;
        load_instertital();
    }


    void SetupCBEvent()
    {
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    void OnDisable()
    {
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    /// <summary>
    /// The location and reward amount are ignored, so every completion grants the same reward
    /// through the shared manager.
    /// </summary>
    void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
    {
        MainAdsManagerController.instance.give_Reward();
    }


    public void load_instertital()
    {
        if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }

    /// <summary>
    /// This does nothing when no interstitial is cached and gives the caller no signal;
    /// is_AvailableInstertitial tells whether one is ready.
    /// </summary>
    public void show_instertitial()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }

    public void load_rewardedvideo()
    {
        if (!ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
        }
    }

    public void show_rewardedvideo()
    {
        if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
        }
    }

    public bool is_AvailableInstertitial()
    {
       return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default);
    }
    public bool is_Chartboost_VideoAvailable()
    {
       return ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default);
    }

}

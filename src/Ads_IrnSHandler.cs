/*
 * Initialises IronSource with the key from ReaderXMLController in Awake. Unless Ads_Purchase is
 * set, it loads an interstitial there and a bottom banner in Start. A loaded banner sets
 * isbanneravailable and hides the AppLovin banner, and this banner stays hidden until showbanner
 * or a later loadbanner displays it. A failed load clears the flag and shows the AppLovin banner
 * instead. Finished rewarded videos call MainAdsManagerController.give_Reward.
 */
using UnityEngine;

public class Ads_IrnSHandler : MonoBehaviour
{
    public static Ads_IrnSHandler instance;
    /// <summary>
    /// Set true only by the banner-loaded event and false by a failed load; decides whether
    /// loadbanner loads or displays.
    /// </summary>
    private bool isbanneravailable;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
        IronSource.Agent.init(ReaderXMLController.instance.IronSKey);


        if (ReaderXMLController.instance.Ads_Purchase)
        {
            return;
        }
        IronSource.Agent.loadInterstitial();
    }

    private void Start()
    {
        // Start runs once, so the handlers are attached once here and removed in OnDisable.
        SetupIRsEvent();

        if (ReaderXMLController.instance.Ads_Purchase)
        {
            return;
        }
        loadbanner();
    }



    public void loadbanner()
    {
        if (!isbanneravailable)
        {
            IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
        }
        else
        {
            // Needs AdsApplovinEventHandler and Adscaller instances; the other two networks'
            // banners are hidden first so only this one shows.
            AdsApplovinEventHandler.instance.hidebanner();
            Adscaller.instance.hide_admob_smartbanner();
            IronSource.Agent.displayBanner();
        }
    }

    public void hidebanner()
    {
        IronSource.Agent.hideBanner();
    }

    public void showbanner()
    {
        if (isbanneravailable)
        {
            IronSource.Agent.displayBanner();
        }
    }

    private void SetupIRsEvent()
    {
        IronSourceEvents.onRewardedVideoAdEndedEvent += didCompleteRewardedVideo;
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;

    }
    private void OnDisable()
    {
        IronSourceEvents.onRewardedVideoAdEndedEvent -= didCompleteRewardedVideo;
        IronSourceEvents.onBannerAdLoadedEvent -= BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent -= BannerAdLoadFailedEvent;
    }



    void BannerAdLoadedEvent() {
        AdsApplovinEventHandler.instance.hidebanner();
        isbanneravailable = true;
        hidebanner();
    }



    void BannerAdLoadFailedEvent(IronSourceError error)
    {
        isbanneravailable = false;
        AdsApplovinEventHandler.instance.showBanner();
    }

    void didCompleteRewardedVideo()
    {
        MainAdsManagerController.instance.give_Reward();
    }

    public void load_instertital()
    {
        // Loads only when no interstitial is ready, so a ready one is not requested again.
        if (!IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.loadInterstitial();
        }
    }


    public void show_instertitial()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
    }

    public void load_rewardedvideo()
    {
        if (!IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.loadInterstitial();

        }
    }


    public void show_rewardedvideo()
    {
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
    }


}

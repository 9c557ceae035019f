/*
 * Keeps one persistent AdMob controller that owns a top smart banner, a bottom-left medium
 * rectangle, an interstitial and the rewarded video, all in static fields. Request methods create
 * or reuse each ad and attach its callbacks. Load callbacks set checkisbanner, checkisrectangle,
 * checkisinterstitial and checkisvideo, and the banner and rectangle show methods check these.
 * checkingbanad and checkingrecad stop a second banner or rectangle request while one is pending.
 * Screen entry points pass an index to MainAdsManagerController.show_AD_Inster_NOW. Banner display
 * is shared with the FB_BannerEventHandler, AdsApplovinEventHandler and Ads_IrnSHandler instances.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class Adscaller : MonoBehaviour
{

    public static BannerView bannerView;
    public static BannerView bannerRec;
    public static InterstitialAd interstitial;
    public static RewardBasedVideoAd rewardedvideo;
    public static Adscaller instance;
    public bool checkisbanner { get; set; }
    public bool checkisrectangle { get; set; }
    public bool checkisinterstitial { get; set; }
    public bool checkisvideo { get; set; }
    public int count_intertitialAttempt { get; set; }
    /// <summary>
    /// Cycles through 0, 1 and 2 across calls to on_pause_AD, and only that method changes it.
    /// </summary>
    int pausecount = 0;
    /// <summary>
    /// Each is true while a rectangle or banner request is pending, and is cleared by the matching
    /// loaded or failed callback.
    /// </summary>
    bool checkingrecad, checkingbanad;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance.gameObject);
        // The rectangle is requested here, before Start. The request method does its own
        // Ads_Purchase check and skips when a purchase is recorded.
        request_admob_mediumrectangle();
    }
    void Start()
    {
        // Start clears the loaded flags and the attempt count. Only then does it stop for
        // Ads_Purchase, so a purchased game begins with every flag false.
        checkisinterstitial = false;
        checkisbanner = false;
        checkisrectangle = false;
        count_intertitialAttempt = 0;
        if(ReaderXMLController.instance.Ads_Purchase)return;
        startupadscaller();
        RequestInterstitial();
    }



    void request_firstadscaller()
    {
        checkisinterstitial = false;
        count_intertitialAttempt = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            // StartApp's splash is shown only on Android. This method also resets the interstitial
            // state, which RequestInterstitial does not do.
            StartApp.StartAppWrapper.showSplash();
        }
    }
    

    public void request_admob_mediumrectangle()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            if (Application.platform == RuntimePlatform.Android)
            {
                // A rectangle that has already loaded is shown instead of requested again. A
                // pending request makes this return, so only one is in flight.
                if (!checkisrectangle)
                {
                    string adrequest = ReaderXMLController.instance.AdmobRec;
                    if(checkingrecad)return;
                    if(bannerRec!=null)
                    bannerRec.Destroy();
                    checkingrecad = true;
                    bannerRec = new BannerView(adrequest, AdSize.MediumRectangle, AdPosition.BottomLeft);
                    bannerRec.OnAdLoaded += HandleAdLoadedRec;
                    bannerRec.OnAdFailedToLoad += HandleAdFailedToLoadRec;
                    AdRequest request = new AdRequest.Builder().Build();
                    bannerRec.LoadAd(request);
                }
                else
                {
                    show_admob_mediumrectangle();
                }
            }
        
    }

    public void show_admob_mediumrectangle()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            // Nothing is shown until HandleAdLoadedRec has set checkisrectangle.
            if (Application.platform == RuntimePlatform.Android && checkisrectangle)
            {
                bannerRec.Show();
            }
        
    }
    public void hide_admob_mediumrectangle()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            if (Application.platform == RuntimePlatform.Android)
            {
                // Unlike show, this makes no check of checkisrectangle, so it relies on bannerRec
                // already having been created.
                bannerRec.Hide();
            }
        
    }
    public void request_admob_smartbanner()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (!checkisbanner)
                {
                    string adrequest = ReaderXMLController.instance.Admobbanner;
                    if(checkingbanad)return;
                    if(bannerView!=null)
                        bannerView.Destroy();
                    checkingbanad = true;
                    bannerView = new BannerView(adrequest, AdSize.SmartBanner, AdPosition.Top);
                    bannerView.OnAdLoaded += HandleAdLoaded;
                    bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
                    // HandleAdOpened is attached to OnAdLoaded, so its log line appears when the
                    // banner loads.
                    bannerView.OnAdLoaded += HandleAdOpened;
                    bannerView.OnAdClosed += HandleAdClosed;
                    bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
                    AdRequest request = new AdRequest.Builder().Build();
                    bannerView.LoadAd(request);
                }
                else
                {
                    show_admob_smartbanner();
                }
            }
        
    }

    public void RequestInterstitial()
    {
        // The previous interstitial is destroyed before a fresh one replaces it. This method is
        // not limited by platform or Ads_Purchase.
        if(interstitial!=null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(ReaderXMLController.instance.AdmobInter);
        {
            interstitial.OnAdLoaded += HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening += HandleInterstitialOpened;
            interstitial.OnAdClosed += HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the interstitial with the request.
            interstitial.LoadAd(request);
        }
    }

    public void RequestVideo()
    {
        // Handlers go on the singleton once; a second set would pay each reward again.
        if (rewardedvideo != RewardBasedVideoAd.Instance)
        {
            rewardedvideo = RewardBasedVideoAd.Instance;
            rewardedvideo.OnAdLoaded += HandleVideoLoaded;
            rewardedvideo.OnAdFailedToLoad += HandleVideoFailedToLoad;
            rewardedvideo.OnAdOpening += HandleVideoOpened;
            rewardedvideo.OnAdClosed += HandleVideoClosed;
            rewardedvideo.OnAdRewarded += HandleRewardedAd;
            rewardedvideo.OnAdLeavingApplication += HandleVideoLeftApplication;
        }
        {
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the rewarded video with the request.
            rewardedvideo.LoadAd(request, ReaderXMLController.instance.AdmobVideo);
        }
    }

    public void show_AdmobVideo()
    {
        // No readiness check is made here; checkisvideo records whether a video has loaded.
        rewardedvideo.Show();
    }
    public void show_AdmobInsterstitial()
    {
        interstitial.Show();
    }


    public void show_admob_smartbanner()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            if (Application.platform == RuntimePlatform.Android && checkisbanner)
            {
                // The other banner sources are hidden first, so only the AdMob banner is on
                // screen.
                AdsApplovinEventHandler.instance.hidebanner();
                Ads_IrnSHandler.instance.hidebanner();
                bannerView.Show();
            }
        
    }

    public void hide_admob_smartbanner()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            if (Application.platform == RuntimePlatform.Android && checkisbanner)
            {
                bannerView.Hide();
            }
        
    }

    public void show_smartbanner()
    {
        if(ReaderXMLController.instance.Ads_Purchase)return;
            if (Application.platform == RuntimePlatform.Android )
            {
                // The startup banner comes from FB_BannerEventHandler, and it is loaded only when
                // that handler reports no banner on.
                if (!FB_BannerEventHandler.instance.is_baner_on)
                {
                    FB_BannerEventHandler.instance.load_Banner();
                }
            }
        
    }

    public void hide_smartbanner()
    {
        // Clears all four banner sources in turn. Unlike most methods here, it has no Ads_Purchase
        // check.
        FB_BannerEventHandler.instance.ondestroy_Banner();
        hide_admob_smartbanner();
        AdsApplovinEventHandler.instance.hidebanner();
        Ads_IrnSHandler.instance.hidebanner();
    }

    public void startupadscaller()
    {

        if(Application.platform == RuntimePlatform.Android)
        {
            instance.show_smartbanner();
        }
    }

    //################### CALLING ADS ON DIFFERENT READY STATES #####################

    public void on_pause_AD()
    {
        // A set checkFull flag means the full-screen ad is skipped for that screen; the other
        // entry points below follow the same rule.
        if(ReaderXMLController.instance.checkFull_Pause)return;
       {
            if (Application.platform == RuntimePlatform.Android)
            {

                {
                    // Example: four pauses in a row pass index 0, 1, 2, then 0 again, because the
                    // third call resets the counter.
                    if (pausecount == 0)
                    {
                        MainAdsManagerController.instance.show_AD_Inster_NOW(0);
                        pausecount++;
                    }
                    else if (pausecount == 1)
                    {
                        MainAdsManagerController.instance.show_AD_Inster_NOW(1);
                        pausecount++;
                    }
                    else if (pausecount == 2)
                    {
                        MainAdsManagerController.instance.show_AD_Inster_NOW(2);
                        pausecount = 0;
                    }

                }
            }
        }
    }

    public void on_fail_sucess_commercial_AD()
    {
        if(ReaderXMLController.instance.checkFull_SuccessFail)return;
       {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Success and fail screens always pass index 1, level selection 0 and exit 2.
                MainAdsManagerController.instance.show_AD_Inster_NOW(1);
            }
        }
    }
    public void on_levelselection()
    {
        if(ReaderXMLController.instance.checkFull_LevelMain)return;
       {
            if (Application.platform == RuntimePlatform.Android)
            {
                MainAdsManagerController.instance.show_AD_Inster_NOW(0);
            }
        }
    }

    public void on_exit_AD()
    {
        if(ReaderXMLController.instance.checkFull_Exit)return;
         {
             if (Application.platform == RuntimePlatform.Android)
             {
                 MainAdsManagerController.instance.show_AD_Inster_NOW(2);
             }
         }
    }


    #region Banner callback handlers

    void HandleAdLoaded(object sender, EventArgs args)
    {
        // Once the AdMob banner has loaded, the other banner sources are hidden and any new
        // request is allowed again.
        AdsApplovinEventHandler.instance.hidebanner();
        Ads_IrnSHandler.instance.hidebanner();
        checkisbanner = true;
        checkingbanad = false;
        Debug.Log("HandleAdLoaded event received.");
    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        checkisbanner = false;
        checkingbanad = false;
        // On failure, Ads_IrnSHandler is asked to load its banner in place of AdMob's.
        Ads_IrnSHandler.instance.loadbanner();
        Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosing event received");
    }

    void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }

    void HandleAdLoadedRec(object sender, EventArgs args)
    {
        checkisrectangle = true;
        // The rectangle is hidden as soon as it loads, so it appears only when
        // show_admob_mediumrectangle is called.
        hide_admob_mediumrectangle();
        checkingrecad = false;
        Debug.Log("HandleAdLoaded event received.");
    }

    void HandleAdFailedToLoadRec(object sender, AdFailedToLoadEventArgs args)
    {
        checkisrectangle = false;
               checkingrecad = false;
     Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    #endregion

    #region Interstitial callback handlers

    void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        checkisinterstitial = true;
        // A successful load resets the count, so each later failure streak gets its own retry.
        count_intertitialAttempt = 0;
        Debug.Log("HandleInterstitialLoaded admob event received.");
    }

    void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        checkisinterstitial = false;
        count_intertitialAttempt++;
        // Example: the first failure makes the count 1, which is below 2, so one retry is made. A
        // second failure makes it 2 and requests stop until the next RequestInterstitial.
        if(count_intertitialAttempt<2)
        RequestInterstitial();
        Debug.Log("HandleInterstitialFailedToLoad admob event received with message: " + args.Message);
    }

    void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened admob event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialClosing admob event received");
    }

    void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        // Once an interstitial closes, the next one is requested so another is ready for the
        // following show.
        RequestInterstitial();

        Debug.Log("HandleInterstitialClosed admob event received");
    }

    void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication admob event received");
    }

    #endregion

    #region Video ads callbacks

    void HandleVideoLoaded(object sender, System.EventArgs args)
    {
        checkisvideo = true;
        Debug.Log("HandleVideoLoaded admob event received.");
    }

    void HandleVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        checkisvideo = false;
        Debug.Log("HandleVideoFailedToLoad admob event received with message: " + args.Message);
    }

    void HandleVideoOpened(object sender, System.EventArgs args)
    {
        // The next video is requested as soon as one opens, so a new one loads while the current
        // one plays.
        RequestVideo();
        Debug.Log("HandleVideoOpened admob event received");
    }

    void HandleVideoClosing(object sender, System.EventArgs args)
    {
        Debug.Log("HandleVideoClosing admob event received");
    }

    void HandleVideoClosed(object sender, System.EventArgs args)
    {
        Debug.Log("HandleVideoClosed admob event received");
    }

    void HandleVideoLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("HandleVideoLeftApplication admob event received");
    }
     void HandleRewardedAd(object sender, System.EventArgs args)
    {
        // The reward goes through the same MainAdsManagerController.give_Reward path that the
        // Chartboost controller uses.
        MainAdsManagerController.instance.give_Reward();
    }

    #endregion
}

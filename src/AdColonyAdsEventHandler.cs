/*
 * On Android only, configures the AdColony SDK with the app id and two zone ids read from
 * ReaderXMLController and registers event handlers. It then requests a video ad and, unless
 * Ads_Purchase is set, an interstitial. Every handler routes its event by comparing the zone id
 * with the two configured ids. A filled request stores the ad and raises that zone's availability
 * flag, while expiry, close or a failed request lowers it. PlayAd and Play_VideoAd show the stored
 * ad for their zone when one exists.
 */
using UnityEngine;
using AdColony;

public class AdColonyAdsEventHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component, whose object is then kept across scene
    /// loads.
    /// </summary>
    public static AdColonyAdsEventHandler instance;

    /// <summary>
    /// Last ad filled for the interstitial zone; nothing clears it after close or expiry, so PlayAd
    /// can still pass it to ShowAd while is_Available_interst is false.
    /// </summary>
    private AdColony.InterstitialAd _ad;
    private AdColony.InterstitialAd video_ad;

    private static System.Action<string, bool, string, int> hc;


    public bool is_Available_interst
    {
        get; set;
    }

    public bool is_Available_video
    {
        get; set;
    }


    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }

    void Start()
    {
        is_Available_interst = false;
        is_Available_video = false;

        // On other platforms nothing is configured, so both flags stay false and no ad is ever
        // stored.
        if (Application.platform == RuntimePlatform.Android)
        {
            var options = new AppOptions();
            options.UserId = "foo";
            options.GdprRequired = true;
            options.GdprConsentString = "1";


            string[] zoneids = new string[] { ReaderXMLController.instance.AdcolonyId, ReaderXMLController.instance.AdcolonyIdVideo };
            AdColony.Ads.Configure(ReaderXMLController.instance.Adcolony_AppId, options, zoneids);
            RegisterForAdsCallbacks();

            Adcolony_Videoads();

            // The video request is made before this check, so a set Ads_Purchase skips only the
            // interstitial.
            if (ReaderXMLController.instance.Ads_Purchase)
            {
                return;
            }
            RequestAd();
        }
    }

    void RegisterForAdsCallbacks()
    {
        AdColony.Ads.OnRequestInterstitial += ad =>
        {
            Debug.Log("adcolony ad SIMPLE onreqinst");
            // An ad from any other zone matches neither branch and is ignored.
            if (ad.ZoneId == ReaderXMLController.instance.AdcolonyId)
            {
                is_Available_interst = true;
                _ad = ad;
            }else if (ad.ZoneId == ReaderXMLController.instance.AdcolonyIdVideo)
            {
                is_Available_video = true;
                video_ad = ad;
            }
            
        };
        AdColony.Ads.OnExpiring += ad =>
        {
            if (ad.ZoneId == ReaderXMLController.instance.AdcolonyId)
            {
                is_Available_interst = false;
            }
            else if (ad.ZoneId == ReaderXMLController.instance.AdcolonyIdVideo)
            {
                is_Available_video = false;
            }
        };
        AdColony.Ads.OnClosed += ad =>
        {
            if (ad.ZoneId == ReaderXMLController.instance.AdcolonyId)
            {
                is_Available_interst = false;
            }
            else if (ad.ZoneId == ReaderXMLController.instance.AdcolonyIdVideo)
            {
                is_Available_video = false;
            }
        };

        AdColony.Ads.OnRequestInterstitialFailedWithZone += (zoneId) =>
        {
            Debug.Log("AdColony.Ads.OnRequestInterstitialFailedWithZone called, zone: " +
                zoneId);
            if (zoneId == ReaderXMLController.instance.AdcolonyId)
            {
                is_Available_interst = false;
            }
            else if (zoneId == ReaderXMLController.instance.AdcolonyIdVideo)
            {
                is_Available_video = false;
            }
        };

        // Only a reward with the success flag calls give_Reward. Zone and amount are not checked.
        AdColony.Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount)
         =>
        {
            Debug.Log("Reward granted to user");
            if (success)
                MainAdsManagerController.instance.give_Reward();
        };
    }

    public void RequestAd()
    {
        // No AdOptions are passed here, unlike the video request, which turns the pre and post
        // popups off.
        AdColony.Ads.RequestInterstitialAd(ReaderXMLController.instance.AdcolonyId, null);
    }

    public void PlayAd()
    {
        if (_ad != null)
        {
            Debug.Log("adc ad is persent");
            AdColony.Ads.ShowAd(_ad);
        }
    }

    public void Play_VideoAd()
    {
        if (video_ad != null)
        {
            Debug.Log("adc ad is persent");
            AdColony.Ads.ShowAd(video_ad);
        }
    }

    public void Adcolony_Videoads()
    {
        AdColony.AdOptions adOptions = new AdColony.AdOptions();

        adOptions.ShowPrePopup = false;
        adOptions.ShowPostPopup = false;

        AdColony.Ads.RequestInterstitialAd(ReaderXMLController.instance.AdcolonyIdVideo, adOptions);
    }


}

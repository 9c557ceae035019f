/*
 * Initialises the AppLovin SDK with the key from ReaderXMLController and preloads ads: a rewarded
 * interstitial always, and a plain interstitial only when Ads_Purchase is not set. Other
 * components call its thin wrappers to show, hide, load or check readiness.
 * onAppLovinEventReceived reacts to string events: an approved reward calls
 * MainAdsManagerController.give_Reward, and closing an interstitial or rewarded ad preloads the
 * next one.
 */
using UnityEngine;

public class AdsApplovinEventHandler : MonoBehaviour
{
    public static AdsApplovinEventHandler instance;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
        // Runs in Awake, so ReaderXMLController.instance must already be set and its key read; the
        // SDK itself is initialised in Start.
        AppLovin.SetSdkKey(ReaderXMLController.instance.ApplovinKey);

    }

    // Start is called before the first frame update
    void Start()
    {
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener("MainMenu");
        AppLovin.SetHasUserConsent("true");
        AppLovin.SetRewardedVideoUsername("demo_user");

        AppLovin.LoadRewardedInterstitial(null);

        if (ReaderXMLController.instance.Ads_Purchase)
        {
            return;
        }
        AppLovin.PreloadInterstitial(null);
    }

    public void showBanner()
    {

        AppLovin.HideAd();
        AppLovin.ShowAd(-40000f, -40000f);
    }

    public void hidebanner()
    {
        AppLovin.HideAd();
    }

    public void ShowInterstitial()
    {
        AppLovin.ShowInterstitial();
    }

    public void requestInterstitial()
    {
        AppLovin.PreloadInterstitial(null);
    }

    public void requestRewardedInsterstitial()
    {
        AppLovin.LoadRewardedInterstitial(null);
    }

    public bool is_AvailablerewardedVideo()
    {
        return AppLovin.IsIncentInterstitialReady(null);
    }


    public bool is_AvailableInstertitial()
    {
        return AppLovin.HasPreloadedInterstitial(null);
    }



    public void ShowRewardedInterstitial()
    {
        AppLovin.ShowRewardedInterstitial();
    }



    void onAppLovinEventReceived(string ev)
    {
        // Other REWARD-prefixed events are ignored; only the exact approved text grants the
        // reward.
        if (ev.StartsWith("REWARD"))
        {
            if (ev.Equals("REWARDAPPROVEDINFO"))
            {
                MainAdsManagerController.instance.give_Reward();
            }
        }
        else if (ev.Equals("HIDDENINTER"))
        {
            Debug.Log("interstiital closed. preload the interstitial");
            AppLovin.PreloadInterstitial(null);
        }
        else if (ev.Equals("HIDDENREWARDED"))
        {
            Debug.Log("rewarded video closed. Preload the next video");
            AppLovin.LoadRewardedInterstitial(null);
        }
    }
}

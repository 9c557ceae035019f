/*
 * Keeps one persistent StartApp handler that, on Android and unless ReaderXMLController reports
 * Ads_Purchase, loads an automatic ad and a rewarded video when it starts. The nested listener
 * classes reach the handler only through the static instance, setting its availability flags when
 * a load succeeds or fails. A failed load is retried while its attempt counter is below 2, and a
 * success resets that counter. Showing the automatic ad at once requests the next one, so a fresh
 * ad is loading after each show.
 */
using UnityEngine;
using StartApp;

public class StartAppEventHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, before any load is requested in Start, so the listener callbacks always
    /// find a handler; a later handler's Awake would replace it.
    /// </summary>
    public static StartAppEventHandler instance;
    private StartAppWrapper.AdEventListener adEventListener;
    private StartAppWrapper.AdDisplayListener adDisplayListener;
    public bool is_Available_Interest { get; set; }
    public bool is_Available_RewardVideo { get; set; }
    public bool is_Complete_Video { get; set; }
    public int count_InterestAttempt { get; set; }
    /// <summary>
    /// The setter is private, but the nested video listener can still change it because nested
    /// types may reach private members.
    /// </summary>
    private int count_VideoAttempt { get; set; }
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }
    void Start()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // One automatic-ad listener is kept and reused for every load, whereas
            // request_rewardvideo builds a new video listener for each load.
            adEventListener = new AdEventListenerImplementation();
            adDisplayListener = new AdDisplayListenerImplementation();
            count_InterestAttempt = 0;
            count_VideoAttempt = 0;
            is_Available_Interest = false;
            is_Available_RewardVideo = false;
            is_Complete_Video = false;
            // With Ads_Purchase set, nothing is requested, so both availability flags stay false.
            if (ReaderXMLController.instance.Ads_Purchase)
            {
                return;
            }
            request_interest();
            request_rewardvideo();
        }
    }

    public class AdEventListenerImplementation : StartAppWrapper.AdEventListener
    {
        public void onReceiveAd()
        {
            StartAppEventHandler.instance.is_Available_Interest = true;
            StartAppEventHandler.instance.count_InterestAttempt = 0;
            Debug.Log("Ad startappreceived");
        }

        public void onFailedToReceiveAd()
        {
            StartAppEventHandler.instance.is_Available_Interest = false;
            // Starting from 0, failures retry at counts 0 and 1 (raising it to 1 and 2), and the
            // failure at count 2 stops, giving three loads in all.
            if (StartAppEventHandler.instance.count_InterestAttempt < 2)
            {
                StartAppEventHandler.instance.count_InterestAttempt++;
                StartAppEventHandler.instance.request_interest();
            }

            Debug.Log("Ad startappfailed to receive");
        }
    }

    public void request_interest()
    {
        StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
    }

    public class AdEventListenerVideoImplementation : StartAppWrapper.AdEventListener
    {
        public void onReceiveAd()
        {
            StartAppEventHandler.instance.is_Available_RewardVideo = true;
            StartAppEventHandler.instance.count_VideoAttempt = 0;
            // Each newly loaded video clears the completion flag, so an earlier completion does
            // not carry over.
            StartAppEventHandler.instance.is_Complete_Video = false;
            Debug.Log("Ad Videoreceived");
        }

        public void onFailedToReceiveAd()
        {
            StartAppEventHandler.instance.is_Available_RewardVideo = false;
            if (StartAppEventHandler.instance.count_VideoAttempt < 2)
            {
                StartAppEventHandler.instance.count_VideoAttempt++;
                StartAppEventHandler.instance.request_rewardvideo();
            }
            Debug.Log("Ad failed to receive Video");
        }
    }

    public void request_rewardvideo()
    {
        StartAppWrapper.loadAd(StartAppWrapper.AdMode.REWARDED_VIDEO, new AdEventListenerVideoImplementation());
    }

    public void show_Interestad()
    {
        StartAppWrapper.showAd(adDisplayListener);
        // Zeroing the counter before the new request gives it its own set of two retries.
        count_InterestAttempt = 0;
        request_interest();
    }

    /// <summary>
    /// Despite its name, this only requests a new rewarded video and shows nothing.
    /// </summary>
    private void show_InterestVideoad()
    {
        request_rewardvideo();
    }

    public class AdDisplayListenerImplementation : StartAppWrapper.AdDisplayListener
    {
        public void adHidden()
        {
            Debug.Log("Ad startappInstHidden");
        }

        public void adDisplayed()
        {
            Debug.Log("Ad startappInstDisplayed");
        }

        public void adClicked()
        {
            Debug.Log("Ad startappInstClicked");
        }
    }

    public class AdDisplayVideoListenerImplementation : StartAppWrapper.AdDisplayListener
    {
        public void adHidden()
        {
            Debug.Log("Ad VideoHidden");
        }

        public void adDisplayed()
        {
            Debug.Log("Ad VideoDisplayed");
        }

        public void adClicked()
        {
            Debug.Log("Ad VideoClicked");
        }
    }

    public class VideoListenerImplementation : StartAppWrapper.VideoListener
    {
        /// <summary>
        /// Hands the reward to MainAdsManagerController rather than setting is_Complete_Video here.
        /// </summary>
        public void onVideoCompleted()
        {
            Debug.Log("Rewarded Video Completed");
            MainAdsManagerController.instance.give_Reward();
        }
    }
}

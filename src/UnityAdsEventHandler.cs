/*
 * Keeps one persistent handler that initializes Unity Ads on Android when the platform supports
 * it, with the game id taken from ReaderXMLController. It shows ads from two placements, "video"
 * and "rewardedVideo". Its show methods and availability checks rest on Advertisement.IsReady, so
 * asking to show an unready placement does nothing and brings no callback. Only a Finished result
 * from the rewarded placement calls give_Reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsEventHandler : MonoBehaviour
{
    public static UnityAdsEventHandler instance;

    public bool is_Complete_Video { get; set; }


    void Awake()
    {
        // Assigned before Start, so other code can reach the handler early; DontDestroyOnLoad
        // keeps it across scene loads.
        instance = this;
        DontDestroyOnLoad(instance);
    }
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            is_Complete_Video = false;
            if (Advertisement.isSupported)
            {
                // The second argument turns on test mode, in a development build only.
                Advertisement.Initialize(ReaderXMLController.instance.UnityId, Debug.isDebugBuild);
            }
        }
    }

    /// <summary>
    /// Results from this placement are only logged and never grant a reward.
    /// </summary>
    public void show_Interst_Ad()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video", new ShowOptions
            {
                resultCallback = AdResult_Interst
            });
        }
    }

    public void show_RewardVideo_Ad()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = AdResult_Video
            });
        }
    }

    public bool is_interestitialAD_Available()
    {
        if (Advertisement.IsReady("video"))
        {
            return true;
        }
        return false;
    }

    public bool is_VideoAD_Available()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        return false;
    }



    private void AdResult_Interst(ShowResult showResult)
    {
        switch (showResult)
        {
            case ShowResult.Failed:
                Debug.Log("Ad unityInterstFailed");
                break;
            case ShowResult.Finished:
                Debug.Log("Ad unityInterstFinished");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad unityInterstSkipped");
                break;
        }
    }

    private void AdResult_Video (ShowResult showResult)
    {
        switch (showResult)
        {
            case ShowResult.Failed:
                Debug.Log("Ad VideoFailed");
                break;
            // Only a finished view rewards; a skipped or failed video gives nothing.
            case ShowResult.Finished:
                Debug.Log("Ad VideoFinished");
                MainAdsManagerController.instance.give_Reward();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad VideoSkipped");
                break;
        }
    }
}

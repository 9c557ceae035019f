// Stand-in for the AppLovin SDK (static class AppLovin): loads succeed with a non-empty sdk key; events go as SendMessage("onAppLovinEventReceived", event) to the listener object.
using UnityEngine;

public static class AppLovin
{
    static string sdkKey, listenerName;
    static bool interLoaded, rewardedLoaded;
    public static bool IsBannerShowing { get; private set; }

    public static void SetSdkKey(string key) => sdkKey = key;
    /// <summary>
    /// Empty here, so consent and the SDK start have no effect; the real call starts the AppLovin
    /// SDK.
    /// </summary>
    public static void InitializeSdk() { }
    public static void SetUnityAdListener(string gameObjectName) => listenerName = gameObjectName;
    public static void SetHasUserConsent(string consent) { }
    public static void SetRewardedVideoUsername(string username) { }

    static bool HasKey => !string.IsNullOrEmpty(sdkKey);

    static void Send(string ev)
    {
        if (string.IsNullOrEmpty(listenerName)) return;
        GameObject target = GameObject.Find(listenerName);
        if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
    }

    /// <summary>
    /// The result is sent at once, inside this call, with no network request; the real SDK sends it
    /// later, once a fetch ends.
    /// </summary>
    public static void PreloadInterstitial(string zoneId) { interLoaded = HasKey; Send(HasKey ? "LOADEDINTER" : "LOADINTERFAILED"); }
    public static void LoadRewardedInterstitial(string zoneId) { rewardedLoaded = HasKey; Send(HasKey ? "LOADEDREWARDED" : "LOADREWARDEDFAILED"); }
    public static bool HasPreloadedInterstitial(string zoneId) => interLoaded;
    public static bool IsIncentInterstitialReady(string zoneId) => rewardedLoaded;

    public static void ShowInterstitial()
    {
        if (!interLoaded) return;
        interLoaded = false;
        Debug.Log("AppLovin interstitial shown: " + sdkKey);
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedLoaded) return;
        rewardedLoaded = false;
        Debug.Log("AppLovin rewarded video shown: " + sdkKey);
        Send("DISPLAYEDREWARDED");
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    // The banner loads and shows at once when the sdk key is set.
    public static void ShowAd(float x, float y)
    {
        if (!HasKey || IsBannerShowing) return;
        IsBannerShowing = true;
        Debug.Log("AppLovin banner shown: " + sdkKey);
    }

    public static void HideAd() => IsBannerShowing = false;

    internal static void Reset() { sdkKey = listenerName = null; interLoaded = rewardedLoaded = IsBannerShowing = false; }
}

// Stand-in for the ironSource SDK (IronSource.Agent, IronSourceEvents): after init with a non-empty key ads load at once and load again by themselves after a show.
using System;
using UnityEngine;

public class IronSourceError
{
    public int Code { get; }
    public string Description { get; }
    public IronSourceError(int code, string description) { Code = code; Description = description; }
    public override string ToString() => Code + " : " + Description;
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition { TOP, BOTTOM }

public class IronSource
{
    static IronSource agent;
    public static IronSource Agent => agent ?? (agent = new IronSource());

    string appKey;
    bool interstitialReady, bannerLoaded;
    public bool IsInitialized { get; private set; }
    public bool IsBannerShowing { get; private set; }

    public void init(string key) { appKey = key; IsInitialized = !string.IsNullOrEmpty(key); }

    /// <summary>
    /// Ready at once here, with no ready event; the real SDK fetches the interstitial and reports
    /// later.
    /// </summary>
    public void loadInterstitial() => interstitialReady = IsInitialized;
    public bool isInterstitialReady() => interstitialReady;

    public void showInterstitial()
    {
        if (!interstitialReady) return;
        Debug.Log("IronSource interstitial shown: " + appKey);
        // The stub reloads by itself after a show; with the real SDK the app must call
        // loadInterstitial again.
        loadInterstitial();
    }

    // Rewarded video loads again by itself, so it is available whenever initialised.
    public bool isRewardedVideoAvailable() => IsInitialized;

    public void showRewardedVideo()
    {
        if (!IsInitialized) return;
        Debug.Log("IronSource rewarded video shown: " + appKey);
        // Only the ended event is raised here; the real SDK also has its own rewarded event.
        IronSourceEvents.RaiseRewardedShown();
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        bannerLoaded = IsInitialized;
        if (!bannerLoaded) { IronSourceEvents.RaiseBannerFailed(new IronSourceError(508, "Init not done (empty app key)")); return; }
        displayBanner();
        IronSourceEvents.RaiseBannerLoaded();
    }

    public void displayBanner()
    {
        if (!bannerLoaded || IsBannerShowing) return;
        IsBannerShowing = true;
        Debug.Log("IronSource banner shown: " + appKey);
    }

    public void hideBanner() => IsBannerShowing = false;

    internal static void Reset() { agent = null; IronSourceEvents.Reset(); }
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdEndedEvent, onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;

    internal static void RaiseRewardedShown() => onRewardedVideoAdEndedEvent?.Invoke();
    internal static void RaiseBannerLoaded() => onBannerAdLoadedEvent?.Invoke();
    internal static void RaiseBannerFailed(IronSourceError e) => onBannerAdLoadFailedEvent?.Invoke(e);

    internal static void Reset()
    {
        onRewardedVideoAdEndedEvent = onBannerAdLoadedEvent = null;
        onBannerAdLoadFailedEvent = null;
    }
}

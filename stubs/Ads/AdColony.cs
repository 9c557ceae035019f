// Stand-in for the AdColony SDK (namespace AdColony): zones are requested and shown at once; only an ad requested with AdOptions (the video zone) gives a reward.
using System;
using UnityEngine;

namespace AdColony;

public class AppOptions { public string UserId; public bool GdprRequired; public string GdprConsentString; }
public class AdOptions { public bool ShowPrePopup, ShowPostPopup; }

public class InterstitialAd
{
    public string ZoneId { get; internal set; }
    public bool Rewarded { get; internal set; }
    public bool Shown { get; internal set; }
}

public static class Ads
{
    public static event Action<InterstitialAd> OnRequestInterstitial, OnClosed, OnExpiring;
    public static event Action<string> OnRequestInterstitialFailedWithZone;
    public static event Action<string, bool, string, int> OnRewardGranted;
    public static string AppId { get; private set; }
    // The success flag of the next reward (a test may set false, as for a skipped video); ShowAd puts it back to true.
    public static bool nextRewardSuccess = true;

    public static void Configure(string appId, AppOptions options, string[] zoneIds) => AppId = appId;

    // Succeeds once configured with an app id, for a non-empty zone.
    public static void RequestInterstitialAd(string zoneId, AdOptions options)
    {
        if (string.IsNullOrEmpty(AppId) || string.IsNullOrEmpty(zoneId)) OnRequestInterstitialFailedWithZone?.Invoke(zoneId);
        else OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId, Rewarded = options != null });
    }

    public static void ShowAd(InterstitialAd ad)
    {
        if (ad == null || ad.Shown) return;
        ad.Shown = true;
        Debug.Log("AdColony " + (ad.Rewarded ? "video" : "interstitial") + " shown: " + ad.ZoneId);
        if (ad.Rewarded) OnRewardGranted?.Invoke(ad.ZoneId, nextRewardSuccess, "reward", 1);
        nextRewardSuccess = true;
        OnClosed?.Invoke(ad);
    }

    internal static void Reset()
    {
        OnRequestInterstitial = OnClosed = OnExpiring = null;
        OnRequestInterstitialFailedWithZone = null;
        OnRewardGranted = null;
        AppId = null;
        nextRewardSuccess = true;
    }
}

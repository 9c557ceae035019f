// Stand-in for the Chartboost SDK (ChartboostSDK): caches succeed with a non-empty app id and signature; with auto cache on, a shown ad caches again by itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK;

public class CBLocation
{
    public static readonly CBLocation Default = new CBLocation("Default");
    readonly string name;
    CBLocation(string name) { this.name = name; }
    public override string ToString() => name;
}

public static class Chartboost
{
    public static event Action<CBLocation, int> didCompleteRewardedVideo;
    static string appId, appSignature;
    static bool autoCache;
    static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();

    public static void CreateWithAppId(string id, string signature) { appId = id; appSignature = signature; }
    public static void setAutoCacheAds(bool value) => autoCache = value;

    static bool CanCache => !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature);

    /// <summary>
    /// Caching here finishes at once and raises no event; the real SDK fetches the ad over the
    /// network and reports later.
    /// </summary>
    public static void cacheInterstitial(CBLocation location) { if (CanCache) interstitials.Add(location); }
    public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location);
    public static void cacheRewardedVideo(CBLocation location) { if (CanCache) videos.Add(location); }
    public static bool hasRewardedVideo(CBLocation location) => videos.Contains(location);

    public static void showInterstitial(CBLocation location)
    {
        if (!interstitials.Remove(location)) return;
        Debug.Log("Chartboost interstitial shown: " + location);
        if (autoCache) cacheInterstitial(location);
    }

    public static void showRewardedVideo(CBLocation location)
    {
        if (!videos.Remove(location)) return;
        Debug.Log("Chartboost rewarded video shown: " + location);
        // The reward is fixed at 1 here; the real amount is the one set for the app on
        // Chartboost's side.
        didCompleteRewardedVideo?.Invoke(location, 1);
        if (autoCache) cacheRewardedVideo(location);
    }

    internal static void Reset()
    {
        didCompleteRewardedVideo = null;
        appId = appSignature = null;
        autoCache = false;
        interstitials.Clear();
        videos.Clear();
    }
}

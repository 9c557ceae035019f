// Stand-in for the AdMob SDK (GoogleMobileAds.Api): banners, interstitials and the rewarded video singleton; a load completes in the next frame, a show at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api;

public class AdRequest { public class Builder { public AdRequest Build() => new AdRequest(); } }

public class AdSize
{
    public static readonly AdSize SmartBanner = new AdSize("SmartBanner"), MediumRectangle = new AdSize("MediumRectangle");
    readonly string name;
    AdSize(string name) { this.name = name; }
    public override string ToString() => name;
}

public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

// What the AdMob ads here share: id, loaded state, events. A load's result comes in the next frame, as the
// plugin hands it to Unity later (Adscaller requests in Awake and resets its flags in Start).
public abstract class AdMobAd
{
    public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public string AdUnitId { get; protected set; }
    public bool IsDestroyed { get; protected set; }
    protected bool loaded;

    public bool IsLoaded() => loaded;

    protected void Load(string id)
    {
        AdUnitId = id;
        loaded = false;
        AdMobFrames.Later(() =>
        {
            if (IsDestroyed) return;
            loaded = !string.IsNullOrEmpty(id);
            if (loaded) { Loaded(); OnAdLoaded?.Invoke(this, EventArgs.Empty); }
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: empty ad unit id" });
        });
    }

    protected virtual void Loaded() { }

    // A loaded full-screen ad shows once: opening, the reward if any, closed.
    protected void ShowOnce(string kind, Action reward)
    {
        if (!loaded) return;
        loaded = false;
        Debug.Log("AdMob " + kind + " shown: " + AdUnitId);
        OnAdOpening?.Invoke(this, EventArgs.Empty);
        reward?.Invoke();
        OnAdClosed?.Invoke(this, EventArgs.Empty);
    }
}

// Raises the pending load results in the next frame's Update.
public sealed class AdMobFrames : MonoBehaviour
{
    static AdMobFrames runner;
    static readonly List<Action> pending = new List<Action>();

    internal static void Later(Action result)
    {
        if (!runner)
        {
            var go = new GameObject("[AdMob]");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<AdMobFrames>();
        }
        pending.Add(result);
    }

    void Update()
    {
        var now = pending.ToList();
        pending.Clear();
        foreach (var result in now) result();
    }

    internal static void Reset() { pending.Clear(); runner = null; }
}

public class BannerView : AdMobAd
{
    public AdSize Size { get; }
    public AdPosition Position { get; }
    public bool IsShowing { get; private set; }

    public BannerView(string adUnitId, AdSize size, AdPosition position) { AdUnitId = adUnitId; Size = size; Position = position; }

    public void LoadAd(AdRequest request)
    {
        IsShowing = false;
        if (!IsDestroyed) Load(AdUnitId);
    }

    // A loaded banner is on screen before its loaded event reaches the game.
    protected override void Loaded() => Show();

    public void Show()
    {
        if (!loaded || IsDestroyed || IsShowing) return;
        IsShowing = true;
        Debug.Log("AdMob banner (" + Size + ") shown: " + AdUnitId);
    }

    public void Hide() => IsShowing = false;
    public void Destroy() { IsShowing = loaded = false; IsDestroyed = true; }
}

public class InterstitialAd : AdMobAd
{
    public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }
    public void LoadAd(AdRequest request) => Load(AdUnitId);
    public void Show() => ShowOnce("interstitial", null);
    public void Destroy() { loaded = false; IsDestroyed = true; }
}

public class RewardBasedVideoAd : AdMobAd
{
    public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
    public event EventHandler<EventArgs> OnAdRewarded;
    RewardBasedVideoAd() { }

    public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);
    public void Show() => ShowOnce("rewarded video", () => OnAdRewarded?.Invoke(this, EventArgs.Empty));

    internal static void Reset() { Instance = new RewardBasedVideoAd(); AdMobFrames.Reset(); }
}

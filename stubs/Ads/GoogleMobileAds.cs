// Stand-in for the AdMob SDK (GoogleMobileAds.Api): banners, interstitials and the rewarded video singleton; loads and shows happen at once.
using System;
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

// What the AdMob ads here share: id, loaded state, events.
public abstract class AdMobAd
{
    public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public string AdUnitId { get; protected set; }
    protected bool loaded;

    public bool IsLoaded() => loaded;

    protected void Load(string id)
    {
        AdUnitId = id;
        loaded = !string.IsNullOrEmpty(id);
        if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
        else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: empty ad unit id" });
    }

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

public class BannerView : AdMobAd
{
    public AdSize Size { get; }
    public AdPosition Position { get; }
    public bool IsShowing { get; private set; }
    public bool IsDestroyed { get; private set; }

    public BannerView(string adUnitId, AdSize size, AdPosition position) { AdUnitId = adUnitId; Size = size; Position = position; }

    public void LoadAd(AdRequest request)
    {
        if (IsDestroyed) return;
        IsShowing = false;
        Load(AdUnitId);
        if (loaded) Show();
    }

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
    public void Destroy() => loaded = false;
}

public class RewardBasedVideoAd : AdMobAd
{
    public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
    public event EventHandler<EventArgs> OnAdRewarded;
    RewardBasedVideoAd() { }

    public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);
    public void Show() => ShowOnce("rewarded video", () => OnAdRewarded?.Invoke(this, EventArgs.Empty));

    internal static void Reset() => Instance = new RewardBasedVideoAd();
}

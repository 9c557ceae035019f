// Stand-in for Facebook Audience Network (AudienceNetwork): native ads and banners load at once from a non-empty placement id; native texts come from the id.
using System;
using UnityEngine;

namespace AudienceNetwork;

public delegate void FBNativeAdBridgeCallback();
public delegate void FBNativeAdBridgeErrorCallback(string error);

public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }
public enum AdPosition { CUSTOM, TOP, BOTTOM }

public class NativeAd : IDisposable
{
    public FBNativeAdBridgeCallback NativeAdDidLoad, NativeAdDidDownloadMedia, NativeAdWillLogImpression, NativeAdDidClick;
    public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError;
    public string PlacementId { get; }
    public bool IsValid { get; private set; } = true;
    public string AdvertiserName { get; private set; }
    public string SocialContext { get; private set; }
    public string Body { get; private set; }
    public string SponsoredTranslation { get; private set; }
    public string CallToAction { get; private set; }

    public NativeAd(string placementId) { PlacementId = placementId; }
    public void RegisterGameObject(GameObject gameObject) { }
    public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform callToAction, RectTransform icon) { }

    // Load, media download and impression follow at once (stopping if disposed); an empty id gets "No fill".
    public void LoadAd()
    {
        if (!IsValid) return;
        if (string.IsNullOrEmpty(PlacementId)) { NativeAdDidFailWithError?.Invoke("No fill"); return; }
        AdvertiserName = "Advertiser " + PlacementId;
        SocialContext = "Social context " + PlacementId;
        Body = "Body " + PlacementId;
        SponsoredTranslation = "Sponsored";
        CallToAction = "Install " + PlacementId;
        Callback(NativeAdDidLoad);
        if (IsValid) Callback(NativeAdDidDownloadMedia);
        if (!IsValid) return;
        Debug.Log("Facebook native ad shown: " + PlacementId);
        Callback(NativeAdWillLogImpression);
    }

    // Each callback comes on its own, as from the SDK: one that throws is logged and the next still comes.
    static void Callback(FBNativeAdBridgeCallback callback)
    {
        try { callback?.Invoke(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    public void Dispose() => IsValid = false;

    public static implicit operator bool(NativeAd ad) => (object)ad != null && ad.IsValid;
}

public class AdChoices : MonoBehaviour
{
    public NativeAd Ad { get; private set; }
    public void SetAd(NativeAd nativeAd) => Ad = nativeAd;
}

// A banner: LoadAd, then Show places it; it shows until disposed.
public class AdView : IDisposable
{
    public FBNativeAdBridgeCallback AdViewDidLoad;
    public FBNativeAdBridgeErrorCallback AdViewDidFailWithError;
    public string PlacementId { get; }
    public AdSize Size { get; }
    public bool IsLoaded { get; private set; }
    public bool IsShowing { get; private set; }
    public bool IsDisposed { get; private set; }

    public AdView(string placementId, AdSize size) { PlacementId = placementId; Size = size; }
    public void Register(GameObject gameObject) { }

    public void LoadAd()
    {
        if (IsDisposed) return;
        IsLoaded = !string.IsNullOrEmpty(PlacementId);
        if (IsLoaded) AdViewDidLoad?.Invoke();
        else AdViewDidFailWithError?.Invoke("No fill");
    }

    public bool Show(double y) => ShowAt("y " + y);
    public bool Show(AdPosition position) => ShowAt(position.ToString());

    bool ShowAt(string where)
    {
        if (!IsLoaded || IsDisposed) return false;
        if (!IsShowing) Debug.Log("Facebook banner shown: " + PlacementId + " at " + where);
        IsShowing = true;
        return true;
    }

    public void Dispose() { IsDisposed = true; IsShowing = IsLoaded = false; }
}

// Stand-in for the StartApp SDK (StartApp.StartAppWrapper): holds one ad; a load fills it at once (the listener hears onReceiveAd), a show shows it once.
using UnityEngine;

namespace StartApp;

public static class StartAppWrapper
{
    public enum AdMode { AUTOMATIC, FULLPAGE, OFFERWALL, REWARDED_VIDEO, VIDEO, OVERLAY }
    public interface AdEventListener { void onReceiveAd(); void onFailedToReceiveAd(); }
    public interface AdDisplayListener { void adHidden(); void adDisplayed(); void adClicked(); }
    public interface VideoListener { void onVideoCompleted(); }

    static VideoListener videoListener;
    // The mode of the loaded ad, or null when none is loaded.
    public static AdMode? LoadedAd { get; private set; }

    public static void showSplash() => Debug.Log("StartApp splash shown");
    public static void setVideoListener(VideoListener listener) => videoListener = listener;

    public static void loadAd(AdMode mode, AdEventListener listener = null)
    {
        LoadedAd = mode;
        listener?.onReceiveAd();
    }

    public static void showAd(AdDisplayListener listener)
    {
        if (LoadedAd == null) return;
        bool video = LoadedAd == AdMode.REWARDED_VIDEO;
        Debug.Log("StartApp " + (video ? "rewarded video" : "interstitial") + " shown: " + LoadedAd);
        LoadedAd = null;
        listener?.adDisplayed();
        if (video) videoListener?.onVideoCompleted();
        listener?.adHidden();
    }

    internal static void Reset() { videoListener = null; LoadedAd = null; }
}

// Stand-in for the StartApp SDK (StartApp.StartAppWrapper): a load succeeds at once (the listener hears onReceiveAd); a show shows the loaded interstitial once.
using UnityEngine;

namespace StartApp;

public static class StartAppWrapper
{
    public enum AdMode { AUTOMATIC, REWARDED_VIDEO }
    public interface AdEventListener { void onReceiveAd(); void onFailedToReceiveAd(); }
    public interface AdDisplayListener { void adHidden(); void adDisplayed(); void adClicked(); }
    public interface VideoListener { void onVideoCompleted(); }

    // The interstitial and the rewarded video load apart; showAd shows the interstitial.
    static bool interstitialLoaded;

    public static void showSplash() => Debug.Log("StartApp splash shown");

    public static void loadAd(AdMode mode, AdEventListener listener = null)
    {
        if (mode != AdMode.REWARDED_VIDEO) interstitialLoaded = true;
        listener?.onReceiveAd();
    }

    public static void showAd(AdDisplayListener listener)
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Debug.Log("StartApp interstitial shown");
        listener?.adDisplayed();
        listener?.adHidden();
    }

    internal static void Reset() => interstitialLoaded = false;
}

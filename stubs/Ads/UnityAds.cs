// Stand-in for Unity Ads (UnityEngine.Advertisements): after Initialize with a non-empty game id, "video" and "rewardedVideo" are always ready; in test mode only test ads show.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions { public Action<ShowResult> resultCallback; }

public static class Advertisement
{
    // The result the next Show reports (a test may set Skipped or Failed); Show puts it back to Finished.
    public static ShowResult nextResult = ShowResult.Finished;
    public static bool isSupported => true;
    public static bool isInitialized { get; private set; }
    static string gameId;
    static bool testAds;

    public static void Initialize(string id, bool testMode) { gameId = id; testAds = testMode; isInitialized = !string.IsNullOrEmpty(id); }

    public static bool IsReady(string placementId) => isInitialized && (placementId == "video" || placementId == "rewardedVideo");

    public static void Show(string placementId, ShowOptions options)
    {
        Action<ShowResult> callback = options?.resultCallback;
        if (!IsReady(placementId)) { callback?.Invoke(ShowResult.Failed); return; }
        ShowResult result = nextResult;
        nextResult = ShowResult.Finished;
        Debug.Log("Unity Ads " + (testAds ? "test " : "") + placementId + " shown: " + gameId + " (" + result + ")");
        callback?.Invoke(result);
    }

    internal static void Reset() { nextResult = ShowResult.Finished; isInitialized = testAds = false; gameId = null; }
}

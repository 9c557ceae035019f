// Resets the static state of the ad network and store stand-ins between tests.
public static class AdStandIns
{
    public static void ResetAll()
    {
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        AdColony.Ads.Reset();
        AppLovin.Reset();
        ChartboostSDK.Chartboost.Reset();
        IronSource.Reset();
        StartApp.StartAppWrapper.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
        UnityEngine.Purchasing.UnityPurchasing.Reset();
    }
}

/*
 * Keeps one Facebook banner view alive across scenes. On load it shows the banner and hides the
 * other networks' banners; on failure it asks AdMob for its smart banner.
 */
using UnityEngine;
using AudienceNetwork;

/// <summary>
/// The Facebook banner, first of the banner chain. When it fails, AdMob's smart banner takes
/// over, whose failure hands on to IronSource and then AppLovin.
/// </summary>
public class FB_BannerEventHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last object to wake becomes the instance, and DontDestroyOnLoad keeps
    /// it across scene loads.
    /// </summary>
    public static FB_BannerEventHandler instance;

    public bool is_baner_on;

    private AdView adView;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }

    public void load_Banner()
    {
        // The previous view is disposed first, so at most one banner view is held.
        if (adView != null)
        {
            adView.Dispose();
        }
        // The placement id comes from the parsed settings, so ReaderXMLController.instance must
        // already exist.
        adView = new AdView(ReaderXMLController.instance.FB_BannerId, AdSize.BANNER_HEIGHT_50);
        adView.Register(gameObject);

        adView.AdViewDidLoad = delegate ()
        {
            Debug.Log("FB banner loaded");
            is_baner_on = true;
            adView.Show(AdPosition.BOTTOM);
            // The other banners are hidden so that only one shows at a time.
            Adscaller.instance.hide_admob_smartbanner();
            Ads_IrnSHandler.instance.hidebanner();
            AdsApplovinEventHandler.instance.hidebanner();
        };
        adView.AdViewDidFailWithError = delegate (string error)
        {
            Debug.Log("FB banner failed to load with error: " + error);
            is_baner_on = false;
            Adscaller.instance.request_admob_smartbanner();
        };
        adView.LoadAd();
    }

    public void ondestroy_Banner()
    {
        if (adView != null)
        {
            adView.Dispose();
            adView = null;
        }
        is_baner_on = false;
    }
}

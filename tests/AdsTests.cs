/*
 * Checks the ad layer and the store end to end. Each test writes an ads settings XML file through
 * Settings, optionally changed with Edit, WithIcons or a generated PNG icon, then starts the game
 * or opens a scene with it. Run takes text commands that press a method on an object or wait.
 * Results are read back from the printed output, which Lines counts per line, and from component
 * state and PlayerPrefs. Static switches on the networks and the store decide outcomes.
 * PlayerPrefs values such as RemoveAds are set before the scene opens, so that start-up sees them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The ad layer and the store, and the rules they rest on, through the host's scenes.</summary>
public class AdsTests : GameTest
{
    /// <summary>
    /// Each |-separated part is matched as a substring. The Unity part does not match "Unity Ads
    /// rewardedVideo shown", so Lines(Interstitial) counts interstitials and leaves Unity rewarded
    /// videos out. "StartApp " with its trailing space matches any StartApp line.
    /// </summary>
    const string Interstitial = "interstitial shown|Unity Ads video shown|StartApp ";

    /// <summary>
    /// Counts printed lines that contain at least one part, each line once: "StartApp interstitial
    /// shown" matches two parts of Interstitial but adds only 1.
    /// </summary>
    int Lines(string parts) => Printed.Split('\n').Count(l => parts.Split('|').Any(l.Contains));

    /// <summary>The settings file at link with its root edited.</summary>
    static string Edit(string link, Action<XElement> edit)
    {
        // The link must be a file link. Its local path is loaded and overwritten in place, and the
        // same link is returned so calls can be nested, as WithIcons does.
        string path = new Uri(link).LocalPath;
        var doc = XDocument.Load(path);
        edit(doc.Root);
        doc.Save(path);
        return link;
    }

    /// <summary>
    /// Replaces every child of the Iconlist element with one icon per argument, in order. With no
    /// arguments the list is left empty, which the noicons case relies on; the file must already
    /// hold an Iconlist element.
    /// </summary>
    static string WithIcons(string link, params string[] icons) =>
        Edit(link, root => root.Element("Iconlist").ReplaceNodes(icons.Select(i => new XElement("icon", i))));

    /// <summary>A PNG header of the given size in a folder of its own; returns its link.</summary>
    static string Png(string package, int size)
    {
        // A fresh folder per call keeps files from clashing between calls and runs. The file name
        // carries the package, which the icon test later expects in the store link and the cache
        // name.
        string dir = Path.Combine(Path.GetTempPath(), "ads-tests-icons", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The first eight bytes equal the signature Texture2D.LoadImage checks. (byte)size fills
        // offsets 19 and 23, the low bytes of the width and height words LoadImage reads from
        // offsets 16 and 20. For 48 both give 48, and sizes above 255 would wrap.
        var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, (byte)size, 0, 0, 0, (byte)size, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
        string path = Path.Combine(dir, package + ".png");
        File.WriteAllBytes(path, bytes);
        return "file://" + path;
    }

    // Splash and title links
    [Fact]
    public void Splash_reads_the_settings_moves_on_and_the_title_links_open()
    {
        // InterOrder replaces the networks of the first chain. The two icon links point at files
        // that don't exist, yet Iconlist must still keep them as given.
        StartGame(WithIcons(Settings(("AdmobInter", "my-inter"), ("checkFull_Exit", "true"), ("InterOrder", "applovin,admob"),
            ("VideoOrder", "ironsource"), ("moreapps_URL", "http://127.0.0.1/mine"), ("rateus_URL", "market://details?id=my.rate")),
            "file:///nowhere/com.mine.one.png", "file:///nowhere/com.mine.two.png"));
        var x = ReaderXMLController.instance;
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(x.is_ParsingDone);
        Assert.False(x.Ads_Purchase);
        Assert.Equal("my-inter", x.AdmobInter);
        Assert.True(x.checkFull_Exit);
        Assert.False(x.checkFull_Pause);
        Assert.Equal(new[] { "file:///nowhere/com.mine.one.png", "file:///nowhere/com.mine.two.png" }, x.Iconlist);
        var inter = x.interstitial_AdOrder.order_list.ad_list;
        // Entries print as AdOrder, network name and AdNumber. Applovin and admob take places 1
        // and 2 of chain 0, and chain 1 still starts with chartboost.
        Assert.Equal(new[] { "1 applovin 0", "2 admob 0", "1 chartboost 1" }, inter.Take(3).Select(d => d.AdOrder + " " + d.AdOrderName + " " + d.AdNumber));
        Assert.Equal(16, inter.Count);
        Assert.Equal(new[] { "1 ironsource 0" }, x.video_AdOrder.order_list.ad_list.Select(d => d.AdOrder + " " + d.AdOrderName + " " + d.AdNumber));
        Assert.True(StartAppEventHandler.instance.is_Available_RewardVideo);
        Run("press MainMenuUI MoreApps", "press MainMenuUI RateUs");
        Assert.Contains("OpenURL: http://127.0.0.1/mine", Printed);
        Assert.Contains("OpenURL: market://details?id=my.rate", Printed);
    }

    [Theory]
    [InlineData("missing")]
    [InlineData("broken")]
    public void A_missing_file_keeps_the_defaults_a_broken_one_the_values_before_the_fault_and_the_splash_moves_on(string kind)
    {
        string link = Settings();
        string path = new Uri(link).LocalPath;
        // The broken file is well-formed XML, but checkAdIcon holds a value that is not a flag.
        // AdmobInter, which comes before it, is read; AdmobRec, which comes after it, is not.
        if (kind == "missing") File.Delete(path); else File.WriteAllText(path, "<AdsSettings><AdmobInter>mine</AdmobInter><checkAdIcon>maybe</checkAdIcon><AdmobRec>r</AdmobRec></AdsSettings>");
        StartGame(link);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(ReaderXMLController.instance.is_ParsingDone);
        // A missing file leaves the empty default, while a broken one keeps what was read before
        // the fault.
        Assert.Equal(kind == "broken" ? "mine" : "", ReaderXMLController.instance.AdmobInter);
        Assert.Equal("", ReaderXMLController.instance.AdmobRec);
        Assert.Contains("Ads settings file " + kind, Printed);
    }

    // Banners
    [Fact]
    public void At_start_the_Facebook_banner_shows_alone_and_hide_smartbanner_hides_it()
    {
        // Only the Facebook id is set and the others keep their Settings defaults, yet none of the
        // other banners shows while Facebook's is up.
        StartGame(Settings(("FB_BannerId", "my-fb-banner")));
        Assert.Contains("Facebook banner shown: my-fb-banner", Printed);
        Assert.True(FB_BannerEventHandler.instance.is_baner_on);
        Assert.Equal(0, Lines("AdMob banner (SmartBanner) shown|AppLovin banner shown"));
        Assert.False(IronSource.Agent.IsBannerShowing);
        Run("press AdsManager hide_smartbanner");
        Assert.False(FB_BannerEventHandler.instance.is_baner_on);
    }

    [Theory]
    [InlineData(1, "AdMob banner (SmartBanner) shown: ca-app-pub-0000000000000000/0000000002")]
    [InlineData(2, "IronSource banner shown: ironsource-key")]
    [InlineData(3, "AppLovin banner shown: applovin-key")]
    public void A_failed_banner_hands_on_to_the_next_of_the_chain_and_hide_smartbanner_hides_that(int failed, string shown)
    {
        // Empties the first failed ids of the chain Facebook, AdMob, IronSource. For example,
        // failed = 2 empties FB_BannerId and Admobbanner, so IronSource shows with its default
        // key.
        var empty = new[] { "FB_BannerId", "Admobbanner", "IronSKey" }.Take(failed).Select(e => (e, "")).ToArray();
        StartGame(Settings(empty));
        Assert.Contains(shown, Printed);
        Assert.False(FB_BannerEventHandler.instance.is_baner_on);
        // Exactly one fallback banner is showing: the one that failed names.
        Assert.Equal(failed == 1, Adscaller.bannerView.IsShowing);
        Assert.Equal(failed == 2, IronSource.Agent.IsBannerShowing);
        Assert.Equal(failed == 3, AppLovin.IsBannerShowing);
        Run("press AdsManager hide_smartbanner");
        Assert.False(Adscaller.bannerView.IsShowing || IronSource.Agent.IsBannerShowing || AppLovin.IsBannerShowing);
    }

    [Fact]
    public void A_settings_element_cannot_switch_on_Remove_Ads()
    {
        // The element is added to the file, but Ads_Purchase stays false, so the banner shows and
        // the exit point still shows one interstitial.
        StartGame(Edit(Settings(), root => root.Add(new XElement("Ads_Purchase", "true"))));
        Run("press AdsManager on_exit_AD");
        Assert.False(ReaderXMLController.instance.Ads_Purchase);
        Assert.Contains("Facebook banner shown", Printed);
        Assert.Equal(1, Lines(Interstitial));
    }

    [Fact]
    public void Remove_Ads_stops_banners_and_interstitials_but_not_rewarded_videos()
    {
        // Remove Ads comes from PlayerPrefs, set before the scene opens, not from the settings
        // file.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Open("MainMenu_Jordan", Settings());
        Assert.True(ReaderXMLController.instance.Ads_Purchase);
        Run("press AdsManager show_smartbanner", "press AdsManager on_levelselection", "press AdsManager on_pause_AD",
            "press AdsManager on_fail_sucess_commercial_AD", "press AdsManager on_exit_AD", "press RewardedVideo showvideo");
        // No banner or interstitial point shows anything, while the rewarded video still plays and
        // pays 500.
        Assert.Equal(0, Lines("banner shown|banner (SmartBanner) shown|" + Interstitial));
        Assert.Contains("AdMob rewarded video shown", Printed);
        Assert.Equal("500", Get<Text>("RewardText").text);
    }

    // Medium rectangle
    [Fact]
    public void The_medium_rectangle_loads_at_start_shows_and_hides_and_is_hidden_when_its_menu_is_left()
    {
        // The rectangle is loaded at start with the given unit id, before any call to show it.
        StartGame(Settings(("AdmobRec", "my-rect")));
        Assert.Equal("my-rect", Adscaller.bannerRec.AdUnitId);
        Assert.True(Adscaller.bannerRec.IsLoaded());
        Run("press AdsManager hide_admob_mediumrectangle");
        Assert.False(Adscaller.bannerRec.IsShowing);
        Run("press AdsManager show_admob_mediumrectangle");
        Assert.True(Adscaller.bannerRec.IsShowing);
        // The load only takes effect on the next frame, so the host must step before the rectangle
        // can be seen hidden.
        SceneManager.LoadScene("MainMenu_Jordan");
        EngineHost.Step(Program.Frame);
        Assert.False(Adscaller.bannerRec.IsShowing);
    }

    // Interstitial chains
    [Fact]
    public void Pause_ads_go_through_chains_0_1_2_each_showing_its_first_network()
    {
        StartGame(Settings());
        Run("press AdsManager on_pause_AD", "press AdsManager on_pause_AD", "press AdsManager on_pause_AD", "press AdsManager on_pause_AD");
        // Keeps the first word of each interstitial line, such as "Unity" from "Unity Ads video
        // shown".
        var shown = Printed.Split('\n').Where(l => Interstitial.Split('|').Any(l.Contains)).Select(l => l.Split(' ')[0]);
        // Each pause call moves on to the next chain and shows that chain's first network. The
        // fourth call wraps to chain 0 and AdMob again.
        Assert.Equal(new[] { "AdMob", "Chartboost", "Unity", "AdMob" }, shown);
    }

    [Theory]
    [InlineData("admob", "AdMob interstitial shown: ca-app-pub-0000000000000000/0000000003")]
    [InlineData("chartboost", "Chartboost interstitial shown")]
    [InlineData("unity", "Unity Ads video shown: unity-game")]
    [InlineData("applovin", "AppLovin interstitial shown: applovin-key")]
    [InlineData("ironsource", "IronSource interstitial shown: ironsource-key")]
    [InlineData("adcolony", "AdColony interstitial shown: adcolony-inter")]
    [InlineData("startapp", "StartApp interstitial shown")]
    public void Each_network_shows_the_interstitial_of_its_chain_and_is_ready_again_for_the_next(string network, string shown)
    {
        // A chain of one network. The second level selection proves the network is loaded again
        // after showing.
        StartGame(Settings(("InterOrder", network)));
        Run("press AdsManager on_levelselection", "press AdsManager on_levelselection");
        Assert.Equal(2, Lines(shown));
        // Both showings come from that network, and no other network fills in.
        Assert.Equal(2, Lines(Interstitial));
    }

    [Fact]
    public void A_chain_whose_networks_have_empty_ids_falls_to_the_next_ready_one()
    {
        // The first five networks get empty ids, so the chain skips them and AdColony shows once.
        StartGame(Settings(("AdmobInter", ""), ("CBAppId", ""), ("UnityId", ""), ("ApplovinKey", ""), ("IronSKey", "")));
        Run("press AdsManager on_levelselection");
        Assert.Equal(1, Lines(Interstitial));
        Assert.Equal(1, Lines("AdColony interstitial shown: adcolony-inter"));
    }

    [Fact]
    public void The_checkFull_flags_skip_their_ad_points()
    {
        StartGame(Settings(("checkFull_Pause", "true"), ("checkFull_SuccessFail", "true"), ("checkFull_LevelMain", "true"), ("checkFull_Exit", "true")));
        // Each call hits one flagged ad point. Exit still opens its dialog, with no ad before it.
        Run("press AdsManager on_pause_AD", "press AdsManager on_fail_sucess_commercial_AD", "press AdsManager on_levelselection", "press MainMenuUI Exit");
        Assert.Equal(0, Lines(Interstitial));
        Assert.True(On("ExitDialog"));
    }

    // Rewarded video
    [Fact]
    public void Each_completed_rewarded_video_adds_500()
    {
        Open("MainMenu_Jordan", Settings());
        // Three completed videos add 3 × 500 = 1500, and the default video order starts with
        // AdMob.
        Run("press RewardedVideo showvideo", "press RewardedVideo showvideo", "press RewardedVideo showvideo");
        Assert.Equal(3, Lines("AdMob rewarded video shown"));
        Assert.Equal("1500", Get<Text>("RewardText").text);
    }

    [Theory]
    [InlineData("chartboost", "Chartboost rewarded video shown")]
    [InlineData("unity", "Unity Ads rewardedVideo shown: unity-game (Finished)")]
    [InlineData("applovin", "AppLovin rewarded video shown: applovin-key")]
    [InlineData("ironsource", "IronSource rewarded video shown: ironsource-key")]
    [InlineData("adcolony", "AdColony video shown: adcolony-video")]
    public void A_rewarded_video_through_each_network_adds_exactly_500(string network, string shown)
    {
        // The video order holds one network, so the single video must come from it.
        Open("MainMenu_Jordan", Settings(("VideoOrder", network)));
        Run("press RewardedVideo showvideo");
        Assert.Equal(1, Lines(shown));
        Assert.Equal("500", Get<Text>("RewardText").text);
    }

    [Fact]
    public void A_skipped_or_failed_Unity_or_AdColony_video_and_AppLovin_events_other_than_REWARDAPPROVEDINFO_give_nothing()
    {
        Open("MainMenu_Jordan", Settings(("VideoOrder", "unity")));
        // Static next-result switches make the video report Skipped, then Failed; both play, but
        // neither pays.
        Advertisement.nextResult = ShowResult.Skipped;
        Run("press RewardedVideo showvideo");
        Advertisement.nextResult = ShowResult.Failed;
        Run("press RewardedVideo showvideo");
        Assert.Equal(2, Lines("Unity Ads rewardedVideo shown"));
        AdColony.Ads.nextRewardSuccess = false;
        // Called directly with nextRewardSuccess false, the AdColony video plays and pays nothing.
        AdColonyAdsEventHandler.instance.Play_VideoAd();
        Assert.Equal(1, Lines("AdColony video shown"));
        var applovin = AdsApplovinEventHandler.instance.gameObject;
        // Each event is sent by name as a message. None of them is REWARDAPPROVEDINFO, so the text
        // stays 0.
        foreach (var ev in new[] { "REWARDREJECTED", "REWARDOVERQUOTA", "REWARDTIMEOUT", "DISPLAYEDREWARDED", "HIDDENREWARDED" })
            applovin.SendMessage("onAppLovinEventReceived", ev);
        Assert.Equal("0", Get<Text>("RewardText").text);
        // A full rewarded show through the handler pays 500.
        AdsApplovinEventHandler.instance.ShowRewardedInterstitial();
        Assert.Equal("500", Get<Text>("RewardText").text);
        // Its hidden event loads the next one.
        Assert.True(AdsApplovinEventHandler.instance.is_AvailablerewardedVideo());
    }

    // Native ads
    [Fact]
    public void The_pause_dialog_shows_a_native_ad_from_the_first_id_and_disposes_it_when_closed()
    {
        // Only the first pause native id is set, and the advertiser and call-to-action texts carry
        // that id.
        Open("nothing", Settings(("FB_NativeId_Pause", "my-pause")));
        Run("press HUD OnPausePressed");
        Assert.Equal("Advertiser my-pause", Get<Text>("NativeAdPauseAdvertiser").text);
        Assert.Equal("Install my-pause", Get<Text>("NativeAdPauseCallToActionText").text);
        Assert.True(On("NativeAdPauseBody") && On("NativeAdPauseMedia") && On("NativeAdPauseCallToAction"));
        // The ad object tests true while shown and false once closing the dialog disposes it.
        var ad = Get<AdChoices>("NativeAdPauseAdChoices").Ad;
        Assert.True(ad);
        Run("press HUD OnResumePressed");
        Assert.False(ad);
    }

    [Theory]
    [InlineData(1, "fb-native-2-pause")]
    [InlineData(2, "fb-native-3-pause")]
    [InlineData(3, null)]
    public void A_failed_native_ad_falls_to_the_second_id_then_the_third_then_the_loaded_rectangle(int failed, string shown)
    {
        // failed = 2 empties the first two pause ids, so the third id's ad shows. failed = 3
        // empties all three, and the rectangle loaded at start shows instead.
        var empty = new[] { "FB_NativeId_Pause", "FB_2NativeId_Pause", "FB_3NativeId_Pause" }.Take(failed).Select(e => (e, "")).ToArray();
        Open("nothing", Settings(empty));
        Run("press HUD OnPausePressed");
        // With shown null the pattern becomes "Facebook native ad shown: ", which matches any
        // native ad, so no native ad may show at all.
        Assert.Equal(shown == null ? 0 : 1, Lines("Facebook native ad shown: " + shown));
        if (shown != null) Assert.Equal("Advertiser " + shown, Get<Text>("NativeAdPauseAdvertiser").text);
        Assert.Equal(shown == null, Adscaller.bannerRec.IsShowing);
        // The local icon stays hidden in every case, whether the slot is filled by a native ad or
        // by the rectangle.
        Assert.False(On("NativeAdPauseLocalIcon"));
    }

    [Theory]
    [InlineData("my-rect")]
    [InlineData("")]
    public void CheckNative_Pause_shows_the_rectangle_in_place_of_a_native_ad_or_the_local_icon_without_one(string rectangle)
    {
        // The flag skips the native ad. With an empty rectangle id, the local icon and its banner
        // take the slot instead.
        Open("nothing", Settings(("checkNative_Pause", "true"), ("AdmobRec", rectangle)));
        Run("press HUD OnPausePressed");
        Assert.Equal(0, Lines("Facebook native ad shown"));
        Assert.Equal(rectangle != "", Adscaller.bannerRec.IsShowing);
        Assert.Equal(rectangle == "", On("NativeAdPauseLocalIcon") && On("NativeAdPauseBanner"));
        // Resuming hides whichever one showed.
        Run("press HUD OnResumePressed");
        Assert.False(On("NativeAdPauseLocalIcon"));
        Assert.False(Adscaller.bannerRec.IsShowing);
    }

    // Cross-promotion icon
    [Fact]
    public void The_icon_shows_and_caches_its_image_a_click_opens_the_store_and_the_cross_hides_it_for_10_seconds()
    {
        // A unique package keeps a cached image from an earlier run from answering for this one.
        string package = "com.mine.icon" + Guid.NewGuid().ToString("N");
        string icon = Png(package, 48);
        StartGame(WithIcons(Settings(("icon_linkKey", "_k")), icon));
        // The download and the caching happen within the half second.
        Run("wait 0.5");
        Assert.True(On("AdIcon"));
        Assert.True(Get<RawImage>("AdIcon").enabled);
        Assert.Equal(48, Get<RawImage>("AdIcon").texture.width);
        // The cache name is the package, then icon_linkKey, then .png.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, package + "_k.png")));
        Run("press AdIcon on_Icon_Click");
        Assert.Contains("OpenURL: market://details?id=" + package, Printed);
        // With the source deleted, the re-show after the cross must come from the cache, and no
        // "icon not find" line may appear.
        File.Delete(new Uri(icon).LocalPath);
        // 9.8 seconds after the cross the icon is still hidden; 0.5 more passes 10 seconds and it
        // returns.
        Run("press AdIcon OnCrossbtn", "wait 9.8");
        Assert.False(On("AdIcon"));
        Run("wait 0.5");
        Assert.True(On("AdIcon"));
        Assert.True(Get<RawImage>("AdIcon").enabled);
        Assert.Equal(0, Lines("icon not find"));
        // One cycle runs after the re-enable (the engine stand-in keeps running coroutines in a list).
        var running = (System.Collections.IList)typeof(MonoBehaviour).GetField("coroutines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<AdIcon_Shower>("AdIcon"));
        Assert.Single(running);

        // An icon with no child shows alone, however often it is enabled again.
        var single = new GameObject("SingleIcon");
        var image = single.AddComponent<RawImage>();
        single.AddComponent<AdIcon_Shower>();
        // Three disable and enable cycles must keep the image on, with its 48-pixel texture and no
        // exception printed.
        for (int i = 0; i < 3; i++) { single.SetActive(false); single.SetActive(true); }
        Assert.True(image.enabled);
        Assert.Equal(48, image.texture.width);
        Assert.Equal(0, Lines("Exception"));
    }

    [Fact]
    public void The_shipped_settings_show_their_own_icons_in_turn_and_a_click_opens_each_store_page()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // Deletes cached images of the shipped icons, so each one is fetched again.
        foreach (string cached in Directory.GetFiles(Application.persistentDataPath, "com.examplestudio.game*")) File.Delete(cached);
        // With no link, the shipped settings file is used.
        StartGame();
        Run("wait 0.5", "press AdIcon on_Icon_Click");
        var first = Get<RawImage>("AdIcon").texture;
        // Eleven seconds move the icon on to the next image, 64 wide, after which the earlier
        // texture tests false.
        Run("wait 11", "press AdIcon on_Icon_Click");
        Assert.Equal(64, Get<RawImage>("AdIcon").texture.width);
        Assert.False(first);
        Assert.Contains("OpenURL: market://details?id=com.examplestudio.game2", Printed);
        Assert.Contains("OpenURL: market://details?id=com.examplestudio.game3", Printed);
        Assert.Equal(0, Lines("icon not find"));
    }

    [Theory]
    [InlineData("removeads")]
    [InlineData("unparsed")]
    [InlineData("noicons")]
    public void The_icon_is_hidden_after_Remove_Ads_before_parsing_or_with_no_icons(string why)
    {
        // Uses an 8-pixel image, and noicons leaves Iconlist empty.
        string link = WithIcons(Settings(), why == "noicons" ? new string[0] : new[] { Png("com.mine.hidden" + Guid.NewGuid().ToString("N"), 8) });
        if (why == "removeads") PlayerPrefs.SetInt("RemoveAds", 1);
        // The extra checkAdIcon value makes parsing fail, as in the broken file case.
        if (why == "unparsed") Edit(link, root => root.Add(new XElement("checkAdIcon", "maybe")));
        StartGame(link);
        Run("wait 1");
        Assert.False(On("AdIcon"));
    }

    // Store
    [Fact]
    public void A_purchase_is_unpaid_until_approved_then_Remove_Ads_and_all_levels_are_granted_and_Restore_is_unsupported()
    {
        Open("MainMenu_Jordan", Settings());
        Assert.Contains("OnInitialized: PASS", Printed);
        // Without approval, both purchases end with PaymentDeclined and grant nothing.
        Run("press Menus BuyRemoveAds", "press Menus unlockingLevels");
        Assert.Equal(2, Lines("PaymentDeclined"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds") + PlayerPrefs.GetInt("Buy_All_Levels"));
        Assert.True(On("RemoveAdsButton"));
        Assert.False(Get<Button>("Level5").interactable);

        // A static switch: from here on, purchases succeed.
        UnityPurchasing.ApprovePurchases = true;
        Run("press Menus BuyRemoveAds", "press Menus unlockingLevels");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.True(ReaderXMLController.instance.Ads_Purchase);
        Assert.False(On("RemoveAdsButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("Buy_All_Levels"));
        // All twelve level buttons unlock.
        Assert.True(Enumerable.Range(1, 12).All(i => Get<Button>("Level" + i).interactable));
        Run("press AdsManager on_exit_AD");
        Assert.Equal(0, Lines(Interstitial));

        // Restore fails because the platform reports Android.
        Run("press IAPManager RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Printed);
    }

    [Fact]
    public void Coin_packs_give_nothing_unpaid_and_every_approved_pack_adds_to_Coins()
    {
        Open("MainMenu_Jordan", Settings());
        // Eight packs, bought once unpaid and then once approved.
        var packs = new[] { 50, 100, 400, 1000, 2000, 5000, 10000, 15000 }.Select(n => "press IAPManager Buy" + n + "Coins").ToArray();
        Run(packs);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        UnityPurchasing.ApprovePurchases = true;
        Run(packs);
        // 50 + 100 + 400 + 1000 + 2000 + 5000 + 10000 + 15000 = 33550, each approved pack counted
        // once.
        Assert.Equal(33550, PlayerPrefs.GetInt("Coins"));
    }
}

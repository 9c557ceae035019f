/*
 * Builds the scenes the game runs in, object by object, with the fields the scripts read already
 * assigned. Register adds six scene builders, and "nothing" and "Gameplay" share BuildGameplay.
 * Splash holds only the settings reader, which loads the scene after the active one once it
 * finishes, so the order of the Register calls decides what follows Splash. The helpers all go
 * through Obj: Ui adds a RectTransform, Label, Img and Btn add UI components, Many numbers its
 * objects from 1, and Prefab hands a fresh object to EngineHost.
 */
using System;
using System.Linq;
using AudienceNetwork;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The build's scenes, built and wired as their scene files would be, with blank art.
/// Object names are unique; objects found by tag, name or component are where the scripts look.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the build's scenes in order; link, when given, is the ad settings link.</summary>
    public static void Register(string link)
    {
        // A null link becomes "", which the reader's Awake replaces with the AdsSettings.xml
        // beside the assembly.
        EngineHost.AddScene("Splash", () => Add<ReaderXMLController>(Obj("ReaderXMLController")).xml_Link = link ?? "");
        EngineHost.AddScene("MainMenu", BuildMainMenu);
        EngineHost.AddScene("MainMenu_Jordan", BuildMenus);
        EngineHost.AddScene("nothing", BuildGameplay);
        EngineHost.AddScene("VsModeScene", BuildVsMode);
        EngineHost.AddScene("Gameplay", BuildGameplay);
    }

    /// <summary>
    /// SetParent with false keeps the given x, y and z as local coordinates under the parent. The
    /// object is deactivated only after its tag is set.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent ? parent.transform : null, false);
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    static Text Label(string name, GameObject parent, string text = "", bool active = true) { var t = Add<Text>(Ui(name, parent, active)); t.text = text; return t; }
    static Image Img(string name, GameObject parent = null, bool active = true) => Add<Image>(Ui(name, parent, active));
    /// <summary>
    /// Button and Image share the returned object, so callers fetch the Button with GetComponent.
    /// </summary>
    static GameObject Btn(string name, GameObject parent = null, bool active = true) { var go = Ui(name, parent, active); Add<Button>(go); Add<Image>(go); return go; }
    /// <summary>
    /// The index starts at 1, so Many(3, i =&gt; "Gun" + (i - 1)) gives Gun0, Gun1 and Gun2, and
    /// Many(12, ...) gives suffixes 1 to 12.
    /// </summary>
    static GameObject[] Many(int count, Func<int, GameObject> make) => Enumerable.Range(1, count).Select(make).ToArray();
    static GameObject Prefab(string name) => EngineHost.MakePrefab(Obj(name));

    static void BuildMainMenu()
    {
        // It is tagged "Sound" so it can be found by tag.
        var sound = Obj("SoundManager", tag: "Sound");
        var sm = Add<SoundManager>(sound);
        // The clips play through the AudioSource on the same object.
        sm.SoundAudioSource = Add<AudioSource>(sound);
        sm.buttonClickSound = new AudioClip("button_click"); sm.levelSuccessSound = new AudioClip("level_success");
        sm.levelFailSound = new AudioClip("level_fail"); sm.RobotConvert = new AudioClip("robot_convert");
        sm.Goodjob = new AudioClip("good_job"); sm.great = new AudioClip("great"); sm.excellent = new AudioClip("excellent");
        sm.menuMusic = new AudioClip("menu_music"); sm.gamePlayMusic = new AudioClip("gameplay_music");

        // IronSource starts before Adscaller, so its banner events are wired when the banner chain reaches it.
        Add<Ads_IrnSHandler>(Obj("IronSourceAds"));
        Add<AdColonyAdsEventHandler>(Obj("AdColonyAds"));
        Add<AdsChartboostController>(Obj("ChartboostAds"));
        var startApp = Obj("StartAppAds");
        Add<StartAppEventHandler>(startApp); Add<StartAppBackPlugin>(startApp);
        Add<UnityAdsEventHandler>(Obj("UnityAds"));
        // The AppLovin handler sits on an object named MainMenu, which is distinct from the
        // MainMenuUI object.
        Add<AdsApplovinEventHandler>(Obj("MainMenu"));
        // When the banner loads or fails, its handlers call Adscaller, Ads_IrnSHandler and
        // AdsApplovinEventHandler through their static instances, and all of them are created in
        // this scene.
        Add<FB_BannerEventHandler>(Obj("FacebookBanner"));
        var ads = Obj("AdsManager");
        // MainAdsManagerController.Start calls Adscaller.instance.RequestVideo, so both scripts
        // sit together here.
        Add<Adscaller>(ads); Add<MainAdsManagerController>(ads);

        var ui = Obj("MainMenuUI");
        Add<AudioSource>(ui);
        var menu = Add<MainMenu>(ui);
        menu.btplay = Btn("BtPlay", ui); menu.btmoreapps = Btn("BtMoreApps", ui);
        menu.btrateus = Btn("BtRateUs", ui); menu.btexit = Btn("BtExit", ui);
        // The exit dialog starts hidden, and its Yes and No buttons are children, so they appear
        // with it.
        menu.dialogexit = Ui("ExitDialog", ui, false);
        Btn("BtYes", menu.dialogexit); Btn("BtNo", menu.dialogexit);
        menu.loading = Ui("LoadingPanel", ui, false);
        menu.buttonSound = new AudioClip("menu_button");

        var icon = Ui("AdIcon");
        Add<RawImage>(icon);
        // The child RawImage starts inactive under the icon that carries AdIcon_Shower.
        Add<RawImage>(Ui("AdIconChild", icon, false));
        Add<AdIcon_Shower>(icon);
        Add<AdmobNativeController>(Obj("AdmobNative"));

        var follow = Add<SmoothFollowMainMenu>(Obj("MenuCamera", z: -20));
        // The four car targets stand 10 units apart along x, at 0, 10, 20 and 30. The first three
        // go in the target array, and the fourth is the separate extraTarget.
        follow.target = new[] { Obj("CarTarget1", x: 0).transform, Obj("CarTarget2", x: 10).transform, Obj("CarTarget3", x: 20).transform };
        follow.extraTarget = Obj("CarTarget4", x: 30).transform;

        var robot = Obj("Robot");
        // The clip is registered under its own name, "RobotIntocar", so it is played by that name.
        Add<Animation>(robot).AddClip(new AnimationClip { name = "RobotIntocar", length = 2f }, "RobotIntocar");
        Add<MainMenuAnimation>(robot);

        Add<SimpleLoading>(Img("Spinner").gameObject);
        Add<loadingbar>(Img("LoadingBar").gameObject).speed = 0.5f;
        Add<loadingcolorful>(Img("LoadingColorful").gameObject).speed = 0.25f;
        Add<rotatetotate>(Img("LoadingRotate").gameObject);
        Add<simplerotate>(Img("LoadingSteps").gameObject);
        Add<SimpleRotate>(Obj("Prop"));
    }

    static void BuildMenus()
    {
        var iap = Add<IAPManager>(Obj("IAPManager"));
        var m = Add<Menus_Script_Handler>(Obj("Menus"));
        m.IapManager = iap;
        m.main_menu_screen = Ui("MainMenuScreen");
        m.PlayButton = Btn("PlayButton", m.main_menu_screen);
        m.AdsRemoveButton = Btn("RemoveAdsButton", m.main_menu_screen);
        // One button object serves as both LevelUnlockButton and unlockAllButton.
        m.LevelUnlockButton = m.unlockAllButton = Btn("UnlockAllButton", m.main_menu_screen);
        m.RateUSDialog = Ui("RateUsDialog", null, false);
        m.loadingScreenObject = Ui("LoadingScreen", null, false);
        m.loadingScreenObject1 = Ui("LoadingScreen1", null, false);
        m.modeSelection = Ui("ModeSelection", null, false);
        m.level_selection = Ui("LevelSelection", null, false);
        // This makes twelve level buttons, Level1 to Level12, under LevelSelection. Only Level1 is
        // active.
        m.level = Many(12, i => Btn("Level" + i, m.level_selection, i == 1));
        // Select's index is 0-based here, hence the + 1. Each level button gets a child lock
        // image, Lock1 to Lock12.
        m.level2 = m.level.Select((l, i) => Img("Lock" + (i + 1), l).gameObject).ToArray();
        // Every level button starts non-interactable, including Level1.
        foreach (var l in m.level) l.GetComponent<Button>().interactable = false;
        m.CompEne_dialog = Ui("VsDialog", null, false);
        m.dropdown = Ui("EnemyDropdown", m.CompEne_dialog);
        Add<Dropdown>(m.dropdown);
        m.warningEnemy = Img("WarningEnemy", m.CompEne_dialog, false);
        m.ExitPanel = Ui("ExitPanel", null, false);
        m.LoadingImage_ForAdd = Ui("LoadingForAd", null, false);

        var shop = Obj("GunShop");
        // The guns are named Gun0 to Gun2, and their parent GunShop is also the object given as
        // gunselect and gunselection.
        Many(3, i => Obj("Gun" + (i - 1), shop));
        var gun = Add<GunSelectionScript>(shop);
        m.gunselect = gun.gunselection = shop;
        gun.mainmenu_ = m.main_menu_screen;
        gun.levelselection = m.level_selection;
        var shopUi = Ui("GunShopUI");
        gun.GrenadeDlg = Ui("GrenadeDialog", shopUi, false);
        gun.Buy = Btn("BuyGun", shopUi).GetComponent<Button>();
        gun.select = Btn("SelectGun", shopUi).GetComponent<Button>();
        gun.totalamount = Label("CoinsText", shopUi);
        // The shop prices live in the label text: 4000 for the machine gun and 7000 for the Ak47.
        gun.PriceOfMachingun = Label("PriceMachineGun", shopUi, "4000");
        gun.PriceOfAk47 = Label("PriceAk47", shopUi, "7000");
        gun.NoEnoughCoins = Img("NoEnoughCoins", shopUi, false);
        gun.M1991_img = Img("ImgM1991", shopUi);
        gun.Machinegun_img = Img("ImgMachineGun", shopUi, false);
        gun.Ak47_img = Img("ImgAk47", shopUi, false);

        var weapons = Obj("WeaponShop");
        var ws = Add<WeaponSelection>(weapons);
        // This makes Weapon0 to Weapon2, with only Weapon0 active. The prices array runs parallel
        // to them, so the first weapon costs 0.
        ws.Guns = Many(3, i => Obj("Weapon" + (i - 1), weapons, i == 1));
        ws.prices = new[] { 0, 300, 600 };
        ws.playButton = Btn("WeaponPlay", weapons);
        ws.BuyButton = Btn("WeaponBuy", weapons);
        Label("WeaponBuyText", ws.BuyButton);
        ws.userCoinsText = Label("WeaponCoins", weapons);

        // The reward text starts at "0".
        Add<RewardedVideoCaller>(Obj("RewardedVideo")).Rewardtext = Label("RewardText", null, "0");
        NativeAd("NativeAdMain", null, AdsFBNativeADs.NAd_Placement.NativeMain);
    }

    /// <summary>
    /// Builds one native ad panel whose children take the given name as a prefix, e.g. NativeAdMain
    /// gives NativeAdMainBody and NativeAdMainCallToAction. The local icon and the banner start
    /// inactive.
    /// </summary>
    static void NativeAd(string name, GameObject parent, AdsFBNativeADs.NAd_Placement place)
    {
        var go = Ui(name, parent);
        Add<CanvasRenderer>(go); Add<Image>(go);
        var ad = Add<AdsFBNativeADs>(go);
        ad.nAd_Place = place;
        ad.advertiserName = Label(name + "Advertiser", go); ad.socialContext = Label(name + "Social", go);
        ad.body = Label(name + "Body", go); ad.sponsored = Label(name + "Sponsored", go);
        ad.mediaView = Ui(name + "Media", go); ad.iconImage = Ui(name + "Icon", go);
        var cta = Btn(name + "CallToAction", go);
        // The call-to-action label is a child of the button, and the handler keeps the Button
        // component.
        Label(name + "CallToActionText", cta);
        ad.callToActionButton = cta.GetComponent<Button>();
        ad.adChoices = Add<AdChoices>(Ui(name + "AdChoices", go));
        ad.Adicon = Ui(name + "LocalIcon", go, false);
        ad.NativeBaner = Ui(name + "Banner", go, false);
    }

    /// <summary>
    /// The parking filler starts hidden at fill 0, and every dialog starts inactive, while the
    /// joystick and timer panel are visible. The HUD is returned so BuildGameplay can hang the
    /// pause ad under PauseDialog.
    /// </summary>
    static GamePlayHud Hud()
    {
        var hud = Add<GamePlayHud>(Obj("HUD"));
        hud.parkingFiller = Img("ParkingFiller", hud.gameObject, false);
        hud.parkingFiller.fillAmount = 0;
        hud.JoyStick = Ui("JoyStick", hud.gameObject);
        hud.PauseDialog = Ui("PauseDialog", hud.gameObject, false);
        hud.LevelComplete = Ui("LevelComplete", hud.gameObject, false);
        hud.LevelFail = Ui("LevelFail", hud.gameObject, false);
        hud.rateUs = Ui("RateUsPanel", hud.gameObject, false);
        hud.Objectivedialog = Ui("ObjectiveDialog", hud.gameObject, false);
        hud.Objective = Label("ObjectiveText", hud.Objectivedialog);
        hud.TimerPanel = Ui("TimerPanel", hud.gameObject);
        hud.Timer = Label("TimerText", hud.TimerPanel);
        hud.GameplayMusic = Obj("GameplayMusic", hud.gameObject);
        return hud;
    }

    static void BuildGameplay()
    {
        var hud = Hud();
        // The pause ad sits under PauseDialog, so it stays hidden until that dialog is shown.
        NativeAd("NativeAdPause", hud.PauseDialog, AdsFBNativeADs.NAd_Placement.Pause);
        var loader = Add<LevelLoader>(Obj("LevelLoader"));
        loader.Environment = Prefab("Environment");
        // The twelve level prefabs, LevelMission1 to LevelMission12, are handed over as
        // transforms.
        loader.levelsArray = Many(12, i => Prefab("LevelMission" + i)).Select(g => g.transform).ToArray();
        // This makes thirteen spawn points at x = 10 × i and z = 5, e.g. SpawnPoint3 at (30, 0,
        // 5).
        loader.p_PosiblePositions = Many(13, i => Obj("SpawnPoint" + i, x: i * 10, z: 5));
        // Each point's yaw in degrees equals its x position, so SpawnPoint3 faces 30 degrees.
        foreach (var p in loader.p_PosiblePositions) p.transform.rotation = Quaternion.Euler(0, p.transform.position.x, 0);
        loader.Player = Obj("Player", tag: "Player");
        Add<Collider>(loader.Player);
        loader.TrainingAssets = Prefab("TrainingAssets");
        loader.Soldiers = Prefab("Soldiers");
        loader.PickUps = Prefab("PickUps");

        // The bike starts at x 5, the same spot as PickPoint.
        Add<Collider>(Obj("PlayerBike", tag: "PlayerBike", x: 5));
        var pick = Add<PickPassenger>(Obj("PickPoint", x: 5));
        pick.DropPoint = Obj("DropPoint", x: 40);
        pick.Passenger = Obj("Passenger", active: false);
        // Checkpoint1 at x 60 names Checkpoint2 at x 80 as its next path.
        Add<FinalDestination>(Obj("Checkpoint1", x: 60)).NextPath = Obj("Checkpoint2", x: 80);
        Add<showcube>(Obj("CubeSwitch")).cube = Obj("Cube", active: false);
        Add<OnDisAbled>(Obj("Guard")).soldiersOn = Many(2, i => Obj("Soldier" + i, active: false));
        Add<SOundControllerL1>(Obj("PraiseSounds"));

        var mine = Add<EventCollisionTrigger>(Obj("Mine", x: 50, z: 50));
        mine.myEvent = new UnityEvent();
        // Invoking the mine's event applies a force of 500.
        mine.myEvent.AddListener(() => mine.ApplyForce(500));
        // Measured from the mine at (50, 0, 50), the enemy is 2 units away, Crate 3 and FarCrate
        // 10.
        var enemy = Obj("MineEnemy", x: 52, z: 50);
        Add<navMove>(enemy); Add<UnityEngine.AI.NavMeshAgent>(enemy); Add<Rigidbody>(enemy);
        // The enemy's collider is a trigger.
        Add<Collider>(enemy).isTrigger = true;
        var crate = Obj("Crate", x: 50, z: 53);
        Add<Collider>(crate); Add<Rigidbody>(crate);
        var far = Obj("FarCrate", x: 50, z: 60);
        Add<Collider>(far); Add<Rigidbody>(far);

        var indicator = Obj("PathIndicator");
        Add<ParticleSystem>(Obj("PathParticles", indicator));
        Add<PathIndicator>(indicator);
        var propeller = Add<RotationHelper>(Obj("Propeller"));
        propeller.duration = 2; propeller.rotation = 360;

        // The two movers each get a path of their own, the camera's at z 0 and the walker's at z
        // 20.
        Add<CameraInputDemo>(Mover("PathCamera", 0));
        var walker = Mover("Walker", 20);
        Add<Animator>(walker); Add<PathInputDemo>(walker);
    }

    /// <summary>An object with a splineMove on a straight path of its own, 10 units long.</summary>
    static GameObject Mover(string name, float z)
    {
        var path = Add<PathManager>(Obj(name + "Path"));
        // For i = 1 to 3, the waypoints land at x 0, 5 and 10.
        Many(3, i => Obj(name + "Waypoint" + i, path.gameObject, x: (i - 1) * 5, z: z));
        var go = Obj(name);
        Add<splineMove>(go).pathContainer = path;
        return go;
    }

    static void BuildVsMode()
    {
        Hud();
        var gen = Add<EnemiesGen_PPvsMode>(Obj("EnemyGen"));
        // Vs mode gets twelve inactive enemies and twelve spawn points at x 5, 10 and so on up to
        // 60. It also gets three inactive companions and the player.
        gen.EnimiesSpawnArray = Many(12, i => Obj("VsEnemy" + i, active: false));
        gen.P_PosvsMod = Many(12, i => Obj("VsSpawn" + i, x: i * 5));
        gen.CompanionSpawnArray = Many(3, i => Obj("Companion" + i, active: false));
        gen.PlayervsMod = Obj("VsPlayer");
    }
}

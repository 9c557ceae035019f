/*
 * Drives the title menu, the main menu, the gun shop and the weapon shop through host commands. It
 * checks panels, scene changes, stored prefs and console output. Each test opens a scene through
 * the base class, sometimes after storing PlayerPrefs or setting MainMenu.firstcheck, then issues
 * press, pick and wait commands by object and method name. After each step it reads back the
 * active scene name, the object flags shown by On, and the level buttons shown by Unlocked. Delays
 * are checked just before and just after their expected time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start's commands, the title and main menus and the gun and weapon shops, through the host's scenes.</summary>
public class MenuTests : GameTest
{
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// A level counts as open only if its button is interactable and its lock image is hidden;
    /// either condition alone is not enough.
    /// </summary>
    static bool Unlocked(int level) => Get<Button>("Level" + level).interactable && !Get<Image>("Lock" + level).enabled;

    // The start: a command that can't be carried out says why in one line and the host goes on.
    [Fact]
    public void A_command_that_cannot_be_carried_out_says_why_and_the_host_takes_the_next()
    {
        // With firstcheck true, the title Play opens the main menu at once, so the scripted Menus
        // commands can find their objects.
        MainMenu.firstcheck = true;
        // Six commands are read from standard input. Four of them print a line starting with
        // "cannot", yet the host keeps going, and the final MissionsMode press still opens the
        // level selection.
        Console.SetIn(new StringReader("press MainMenuUI Play\npress Menus PlayLevel\nwait abc\nkey down Space\npick Menus 1\npress Menus MissionsMode\n"));
        Program.Main(new string[0]);
        Assert.Equal(4, Printed.Split('\n').Count(l => l.StartsWith("cannot ")));
        Assert.True(On("LevelSelection"));
    }

    // The title menu.
    [Fact]
    public void Title_play_shows_the_loading_panel_and_opens_the_main_menu_after_20_seconds()
    {
        StartGame();
        // The first Play, with firstcheck reset to false by the base class, shows the loading
        // panel and plays the button sound.
        Run("press MainMenuUI Play");
        Assert.True(On("LoadingPanel"));
        Assert.Contains("audio: menu_button", Printed);
        // The title scene is still active at 19.8 s, and the main menu is open by 20.1 s.
        Run("wait 19.8");
        Assert.Equal("MainMenu", Scene);
        Run("wait 0.3");
        Assert.Equal("MainMenu_Jordan", Scene);
    }

    [Fact]
    public void Title_play_after_the_first_opens_the_main_menu_at_once()
    {
        MainMenu.firstcheck = true;
        StartGame();
        Run("press MainMenuUI Play");
        Assert.Equal("MainMenu_Jordan", Scene);
    }

    [Fact]
    public void Title_exit_shows_its_ad_and_dialog_no_restores_the_buttons_and_yes_quits()
    {
        StartGame();
        Run("press MainMenuUI Exit");
        // Exit first shows an interstitial, which is reported on the console, then hides the four
        // title buttons behind the dialog.
        Assert.Contains("Interstitial shown by unity in chain 2", Printed);
        Assert.True(On("ExitDialog"));
        foreach (var b in new[] { "BtPlay", "BtMoreApps", "BtRateUs", "BtExit" }) Assert.False(On(b), b);
        // No brings all four buttons back without quitting; Yes then sets QuitRequested.
        Run("press MainMenuUI ButtonNo");
        Assert.False(On("ExitDialog"));
        foreach (var b in new[] { "BtPlay", "BtMoreApps", "BtRateUs", "BtExit" }) Assert.True(On(b), b);
        Assert.False(EngineHost.QuitRequested);
        Run("press MainMenuUI Exit", "press MainMenuUI ButtonYes");
        Assert.True(EngineHost.QuitRequested);
    }

    // The main menu.
    [Fact]
    public void Main_menu_play_opens_mode_selection_and_a_mission_level_starts_the_game()
    {
        Open("MainMenu_Jordan");
        // Play hides the main screen behind LoadingForAd for 5 s before mode selection appears.
        Run("press Menus playButton");
        Assert.False(On("MainMenuScreen"));
        Assert.True(On("LoadingForAd"));
        Assert.Contains("audio: button_click", Printed);
        Run("wait 4.9");
        Assert.False(On("ModeSelection"));
        Run("wait 0.2");
        Assert.False(On("LoadingForAd"));
        Assert.True(On("ModeSelection"));
        // Missions mode stores 2 and opens level selection, where a fresh profile has only level 1
        // open.
        Run("press Menus MissionsMode");
        Assert.Equal(2, PlayerPrefs.GetInt("ModeSelection"));
        Assert.False(On("ModeSelection"));
        Assert.True(On("LevelSelection"));
        Assert.True(Unlocked(1));
        Assert.False(Unlocked(2));
        // Choosing level 1 stores it, and the game scene loads by 5.1 s.
        Run("press Menus PlayLevel 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_level"));
        Run("wait 5.1");
        Assert.Equal("nothing", Scene);
    }

    [Theory]
    [InlineData("Trainigmode", 0)]
    [InlineData("FreeMode", 1)]
    public void Training_and_free_modes_set_the_mode_and_load_the_game_after_5_seconds(string button, int mode)
    {
        Open("MainMenu_Jordan");
        // Training stores mode 0 and free mode stores 1. Both load the game scene after 5 s,
        // checked at 4.9 and 5.1 s.
        Run("press Menus " + button);
        Assert.Equal(mode, PlayerPrefs.GetInt("ModeSelection"));
        Assert.True(On("LoadingForAd"));
        Run("wait 4.9");
        Assert.Equal("MainMenu_Jordan", Scene);
        Run("wait 0.2");
        Assert.Equal("nothing", Scene);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(13)] // level 12 finished
    public void Level_selection_opens_the_levels_up_to_the_stored_unlock(int unlock)
    {
        // A stored unlock of n opens levels 1 to n; 13 opens all twelve.
        PlayerPrefs.SetInt("unlockLevel", unlock);
        Open("MainMenu_Jordan");
        Run("press Menus MissionsMode");
        for (int i = 1; i <= 12; i++) Assert.Equal(i <= unlock, Unlocked(i));
        // Playing the level just below the unlock stores it as the selected level.
        Run("press Menus PlayLevel " + (unlock - 1));
        Assert.Equal(unlock - 1, PlayerPrefs.GetInt("Selected_level"));
    }

    [Fact]
    public void Level_pages_move_one_at_a_time_and_stop_at_both_ends()
    {
        Open("MainMenu_Jordan");
        // Previous on the first page stays on Level1.
        Run("press Menus MissionsMode", "press Menus PreviousLevelClick");
        Assert.True(On("Level1"));
        Run("press Menus NextLevelClick");
        Assert.False(On("Level1"));
        Assert.True(On("Level2"));
        // Together with the earlier press, this makes twelve Next presses from Level1. The last
        // one has no page to go to, so Level12 stays shown.
        for (int i = 0; i < 11; i++) Run("press Menus NextLevelClick");
        Assert.True(On("Level12"));
        Assert.False(On("Level11"));
        Run("press Menus PreviousLevelClick");
        Assert.True(On("Level11"));
        Assert.False(On("Level12"));
    }

    [Fact]
    public void Versus_mode_warns_for_no_enemies_and_starts_with_the_picked_count()
    {
        Open("MainMenu_Jordan");
        Run("press Menus VSMode_btn");
        Assert.True(On("VsDialog"));
        // Dropdown choice 0 gives no enemies, so a warning shows for about 3 s (on at 2.8 s, off
        // at 3.1 s) and the scene stays the same.
        Run("pick EnemyDropdown 0", "press Menus enemy_input");
        Assert.True(On("WarningEnemy"));
        Run("wait 2.8");
        Assert.True(On("WarningEnemy"));
        Run("wait 0.3");
        Assert.False(On("WarningEnemy"));
        Assert.Equal("MainMenu_Jordan", Scene);
        Run("press Menus CompEnedialogbackbtn");
        Assert.False(On("VsDialog"));
        // Picking 3 stores enemiesSpawn 3 and loads the versus scene.
        Run("press Menus VSMode_btn", "pick EnemyDropdown 3", "press Menus enemy_input");
        Assert.Equal(3, PlayerPrefs.GetInt("enemiesSpawn"));
        Assert.Equal("VsModeScene", Scene);
    }

    [Fact]
    public void Main_menu_exit_dialog_no_closes_it_and_yes_quits()
    {
        Open("MainMenu_Jordan");
        Run("press Menus Exit");
        Assert.True(On("ExitPanel"));
        Run("press Menus No");
        Assert.False(On("ExitPanel"));
        Assert.False(EngineHost.QuitRequested);
        Run("press Menus Exit", "press Menus yes");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Main_menu_rate_us_and_more_apps_open_the_store_pages()
    {
        Open("MainMenu_Jordan");
        Run("press Menus OnRateUsMarket", "press Menus MoreAppsClick");
        Assert.Contains("OpenURL: market://details?id=com.examplestudio.armyshooter", Printed);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio", Printed);
    }

    [Fact]
    public void Remove_ads_and_unlock_all_when_paid_hide_their_buttons_and_open_every_level()
    {
        Open("MainMenu_Jordan");
        // Purchases are approved, so both buys complete and hide their buttons.
        UnityPurchasing.ApprovePurchases = true;
        Run("press Menus BuyRemoveAds", "press Menus unlockingLevels");
        Assert.False(On("RemoveAdsButton"));
        Assert.False(On("UnlockAllButton"));
        // Unlock all opens all twelve levels even though no unlock was stored.
        for (int i = 1; i <= 12; i++) Assert.True(Unlocked(i), "level " + i);
    }

    [Fact]
    public void Main_menu_back_buttons_return_from_mode_and_level_selection()
    {
        Open("MainMenu_Jordan");
        // Back from mode selection restores the main screen. lvlmodebtn and BackButton_lvlslction
        // move into and out of level selection, and backButton returns from level selection
        // straight to the main screen.
        Run("press Menus playButton", "wait 5.1", "press Menus Back");
        Assert.True(On("MainMenuScreen"));
        Assert.False(On("ModeSelection"));
        Run("press Menus lvlmodebtn");
        Assert.True(On("LevelSelection"));
        Run("press Menus BackButton_lvlslction");
        Assert.False(On("LevelSelection"));
        Run("press Menus playButton", "wait 5.1", "press Menus MissionsMode", "press Menus backButton");
        Assert.True(On("MainMenuScreen"));
        Assert.False(On("LevelSelection"));
    }

    // The gun shop.
    [Fact]
    public void Gun_shop_buys_the_machine_gun_and_selects_it_for_the_level_selection()
    {
        // 5000 coins minus the machine gun's price of 4000 leaves 1000, which the coins label
        // shows with a leading space.
        PlayerPrefs.SetInt("TotalAmount", 5000);
        Open("MainMenu_Jordan");
        Run("press GunShop Next");
        Assert.True(On("Gun1"));
        Assert.True(On("BuyGun"));
        Assert.True(On("PriceMachineGun"));
        Run("press GunShop Buy_Weapon");
        Assert.Equal(1, PlayerPrefs.GetInt("machinegun"));
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalAmount"));
        Assert.Equal(" 1000", Get<Text>("CoinsText").text);
        Assert.False(On("BuyGun"));
        Assert.True(On("SelectGun"));
        // Selecting stores gun index 1 and leaves the shop for level selection.
        Run("press GunShop SelectWeapon");
        Assert.Equal(1, PlayerPrefs.GetInt("GunIndex"));
        Assert.False(On("GunShop"));
        Assert.True(On("LevelSelection"));
    }

    [Fact]
    public void Gun_shop_browsing_wraps_around_both_ways()
    {
        Open("MainMenu_Jordan");
        // Previous from the first gun wraps to Gun2, shown with ImgAk47 and PriceAk47 and no
        // select button; Next wraps back to Gun0, which is already selectable.
        Run("press GunShop Previous");
        Assert.True(On("Gun2"));
        Assert.False(On("Gun0"));
        Assert.True(On("ImgAk47"));
        Assert.True(On("PriceAk47"));
        Assert.False(On("SelectGun"));
        Run("press GunShop Next");
        Assert.True(On("Gun0"));
        Assert.False(On("Gun2"));
        Assert.True(On("ImgM1991"));
        Assert.True(On("SelectGun"));
        Assert.False(On("BuyGun"));
    }

    [Fact]
    public void Gun_shop_with_enough_coins_for_both_buys_machine_gun_then_ak47()
    {
        PlayerPrefs.SetInt("TotalAmount", 11000);
        Open("MainMenu_Jordan");
        // From Gun2 with 11000 coins, a single buy press takes both guns, and their prices use up
        // all 11000.
        Run("press GunShop Previous", "press GunShop Buy_Weapon");
        Assert.Equal(1, PlayerPrefs.GetInt("machinegun"));
        Assert.Equal(1, PlayerPrefs.GetInt("ak47"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalAmount"));
    }

    [Fact]
    public void Gun_shop_with_too_few_coins_shows_the_message_for_1_second()
    {
        // 3999 is one short of the machine gun's 4000: nothing is bought, and the message stays
        // for about 1 s.
        PlayerPrefs.SetInt("TotalAmount", 3999);
        Open("MainMenu_Jordan");
        Run("press GunShop Next", "press GunShop Buy_Weapon");
        Assert.True(On("NoEnoughCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("machinegun"));
        Assert.Equal(3999, PlayerPrefs.GetInt("TotalAmount"));
        Run("wait 0.9");
        Assert.True(On("NoEnoughCoins"));
        Run("wait 0.2");
        Assert.False(On("NoEnoughCoins"));
    }

    [Fact]
    public void Grenade_packs_cost_2000_each_and_add_to_the_ammo_an_unknown_pack_shows_the_message()
    {
        PlayerPrefs.SetInt("TotalAmount", 14000);
        PlayerPrefs.SetInt("GrenadeAmmo", 3);
        Open("MainMenu_Jordan");
        // The shop starts from 14000 coins and 3 grenades.
        Run("press GunShop OpenGrenadeDlg");
        Assert.True(On("GrenadeDialog"));
        // Pack 5 costs 5 × 2000 = 10000, which leaves 8 grenades and 4000 coins.
        Run("press GunShop BuyGrenade 5");
        Assert.Equal(8, PlayerPrefs.GetInt("GrenadeAmmo"));
        Assert.Equal(4000, PlayerPrefs.GetInt("TotalAmount"));
        Assert.False(On("NoEnoughCoins"));
        // Pack 4 is not sold, so it only shows the message and changes nothing.
        Run("press GunShop BuyGrenade 4");
        Assert.True(On("NoEnoughCoins"));
        Assert.Equal(8, PlayerPrefs.GetInt("GrenadeAmmo"));
        Assert.Equal(4000, PlayerPrefs.GetInt("TotalAmount"));
        // Pack 2 costs 4000, which leaves 10 grenades and no coins.
        Run("press GunShop BuyGrenade 2");
        Assert.Equal(10, PlayerPrefs.GetInt("GrenadeAmmo"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalAmount"));
        Run("press GunShop CloseGrenadeDlog");
        Assert.False(On("GrenadeDialog"));
    }

    [Fact]
    public void Gun_shop_back_returns_to_the_main_menu_screen()
    {
        Open("MainMenu_Jordan");
        // Back from the gun shop returns to the main menu screen.
        Run("press Menus playButton", "press GunShop Back_Btn_GunSelction");
        Assert.True(On("MainMenuScreen"));
        Assert.False(On("GunShop"));
    }

    // The weapon shop.
    [Fact]
    public void Weapon_shop_buys_a_weapon_and_plays_with_it()
    {
        // The weapon shop uses the Coins key, not TotalAmount, and shows it as "N $ ".
        PlayerPrefs.SetInt("Coins", 500);
        Open("MainMenu_Jordan");
        Assert.Equal("500 $ ", Get<Text>("WeaponCoins").text);
        // Weapon 1 costs 300: 500 - 300 = 200, and its button switches from buy to play.
        Run("press WeaponShop ShowNextVehilce", "press WeaponShop PurchaseVehicle");
        Assert.Equal(1, PlayerPrefs.GetInt("WeaponBuy1"));
        Assert.Equal("200 $ ", Get<Text>("WeaponCoins").text);
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.True(On("WeaponPlay"));
        Assert.False(On("WeaponBuy"));
        // Play loads the Gameplay scene, with the shown weapon stored as SelectedWeapon.
        Run("press WeaponShop PlayGame");
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedWeapon"));
    }

    [Fact]
    public void Weapon_shop_browsing_stops_at_the_ends_and_prices_unbought_weapons()
    {
        Open("MainMenu_Jordan");
        // Previous at weapon 0 stays put. Three Next presses stop at Weapon2, the last one, priced
        // 600, and going back shows weapon 1's price of 300.
        Run("press WeaponShop ShowPreviousVehilce");
        Assert.True(On("Weapon0"));
        Assert.True(On("WeaponPlay"));
        Assert.False(On("WeaponBuy"));
        Run("press WeaponShop ShowNextVehilce", "press WeaponShop ShowNextVehilce", "press WeaponShop ShowNextVehilce");
        Assert.True(On("Weapon2"));
        Assert.False(On("Weapon1"));
        Assert.True(On("WeaponBuy"));
        Assert.False(On("WeaponPlay"));
        Assert.Equal("600 $ ", Get<Text>("WeaponBuyText").text);
        Run("press WeaponShop ShowPreviousVehilce");
        Assert.True(On("Weapon1"));
        Assert.Equal("300 $ ", Get<Text>("WeaponBuyText").text);
    }

    [Fact]
    public void Weapon_shop_with_too_few_coins_buys_nothing()
    {
        // 299 is one below weapon 1's price: the console says so, and the coins and buttons stay
        // unchanged.
        PlayerPrefs.SetInt("Coins", 299);
        Open("MainMenu_Jordan");
        Run("press WeaponShop ShowNextVehilce", "press WeaponShop PurchaseVehicle");
        Assert.Contains("Not Enough Coins", Printed);
        Assert.Equal(0, PlayerPrefs.GetInt("WeaponBuy1"));
        Assert.Equal("299 $ ", Get<Text>("WeaponCoins").text);
        Assert.True(On("WeaponBuy"));
        Assert.False(On("WeaponPlay"));
    }

    [Fact]
    public void Weapon_shop_main_menu_loads_the_title_scene()
    {
        Open("MainMenu_Jordan");
        // Main menu from the weapon shop loads the title scene.
        Run("press WeaponShop ShowMainMenu");
        Assert.Equal("MainMenu", Scene);
    }
}

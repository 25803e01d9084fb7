/*
 * Drives the MainMenu scene and its vehicle and level selection canvases through the Play base
 * class. Commands are handler names joined to the MM, VS and LS prefixes, and tests assert on
 * controller UI objects, preference values, sounds played and lines in Log. OpenVehicles and
 * OpenLevels load the menu and walk forward through Play and Select with 0.1-second waits, so each
 * selection test starts from a fresh scene with its own preference pairs. Store purchases are
 * logged as unpaid unless Pay is used, which lets tests check both the refused and the granted
 * path.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The MainMenu scene's jobs (M1-M8, V1-V6, L1-L4), played through the host's commands, and the rules they rest on.
/// </summary>
public class MenuTests : Play
{
    /// <summary>
    /// This log line is counted to see how many times the selection interstitial was shown.
    /// </summary>
    const string Selection = "Ads: interstitial shown inter-selection";
    /// <summary>
    /// Prefixes joined to handler names to form commands, so MM + "stay" gives
    /// "MainMenuController.stay".
    /// </summary>
    const string MM = "MainMenuController.", VS = "VehicleSelectionController.", LS = "LevelSelectionController.";

    /// <summary>
    /// Splitting gives one more piece than there are non-overlapping matches: "a x b x" split on
    /// "x" has 3 pieces and counts 2.
    /// </summary>
    int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }

    /// <summary>
    /// Stopping the sound first means isPlaying afterwards proves that this command started it, not
    /// an earlier click.
    /// </summary>
    bool Clicked(AudioSource sound, string command)
    {
        sound.Stop();
        Do(command);
        return sound.isPlaying;
    }

    /// <summary>
    /// Without the paid mark, these tests show the purchase logging "not paid, nothing granted".
    /// </summary>
    void Pay(string command)
    {
        IAPPlugin.instance.PayNextPurchase();
        Do(command);
    }

    /// <summary>
    /// Counts the active children among the first twelve of a stat bar, so the bar needs at least
    /// 12 children; taxi 4's acceleration bar, for example, has 10 lit.
    /// </summary>
    static int Lit(GameObject bar)
    {
        return Enumerable.Range(0, 12).Count(i => bar.transform.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>
    /// Loads the menu with the given preferences, clicks Play and waits 0.1 seconds for the vehicle
    /// selection canvas before looking up its controller.
    /// </summary>
    VehicleSelectionController OpenVehicles(params object[] prefs)
    {
        Load("MainMenu", prefs);
        Do(MM + "PlayButtonClicked", "wait 0.1");
        return Find<VehicleSelectionController>();
    }

    /// <summary>
    /// Selects whichever vehicle the screen opened on, which leads to level selection.
    /// </summary>
    LevelSelectionController OpenLevels(params object[] prefs)
    {
        OpenVehicles(prefs);
        Do(VS + "SelectButtonClicked", "wait 0.1");
        return Find<LevelSelectionController>();
    }

    [Fact]
    public void M1_Open_the_menu()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // A first open shows the banner, requests the end-of-gameplay interstitial, shows the
        // cross-promo button and stores Taxi1Unlocked 1.
        Assert.Contains("Ads: banner shown", Log);
        Assert.Contains("Ads: interstitial requested inter-gameplay-end", Log);
        Assert.Contains("CrossPromo: ad button shown", Log);
        Assert.Equal(1, Pref("Taxi1Unlocked"));
        Assert.True(menu.unlockAllGamePanel.activeSelf && menu.btnRemoveAds.activeSelf && menu.storeBtn.activeSelf);

        // RemoveAds alone hides only the remove-ads button; the store and the other buttons stay.
        Load("MainMenu", "RemoveAds", 1);
        menu = Find<MainMenuController>();
        Assert.False(menu.btnRemoveAds.activeSelf);
        Assert.True(menu.storeBtn.activeSelf && menu.removeAdsInappStoreBtn.activeSelf && menu.unlockAllGamePanel.activeSelf);

        // megabundle 1 hides every store-related button even when RemoveAds is 0.
        Load("MainMenu", "RemoveAds", 0, "megabundle", 1);
        menu = Find<MainMenuController>();
        Assert.All(new[] { menu.btnRemoveAds, menu.storeBtn, menu.levelsInappStoreBtn, menu.megaBundleInappStoreBtn, menu.removeAdsInappStoreBtn,
            menu.vehiclesInappStoreBtn, menu.unlockAllGamePanel }, b => Assert.False(b.activeSelf));
    }

    [Fact]
    public void M2_Play_opens_vehicle_selection()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // Play shows the selection interstitial once, swaps the menu for the vehicle selection
        // canvas and hides the cross-promo button.
        Assert.True(Clicked(menu.buttonSound, MM + "PlayButtonClicked"));
        Assert.Equal(1, Count(Selection));
        Assert.True(menu.vehicleSelectionCanvas.activeSelf);
        Assert.False(menu.gameObject.activeSelf);
        Assert.Contains("CrossPromo: ad button hidden", Log);
    }

    [Fact]
    public void M3_About_and_settings_open_and_close()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // Each open and close handler plays the button sound and shows or hides its screen.
        Assert.True(Clicked(menu.buttonSound, MM + "AboutUsButtonClicked"));
        Assert.True(menu.aboutUsScreen.activeSelf);
        Assert.True(Clicked(menu.buttonSound, MM + "CloseAboutUs"));
        Assert.False(menu.aboutUsScreen.activeSelf);
        Assert.True(Clicked(menu.buttonSound, MM + "SettingButtonClicked"));
        Assert.True(menu.SettingScreen.activeSelf);
        Assert.True(Clicked(menu.buttonSound, MM + "CloseSettings"));
        Assert.False(menu.SettingScreen.activeSelf);
    }

    [Fact]
    public void M4_Escape_opens_exit_panel_once_until_stay()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // Escape opens the exit panel and shows the selection interstitial. Further Escapes add
        // none until stay closes the panel, after which Escape shows it again. The app quits only
        // through the quit button.
        Do("key Escape");
        Assert.True(menu.exitPanel.activeSelf);
        Assert.Equal(1, Count(Selection));
        Do("key Escape", "key Escape");
        Assert.Equal(1, Count(Selection));
        Do(MM + "stay", "key Escape");
        Assert.Equal(2, Count(Selection));
        Assert.DoesNotContain("Application.Quit", Log);
        Do(MM + "gameQuitBtnClicked");
        Assert.Contains("Application.Quit", Log);
    }

    [Fact]
    public void M5_More_games_and_other_buttons()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // Each of these buttons plays the click sound, but MoreGames is the only one that opens a
        // URL.
        Assert.True(Clicked(menu.buttonSound, MM + "MoreGames"));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/developer?id=Example+Games+Team", Log);
        foreach (string button in new[] { "RateUsButtonClicked", "PolicyButton", "FbButton", "UtubeButton", "RemoveAdsButtonClicked" })
        {
            Assert.True(Clicked(menu.buttonSound, MM + button), button);
        }
        Assert.Equal(1, Count("Application.OpenURL"));
    }

    [Fact]
    public void M6_Store_unpaid_grants_nothing_paid_is_applied()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // Unpaid purchases and a restore with nothing paid each log a refusal, leave every related
        // preference at 0 and keep the buttons in place.
        Do(MM + "megaBundleInapp", MM + "unlockVehiclesInapp", MM + "unlockLevelsInapp",
            MM + "removeAdsInapp", MM + "restore");
        foreach (string id in new[] { "megabundle", "unlockvehicles", "unlocklevels", "removeads" })
        {
            Assert.Contains("IAP: com.purchase." + id + " not paid, nothing granted", Log);
        }
        Assert.Contains("IAP: restore found no paid purchase, nothing granted", Log);
        Assert.All(new[] { "megabundle", "RemoveAds", "Taxi2Unlocked", "LevelUnlocked" }, k => Assert.Equal(0, Pref(k)));
        Assert.True(menu.btnRemoveAds.activeSelf && menu.storeBtn.activeSelf);

        // The store panel is switched on first, because the paid purchases below are checked for
        // their effect on its buttons.
        menu.storepanel.SetActive(true);
        // Each paid item hides only its own buttons: remove ads, then all four taxis, then
        // LevelUnlocked 15. The mega bundle and store buttons stay while the bundle is unbought.
        Pay(MM + "removeAdsInapp");
        Assert.Equal(1, Pref("RemoveAds"));
        Assert.False(menu.btnRemoveAds.activeSelf || menu.removeAdsInappStoreBtn.activeSelf);
        Pay(MM + "unlockVehiclesInapp");
        Assert.All(new[] { 1, 2, 3, 4 }, n => Assert.Equal(1, Pref("Taxi" + n + "Unlocked")));
        Assert.False(menu.vehiclesInappStoreBtn.activeSelf);
        Pay(MM + "unlockLevelsInapp");
        Assert.Equal(15, Pref("LevelUnlocked"));
        Assert.False(menu.levelsInappStoreBtn.activeSelf);
        Assert.True(menu.megaBundleInappStoreBtn.activeSelf && menu.storeBtn.activeSelf);
    }

    [Fact]
    public void Paid_mega_bundle_applies_in_menu_and_GamePlay()
    {
        Load("MainMenu");
        var menu = Find<MainMenuController>();
        // A paid bundle sets RemoveAds, megabundle and all four taxi flags to 1 and LevelUnlocked
        // to 15, and hides every store button.
        Pay(MM + "megaBundleInapp");
        Assert.All(new[] { "RemoveAds", "megabundle", "Taxi1Unlocked", "Taxi2Unlocked", "Taxi3Unlocked", "Taxi4Unlocked" }, k => Assert.Equal(1, Pref(k)));
        Assert.Equal(15, Pref("LevelUnlocked"));
        Assert.All(new[] { menu.btnRemoveAds, menu.storeBtn, menu.levelsInappStoreBtn, menu.megaBundleInappStoreBtn, menu.removeAdsInappStoreBtn,
            menu.vehiclesInappStoreBtn }, b => Assert.False(b.activeSelf));

        // In GamePlay the bundle button shows while megabundle is 0, and a paid purchase there
        // grants the same level unlock.
        Load("GamePlay", "megabundle", 0, "LevelUnlocked", 0, "CurrentLevel", 1);
        var ui = Find<GPUIController>();
        Assert.True(ui.megaBundleBtn.activeSelf);
        Pay("GPUIController.megaBundleInapp");
        Assert.False(ui.megaBundleBtn.activeSelf);
        Assert.Equal(1, Pref("megabundle"));
        Assert.Equal(15, Pref("LevelUnlocked"));
    }

    [Fact]
    public void M7_About_link_opens_first_url_with_that_name()
    {
        Load("MainMenu");
        Do(MM + "AboutUsButtonClicked", "wait 0.1");
        // A second "privacy" entry is appended with another URL. The click still opens the first
        // entry's URL, so the first name match wins.
        Find<HrefManager>().hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "privacy", hyperlinkURL = "https://other.example" });
        Do("TextPic.onHrefClick privacy");
        Assert.Contains("Application.OpenURL: https://example.com/privacy", Log);
        // An unknown link name opens nothing and only logs the click.
        Do("TextPic.onHrefClick nowhere");
        Assert.Contains("Click on the nowhere", Log);
        Assert.Equal(1, Count("Application.OpenURL"));
        // After the About screen is reopened, the website link opens a second URL.
        Do(MM + "CloseAboutUs", MM + "AboutUsButtonClicked", "TextPic.onHrefClick website");
        Assert.Equal(2, Count("Application.OpenURL"));
    }

    [Fact]
    public void M8_Menu_decor_turns_and_swings()
    {
        Load("MainMenu");
        var rotator = Find<SpriteMaskExample06Rotator>();
        Transform scaled = Find<SpriteMaskExample06Scaller>().target, moved = Find<SpriteMaskExample06Translator>().target;
        // Samples every 0.02 seconds for 400 steps, about 8 seconds, then checks each value's
        // range rounded to two places. Scale x and y swing between 0.8 and 1.2, position x between
        // -1 and 3, and position y stays at 1.
        var samples = Enumerable.Range(0, 400).Select(i =>
        {
            Do("wait 0.02");
            return new[] { scaled.localScale.x, scaled.localScale.y, moved.position.x, moved.position.y };
        }).ToList();
        Assert.Equal(new[] { 0.8, 1.2, 0.8, 1.2, -1, 3, 1, 1 },
            Enumerable.Range(0, 4).SelectMany(k => new[] { samples.Min(v => v[k]), samples.Max(v => v[k]) }).Select(v => System.Math.Round(v, 2)));
        // The rotators turn 10 degrees per second of Time.time. The clockwise one reads that
        // angle, and the counterclockwise one reads 360 minus it.
        float turned = 10 * Time.time;
        Assert.Equal(turned, rotator.clockwise[0].rotation.eulerAngles.z, 1);
        Assert.Equal(360 - turned, rotator.counterclockwise[0].rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void V1_Open_shows_the_saved_vehicle()
    {
        // Opening with CurrentTaxi 4 puts taxi 4 at x 0 and taxi 3 at x -4, and shows its price of
        // 120000 and the strength 9 taken from Taxi4Strength.
        var vs = OpenVehicles("CurrentTaxi", 4, "MyCoins", 1234, "Taxi4Strength", 9, "Taxi2Unlocked", 1, "Taxi3Unlocked", 1, "Taxi4Unlocked", 1);
        Assert.Equal(4, vs.mainCar);
        Assert.Equal(0, vs.taxi_4.transform.position.x);
        Assert.Equal(-4, vs.taxi_3.transform.position.x);
        Assert.Equal(new[] { "1234", "120000", "Strength: 9" }, new[] { vs.myCoinsTxt.text, vs.taxiCoinsTxt.text, vs.strengthTxt.text });
        // Taxi 4's bars show acceleration 10, controls 12, strength 12 and fuel 11 lit out of 12.
        Assert.Equal(new[] { 10, 12, 12, 11 }, new[] { Lit(vs.acceleration), Lit(vs.controls), Lit(vs.strength), Lit(vs.fuel) });
        // On the last vehicle the right button is hidden.
        Assert.False(vs.btnRight.activeSelf);
        Assert.True(vs.btnLeft.activeSelf && vs.btnUnlockAll.activeSelf && vs.unlockAllVehiclesPanel.activeSelf);
        // After going back and reopening, the unlock-all button is hidden.
        Do(VS + "BackButtonClicked", MM + "PlayButtonClicked");
        Assert.False(vs.btnUnlockAll.activeSelf);
    }

    [Fact]
    public void V2_Browse_left_and_right()
    {
        var vs = OpenVehicles("Taxi3Unlocked", 1);
        // From taxi 1, Right slides taxi 2 to x 0 and taxi 1 to -4 within 1.1 seconds. It plays
        // the scroll sound and taxi 2's engine sound, and shows the lock because Taxi2Unlocked is
        // unset.
        Do(VS + "RightButtonClicked", "wait 1.1");
        Assert.Equal(0, vs.taxi_2.transform.position.x);
        Assert.Equal(-4, vs.taxi_1.transform.position.x);
        Assert.True(vs.btnLeft.activeSelf && vs.iconLock.activeSelf && vs.btnUnlockAll.activeSelf && vs.TrailBikeSound.isPlaying && vs.scrollSound.isPlaying);
        Assert.False(vs.SportsBikeSound.isPlaying);
        // Taxi 2 costs 800 coins and has strength 5.
        Assert.Equal(new[] { "800", "Strength: 5" }, new[] { vs.taxiCoinsTxt.text, vs.strengthTxt.text });
        Assert.Equal(new[] { 4, 6, 7, 8 }, new[] { Lit(vs.acceleration), Lit(vs.controls), Lit(vs.strength), Lit(vs.fuel) });
        // Taxi 3 is unlocked by preference, so the lock and the unlock-all button hide.
        Do(VS + "RightButtonClicked");
        Assert.False(vs.iconLock.activeSelf || vs.btnUnlockAll.activeSelf);
        Assert.True(vs.HarleyDavidsonSound.isPlaying);
        Assert.Equal(11, Lit(vs.acceleration));
        // Taxi 4 is the last vehicle, priced 120000.
        Do(VS + "RightButtonClicked");
        Assert.False(vs.btnRight.activeSelf);
        Assert.Equal("120000", vs.taxiCoinsTxt.text);
        Do(VS + "LeftButtonClicked");
        Assert.True(vs.btnRight.activeSelf);
        // Back on taxi 1, the left button and the lock hide and the price shows 0.
        Do(VS + "LeftButtonClicked", VS + "LeftButtonClicked", "wait 1.1");
        Assert.Equal(1, vs.mainCar);
        Assert.Equal(0, vs.taxi_1.transform.position.x);
        Assert.False(vs.btnLeft.activeSelf || vs.iconLock.activeSelf);
        Assert.True(vs.SportsBikeSound.isPlaying);
        Assert.Equal("0", vs.taxiCoinsTxt.text);
    }

    [Fact]
    public void V3_Select_unlocked_goes_on_locked_offers_video()
    {
        var vs = OpenVehicles("Taxi2Unlocked", 2, "Taxi3Unlocked", 1);
        PlayerPrefs.SetInt("Taxi1Unlocked", 0);
        // Taxi2Unlocked set to 2 still counts as locked, so selecting taxi 2 offers the video
        // panel and leaves CurrentTaxi unset.
        Do(VS + "RightButtonClicked", VS + "SelectButtonClicked");
        Assert.True(vs.watchVideoUnlockVehiclePanel.activeSelf);
        Assert.False(vs.levelSelectionCanvas.activeSelf);
        Assert.Equal(0, Pref("CurrentTaxi"));

        // Selecting the unlocked taxi 3 stores CurrentTaxi 3 and moves on to level selection.
        Do(VS + "RightButtonClicked", VS + "SelectButtonClicked", "wait 0.1");
        Assert.Equal(3, Pref("CurrentTaxi"));
        Assert.True(vs.levelSelectionCanvas.activeSelf);
        Assert.False(vs.gameObject.activeSelf);
        Assert.Equal(1, Count(Selection));

        // Taxi 1 can still be selected although its preference was set to 0 after the screen
        // opened. The selection interstitial count reaches 2.
        Do(LS + "BackButtonClicked", VS + "LeftButtonClicked", VS + "LeftButtonClicked",
            VS + "SelectButtonClicked");
        Assert.Equal(1, Pref("CurrentTaxi"));
        Assert.True(vs.levelSelectionCanvas.activeSelf);
        Assert.Equal(2, Count(Selection));
    }

    [Fact]
    public void V4_Unlock_with_coins()
    {
        var vs = OpenVehicles("MyCoins", 1800);
        // With 1800 coins, taxi 2 at 800 leaves 1000; it is unlocked, made current, and level
        // selection opens.
        Do(VS + "RightButtonClicked", VS + "UnlockButtonClicked");
        Assert.Equal(new[] { 1000, 1, 2 }, new[] { Pref("MyCoins"), Pref("Taxi2Unlocked"), Pref("CurrentTaxi") });
        Assert.True(vs.levelSelectionCanvas.activeSelf);

        Do(LS + "BackButtonClicked", VS + "RightButtonClicked", VS + "UnlockButtonClicked");
        // Taxi 3 then takes the remaining 1000, leaving 0.
        Assert.Equal(new[] { 0, 1, 3 }, new[] { Pref("MyCoins"), Pref("Taxi3Unlocked"), Pref("CurrentTaxi") });

        // Taxi 4 can't be afforded, so nothing changes and CurrentTaxi stays 3. A message shows
        // for about 2 seconds: still up at 1.9, gone by 2.1.
        Do(LS + "BackButtonClicked", VS + "RightButtonClicked", VS + "UnlockButtonClicked");
        Assert.Equal(new[] { 0, 0, 3 }, new[] { Pref("MyCoins"), Pref("Taxi4Unlocked"), Pref("CurrentTaxi") });
        Assert.False(vs.levelSelectionCanvas.activeSelf);
        Assert.True(vs.infoDialog.activeSelf);
        Assert.StartsWith("Opps! You don't have enough coins.", vs.infoDialog.transform.GetChild(0).GetComponent<Text>().text);
        Do("wait 1.9");
        Assert.True(vs.infoDialog.activeSelf);
        Do("wait 0.2");
        Assert.False(vs.infoDialog.activeSelf);
    }

    [Fact]
    public void V5_Watch_video_unlocks_the_vehicle()
    {
        var vs = OpenVehicles();
        // A rewarded video unlocks taxi 2 both in the preference and in the controller's own
        // field.
        Do(VS + "RightButtonClicked", VS + "SelectButtonClicked", VS + "watchVideoUnlockVehicle");
        Assert.Equal(1, Pref("Taxi2Unlocked"));
        Assert.Equal(1, vs.taxi2Unlocked);
        Assert.False(vs.iconLock.activeSelf || vs.watchVideoUnlockVehiclePanel.activeSelf || vs.noAdsAvailablePanel.activeSelf);

        Do(VS + "RightButtonClicked", VS + "SelectButtonClicked");
        // Without a loaded ad, taxi 3 stays locked and the no-ads panel shows.
        AdsPlugin.Instance.rewardedLoaded = false;
        Do(VS + "watchVideoUnlockVehicle");
        Assert.True(vs.noAdsAvailablePanel.activeSelf && vs.iconLock.activeSelf);
        Assert.False(vs.watchVideoUnlockVehiclePanel.activeSelf);
        Assert.Equal(0, Pref("Taxi3Unlocked"));
    }

    [Fact]
    public void V6_Coins_video_buy_all_and_back()
    {
        var vs = OpenVehicles("MyCoins", 120);
        // A rewarded coin video adds 50, so 120 becomes 170.
        Do(VS + "RewardedVideoAdShown");
        Assert.Equal(170, Pref("MyCoins"));
        Assert.Equal("170", vs.myCoinsTxt.text);

        // The unpaid unlock-all purchase changes nothing. The paid one unlocks all four taxis and
        // hides the lock, price and unlock controls on the current vehicle, leaving Select.
        Do(VS + "RightButtonClicked", VS + "unlockVehiclesInapp");
        Assert.Contains("IAP: com.purchase.unlockvehicles not paid, nothing granted", Log);
        Assert.Equal(0, Pref("Taxi2Unlocked"));
        Pay(VS + "unlockVehiclesInapp");
        Assert.All(new[] { 1, 2, 3, 4 }, n => Assert.Equal(1, Pref("Taxi" + n + "Unlocked")));
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { vs.taxi1Unlocked, vs.taxi2Unlocked, vs.taxi3Unlocked, vs.taxi4Unlocked });
        Assert.False(vs.btnUnlock.activeSelf || vs.iconLock.activeSelf || vs.PriceOfBike.activeSelf || vs.btnUnlockAll.activeSelf);
        Assert.True(vs.btnSelect.activeSelf);

        // Back returns to the main menu canvas and swaps the selection music object for the menu
        // one.
        Assert.True(Clicked(vs.buttonSound, VS + "BackButtonClicked"));
        Assert.True(vs.mainMenuCanvas.activeSelf && vs.MainMenuSound.activeSelf);
        Assert.False(vs.SelectionSound.activeSelf || vs.gameObject.activeSelf);
    }

    [Fact]
    public void L1_Open_and_browse_the_cards()
    {
        // With three levels unlocked, the first card shows no left button and no lock.
        var ls = OpenLevels("LevelUnlocked", 3);
        Assert.Equal(1, ls.currentLevelSelected);
        Assert.False(ls.btnLeft.activeSelf || ls.iconLock.activeSelf);
        // Cards 2 and 3 are open. Card 4 is locked, showing the disabled select along with the
        // normal one, with card 4 at x 0 and card 3 at -6.
        Do(LS + "RightButtonClicked", LS + "RightButtonClicked", "wait 1.1");
        Assert.True(ls.btnLeft.activeSelf && ls.scrollSound.isPlaying);
        Assert.False(ls.iconLock.activeSelf || ls.btnSelect_Disabled.activeSelf);
        Do(LS + "RightButtonClicked", "wait 1.1");
        Assert.Equal(4, ls.currentLevelSelected);
        Assert.Equal(0, ls.card_4.transform.position.x);
        Assert.Equal(-6, ls.card_3.transform.position.x);
        Assert.True(ls.iconLock.activeSelf && ls.btnSelect_Disabled.activeSelf && ls.btnSelect.activeSelf);
        // Eleven more clicks go from card 4 to the last card, 15, where the right button hides.
        for (int i = 0; i < 11; i++)
        {
            Do(LS + "RightButtonClicked");
        }
        Assert.Equal(15, ls.currentLevelSelected);
        Assert.False(ls.btnRight.activeSelf);
        Do(LS + "LeftButtonClicked");
        Assert.Equal(14, ls.currentLevelSelected);
        Assert.True(ls.btnRight.activeSelf);
    }

    [Fact]
    public void L2_Select_loads_an_unlocked_level()
    {
        var ls = OpenLevels("LevelUnlocked", 2);
        // With two levels unlocked, level 3 is locked, so Select offers a video instead of
        // loading.
        Do(LS + "RightButtonClicked", LS + "RightButtonClicked", LS + "SelectButtonClicked");
        Assert.True(ls.watchVideoPanel.activeSelf);
        Assert.False(ls.loadingScreen.activeSelf);
        Do(LS + "LeftButtonClicked");
        // Level 2 loads: the gameplay interstitial shows, CurrentLevel is stored, and the scene
        // index changes from 1 to 2 after 0.1 seconds.
        Assert.True(Clicked(ls.buttonSound, LS + "SelectButtonClicked"));
        Assert.Contains("Ads: interstitial shown inter-gameplay-end", Log);
        Assert.True(ls.loadingScreen.activeSelf);
        Assert.Equal(2, Pref("CurrentLevel"));
        Assert.Equal(1, Application.loadedLevel);
        Do("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void L3_Video_plays_a_locked_level_once()
    {
        var ls = OpenLevels("LevelUnlocked", 1);
        // Watching the video for the locked level 2 stores it as current and loads it.
        Do(LS + "RightButtonClicked", LS + "SelectButtonClicked", LS + "playLevelOneTimeFunc");
        Assert.Equal(2, Pref("CurrentLevel"));
        Assert.True(ls.loadingScreen.activeSelf);
        Assert.False(ls.watchVideoPanel.activeSelf);
        Do("wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        // Completing level 2 this way leaves LevelUnlocked at 1.
        Do("wait 2.2", "GPUIController.HideObjectiveDialog", "enter Pickup_1", "wait 1", "enter Drop_1");
        Assert.True(Find<GPUIController>().levelCompleteDialog.activeSelf);
        Assert.Equal(1, Pref("LevelUnlocked"));

        ls = OpenLevels();
        Do(LS + "RightButtonClicked", LS + "SelectButtonClicked");
        // A second try without a loaded ad shows the no-ads panel and stays in the menu scene.
        AdsPlugin.Instance.rewardedLoaded = false;
        Do(LS + "playLevelOneTimeFunc", "wait 0.1");
        Assert.True(ls.noAdsAvailablePanel.activeSelf);
        Assert.False(ls.watchVideoPanel.activeSelf || ls.loadingScreen.activeSelf);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void L4_Watch_video_level_back_and_buy_all_levels()
    {
        var ls = OpenLevels("LevelUnlocked", 1);
        // The WatchVideo path also plays the locked level 2.
        Do(LS + "RightButtonClicked", LS + "WatchVideo", LS + "PlayWatchVedioLevel", "wait 0.1");
        Assert.Equal(2, Pref("CurrentLevel"));
        Assert.Equal(2, Application.loadedLevel);

        ls = OpenLevels();
        // The unpaid unlock-all keeps the lock. The paid one sets LevelUnlocked 15 and clears the
        // lock and the disabled select.
        Do(LS + "RightButtonClicked", LS + "unlockLevelsInapp");
        Assert.Contains("IAP: com.purchase.unlocklevels not paid, nothing granted", Log);
        Assert.True(ls.iconLock.activeSelf && ls.btnUnlockAll.activeSelf);
        Pay(LS + "unlockLevelsInapp");
        Assert.Equal(15, Pref("LevelUnlocked"));
        Assert.False(ls.btnUnlockAll.activeSelf || ls.iconLock.activeSelf || ls.btnSelect_Disabled.activeSelf);

        // Back plays the button sound and returns to vehicle selection.
        Assert.True(Clicked(ls.buttonSound, LS + "BackButtonClicked"));
        Assert.True(ls.vehicleSelectionCanvas.activeSelf);
        Assert.False(ls.gameObject.activeSelf);
    }
}

/*
 * Drives the GamePlay scene through the Play base class. Each test loads the scene with preference
 * pairs and runs text commands through Do: waits, trigger entries, delegate events and button
 * handlers. It then asserts on the cached UI, vehicle manager and bike objects, on preferences
 * read through Pref, on Time.timeScale and on lines in Log. Level or Playing must run before the
 * cached fields are used, since those fields are filled only there. Static flags on
 * VehicleManagerController and LevelSelectionController are shared across tests, so the
 * constructor clears them, and the tests that set them clear them again.
 */
using System.Linq;
using System.Text.RegularExpressions;
using RVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The GamePlay scene and its triggers (jobs G1-G12, T1-T9), played through the host's scene and commands.
/// </summary>
public class GamePlayTests : Play
{
    /// <summary>
    /// Set by Level after every load, so a test that loads a second time must read these only after
    /// that call.
    /// </summary>
    GPUIController ui;
    VehicleManagerController vm;
    GameObject bike;

    /// <summary>
    /// xUnit creates a new instance for each test, but static fields last for the whole run. Both
    /// flags are reset here so that _bike, which changes how a stuck bike is handled, and
    /// playLevelOneTime, which stops unlocking, don't carry over from an earlier test.
    /// </summary>
    public GamePlayTests()
    {
        VehicleManagerController._bike = false;
        LevelSelectionController.playLevelOneTime = false;
    }

    /// <summary>
    /// Puts CurrentLevel and CurrentTaxi 2 ahead of any extra key/value pairs. For example,
    /// Level(3, "MyCoins", 40) passes CurrentLevel 3, CurrentTaxi 2 and MyCoins 40. G1 checks that
    /// this taxi value gives the bike object named Bike_2.
    /// </summary>
    void Level(int level, params object[] prefs)
    {
        Load("GamePlay", new object[] { "CurrentLevel", level, "CurrentTaxi", 2 }.Concat(prefs).ToArray());
        ui = GPUIController._instance;
        vm = Find<VehicleManagerController>();
        bike = Find<PlayerScript>().gameObject;
    }

    /// <summary>
    /// The objective dialog appears between 1.9 and 2.1 seconds after load (see G1), so waiting 2.1
    /// seconds makes sure it is up before HideObjectiveDialog dismisses it. G2 shows that
    /// dismissing it starts the level timer.
    /// </summary>
    void Playing(int level, params object[] prefs)
    {
        Level(level, prefs);
        Do("wait 2.1", "GPUIController.HideObjectiveDialog");
    }

    /// <summary>
    /// The child index follows the UI prefab: child 3 of the objective dialog holds the objective
    /// sentence.
    /// </summary>
    static string Text(GameObject go, int child = 0)
    {
        return go.transform.GetChild(child).GetComponent<Text>().text;
    }

    /// <summary>
    /// Reads the Image on the first child, whose fillAmount runs from 0 to 1.
    /// </summary>
    static float Fill(GameObject go)
    {
        return go.transform.GetChild(0).GetComponent<Image>().fillAmount;
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is true only when an object of that
    /// name exists and is active in the hierarchy.
    /// </summary>
    static bool On(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// Escaping makes characters such as '.' or '(' match literally rather than as regex syntax.
    /// </summary>
    int Count(string text)
    {
        return Regex.Matches(Log, Regex.Escape(text)).Count;
    }

    [Fact]
    public void G1_Level_start()
    {
        Level(3, "MyCoins", 40);
        Assert.Contains("LevelNumberStarted:3", Log);
        Assert.False(ui.loadingScreenDialog.activeSelf);
        // Only level 3's own objects and its first pickup are active; the other levels, the second
        // pickup and the drop points stay off until a customer is picked up.
        Assert.True(On("Level_3") && On("Track_3") && On("Pickup_1"));
        Assert.False(On("Level_1") || On("Track_1") || On("Pickup_2") || On("DropPoints"));
        // Level 3 uses height 1.5 and angle 35, the same values as in the per-level table checked
        // below.
        Assert.Equal((1.5f, 35f), (BikeCamera.instance.height, BikeCamera.instance.Angle));
        Assert.True(ui.gameControlsSqaudBike.activeSelf);
        Assert.False(ui.gameControls.activeSelf);
        Assert.True(ui.coinBar.activeSelf);
        Assert.Equal("40", Text(ui.coinBar));
        Assert.Equal("Bike_2", bike.name);
        Assert.Equal(new Vector3(200, 0, 0), bike.transform.position);
        // The objective dialog and the normal gameplay music start between 1.9 and 2.1 seconds
        // after load.
        Do("wait 1.9");
        Assert.False(ui.objectiveDialog.activeSelf);
        Do("wait 0.2");
        Assert.True(SoundDelegate.Instance.gamePlayNormal.isPlaying);
        Assert.True(ui.objectiveDialog.activeSelf);
        Assert.Equal("Level 3: pick up 2 customers before the time runs out.", Text(ui.objectiveDialog, 3));
    }

    [Fact]
    public void G2_Objective_OK_starts_the_timer_until_time_over()
    {
        Level(1);
        Do("wait 2.1", "GPUIController.HideObjectiveDialog", "wait 0.1");
        Assert.False(ui.objectiveDialog.activeSelf);
        Assert.True(ui.gameControlsSqaudBike.activeSelf);
        Assert.True(ui.timer.activeSelf);
        // Level 1 gives 64 seconds, shown as 01 : 04, and 10 seconds later it reads 00 : 54. The
        // next 55 seconds would go one second below zero, but the display stops at 00 : 00 and the
        // time-over screen appears.
        Assert.Equal("01 : 04", Text(ui.timer));
        Do("wait 10");
        Assert.Equal("00 : 54", Text(ui.timer));
        Do("wait 55");
        Assert.Equal("00 : 00", Text(ui.timer));
        Assert.True(ui.timeOverScreen.activeSelf);
        Assert.False(ui.levelFailDialog.activeSelf);
        // About 2 seconds later the time-over screen gives way to the fail dialog, with time
        // slowed to 0.001 rather than stopped at 0.
        Do("wait 2.1");
        Assert.False(ui.timeOverScreen.activeSelf);
        Assert.True(ui.levelFailDialog.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
    }

    [Fact]
    public void G3_Customer_reached_shows_the_drop_point_and_the_level_goes_on()
    {
        Playing(3);
        LevelController level = LevelController._instance;
        // Picking up the first customer fades the screen, hides the pickup points and shows only
        // the first drop point, with the customer and the other vehicle turned on. The game
        // controls come back within 5 seconds.
        Do("enter Pickup_1");
        Assert.True(On("LevelLoadFade(Clone)"));
        Assert.False(On("PickupPoints"));
        Assert.True(On("Drop_1"));
        Assert.False(On("Drop_2"));
        Assert.True(vm.bikeCustomers.activeSelf && vm.otherVehicle.activeSelf);
        Assert.False(ui.gameControls.activeSelf);
        Do("wait 5");
        // The same LevelController instance shows that the fade did not reload the scene.
        Assert.Same(level, LevelController._instance);
        Assert.True(ui.gameControls.activeSelf);
        Assert.True(On("Drop_1") && vm.bikeCustomers.activeSelf);
    }

    [Fact]
    public void G4_Last_dropoff_completes_the_level()
    {
        Playing(3, "MyCoins", 10);
        // In level 3 the drop at Drop_1 is not the last one: coins stay at 10, the second pickup
        // is offered and the customer is removed.
        Do("enter Pickup_1", "enter Drop_1");
        Assert.False(ui.levelCompleteDialog.activeSelf);
        Assert.Equal(10, Pref("MyCoins"));
        Assert.True(On("Pickup_2"));
        Assert.False(On("Pickup_1") || On("DropPoints") || vm.bikeCustomers.activeSelf);
        Do("enter Pickup_2");
        Assert.True(On("Drop_2"));
        // The second drop finishes the level. The 10 starting coins plus a 100 reward give 110,
        // and LevelUnlocked becomes 3 + 1 = 4.
        Do("enter Drop_2");
        Assert.True(ui.levelCompleteDialog.activeSelf && ui.rateUsDialog.activeSelf);
        Assert.True(SoundDelegate.Instance.levelSuccess.isPlaying);
        Assert.Equal(110, Pref("MyCoins"));
        Assert.Equal("110", Text(ui.coinBar));
        Assert.Equal(4, Pref("LevelUnlocked"));
        Assert.False(On("DropPoints") || vm.bikeCustomers.activeSelf);
        // Once the level is complete, the timer text must stop changing.
        string time = Text(ui.timer);
        Do("wait 1");
        Assert.Equal(time, Text(ui.timer));
    }

    [Fact]
    public void G5_Level_events_TimeOver()
    {
        Level(7);
        // TimerOver carries a reason string. On level 7, "time_over" completes the level instead
        // of failing it.
        Do("LevelDelegates.TimerOver time_over");
        Assert.True(ui.levelCompleteDialog.activeSelf);
        Assert.Equal(101, Pref("MyCoins"));
        Level(1);
        // On level 1 the "time" reason fails the level: the time-over screen shows and the pickups
        // hide. About 2 seconds later the fail dialog and the fail sound follow.
        Do("LevelDelegates.TimerOver time");
        Assert.True(ui.timeOverScreen.activeSelf);
        Assert.False(On("PickupPoints"));
        Do("wait 2.1");
        Assert.False(ui.timeOverScreen.activeSelf);
        Assert.True(ui.levelFailDialog.activeSelf);
        Assert.True(SoundDelegate.Instance.levelFail.isPlaying);
    }

    [Fact]
    public void TimeOver_types_by_level_and_after_a_success_or_a_time_over()
    {
        Level(5);
        // On level 5 the first event, time_over, completes the level, and the fuel and time events
        // sent after it bring up no failure screen.
        Do("LevelDelegates.TimerOver time_over", "LevelDelegates.TimerOver fuel", "LevelDelegates.TimerOver time");
        Assert.True(ui.levelCompleteDialog.activeSelf);
        Assert.False(ui.fuelEndedScreen.activeSelf || ui.timeOverScreen.activeSelf);
        Level(1, "MyCoins", 0);
        // On level 1, time_over hides the pickups but opens no dialog or screen.
        Do("LevelDelegates.TimerOver time_over");
        Assert.False(On("PickupPoints"));
        Assert.False(ui.levelCompleteDialog.activeSelf || ui.timeOverScreen.activeSelf || ui.fuelEndedScreen.activeSelf);
        // ReachedDestination on its own does not complete level 1 here.
        Do("LevelDelegates.ReachedDestination");
        Assert.False(ui.levelCompleteDialog.activeSelf);
        // The "caught" reason completes the level and raises coins from 0 to 100.
        Do("LevelDelegates.TimerOver caught");
        Assert.True(ui.levelCompleteDialog.activeSelf);
        Assert.Equal(100, Pref("MyCoins"));
    }

    [Fact]
    public void One_fail_screen_per_failure()
    {
        Level(1);
        // When fuel and time failures arrive together, only the first one's screen shows, and
        // after the fail dialog exactly one "Level Fail" entry is in the log.
        Do("LevelDelegates.TimerOver fuel", "LevelDelegates.TimerOver time");
        Assert.True(ui.fuelEndedScreen.activeSelf);
        Assert.False(ui.timeOverScreen.activeSelf);
        Do("wait 2.1");
        Assert.False(ui.fuelEndedScreen.activeSelf);
        Assert.True(ui.levelFailDialog.activeSelf);
        Assert.Equal(1, Count("Level Fail"));
    }

    [Fact]
    public void G6_Pause_and_resume()
    {
        Level(3);
        int stops = 0, starts = 0;
        // These counters check that each sound event fires exactly once per pause and once per
        // resume.
        SoundDelegate.Instance.StopBikeSounds += () => stops++;
        SoundDelegate.Instance.StartBikeSounds += () => starts++;
        // Pausing shows an interstitial, hides the bike controls and sets timeScale to 0.001.
        Do("GPUIController.ShowPauseDialog");
        Assert.Contains("Ads: interstitial shown inter-gameplay-end", Log);
        Assert.True(ui.pauseDialog.activeSelf);
        Assert.False(ui.gameControlsSqaudBike.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        Assert.Equal(1, stops);
        Do("GPUIController.ResumeGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ui.pauseDialog.activeSelf || ui.rateUsDialog.activeSelf);
        Assert.True(ui.gameControlsSqaudBike.activeSelf);
        Assert.Equal(1, starts);
    }

    [Fact]
    public void G7_Next_level_restart_and_home()
    {
        Level(3);
        // NextLevel restores timeScale to 1 and stores 3 + 1 = 4 as CurrentLevel; the new scene
        // appears 0.1 seconds later.
        Do("GPUIController.ShowPauseDialog", "GPUIController.NextLevel");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(4, Pref("CurrentLevel"));
        Do("wait 0.1");
        Assert.True(On("Level_4"));
        LevelController level = LevelController._instance;
        // RestartLevel reloads the same level, so a new LevelController instance replaces the one
        // captured above.
        Do("GPUIController.ShowPauseDialog", "GPUIController.RestartLevel");
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.1");
        Assert.NotSame(level, LevelController._instance);
        Assert.True(On("Level_4"));
        // GotoMainMenu shows the loading screen, and 0.1 seconds later the scene with build index
        // 1 is loaded.
        Do("GPUIController.ShowPauseDialog", "GPUIController.GotoMainMenu");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GPUIController._instance.loadingScreenDialog.activeSelf);
        Do("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CurrentLevel_and_LevelUnlocked_cap_at_15()
    {
        // With rateUs already 1, completion shows no rate dialog. After finishing level 15,
        // LevelUnlocked becomes 15, not 16, and NextLevel also stays on 15.
        Level(15, "LevelUnlocked", 3, "rateUs", 1);
        Do("LevelDelegates.TimerOver time_over");
        Assert.True(ui.levelCompleteDialog.activeSelf);
        Assert.False(ui.rateUsDialog.activeSelf);
        Assert.Equal(15, Pref("LevelUnlocked"));
        Do("GPUIController.NextLevel", "wait 0.1");
        Assert.Equal(15, Pref("CurrentLevel"));
        Assert.True(On("Level_15"));
    }

    [Fact]
    public void One_time_play_does_not_unlock()
    {
        // With the one-time flag set, completing level 4 leaves LevelUnlocked at 2. The flag is
        // static, so it is cleared again at the end.
        LevelSelectionController.playLevelOneTime = true;
        Level(4, "LevelUnlocked", 2);
        Do("LevelDelegates.TimerOver caught");
        Assert.True(ui.levelCompleteDialog.activeSelf);
        Assert.Equal(2, Pref("LevelUnlocked"));
        LevelSelectionController.playLevelOneTime = false;
    }

    [Fact]
    public void G8_Rate_us_dialog()
    {
        Level(3);
        // The rate dialog hides both control sets and RemindMeLater brings them back. RateNever
        // stores RateNever 1, and RateUs stores rateUs 1 and opens the store page.
        Do("GameDelegates.ShowRateUsDialog");
        Assert.Contains("rate us shown", Log);
        Assert.True(ui.rateUsDialog.activeSelf);
        Assert.False(ui.gameControls.activeSelf || ui.gameControlsSqaudBike.activeSelf);
        Do("GPUIController.RemindMeLaterClicked");
        Assert.False(ui.rateUsDialog.activeSelf);
        Assert.True(ui.gameControls.activeSelf && ui.gameControlsSqaudBike.activeSelf);
        Do("GameDelegates.ShowRateUsDialog", "GPUIController.RateNeverClicked");
        Assert.False(ui.rateUsDialog.activeSelf);
        Assert.Equal(1, Pref("RateNever"));
        Do("GameDelegates.ShowRateUsDialog", "GPUIController.RateUsClicked");
        Assert.False(ui.rateUsDialog.activeSelf);
        Assert.Equal(1, Pref("rateUs"));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.game", Log);
    }

    [Fact]
    public void G9_HUD_bars()
    {
        Level(3, "MyCoins", 20);
        // A 10-second fuel bar starts full and is at 0.5 after 5 seconds, checked to two decimals.
        Do("GameDelegates.ShowFuelBar 10", "GameDelegates.InitFuelBar");
        Assert.True(ui.fuelBar.activeSelf);
        Assert.Equal(1f, Fill(ui.fuelBar));
        Do("wait 5");
        Assert.Equal(0.5f, Fill(ui.fuelBar), 2);
        Do("GameDelegates.InitDangerBar true");
        Assert.True(ui.dangerBar_Active.activeSelf && ui.dangerImageScreen.activeSelf);
        Assert.False(ui.dangerBar_Deactive.activeSelf);
        Do("GameDelegates.InitDangerBar false");
        Assert.False(ui.dangerBar_Active.activeSelf || ui.dangerImageScreen.activeSelf);
        // After ShowDamageBar and two InitDamageBar calls, the fill is 0.6.
        Do("GameDelegates.ShowDamageBar", "GameDelegates.InitDamageBar", "GameDelegates.InitDamageBar");
        Assert.True(ui.damageBar.activeSelf);
        Assert.Equal(0.6f, Fill(ui.damageBar), 4);
        // ManageCoinBar adds and subtracts: 20 + 50 - 30 = 40, in both the preference and the coin
        // text.
        Do("GameDelegates.ManageCoinBar 50", "GameDelegates.ManageCoinBar -30");
        Assert.Equal(40, Pref("MyCoins"));
        Assert.Equal("40", Text(ui.coinBar));
    }

    [Fact]
    public void G10_Video_rewards_after_failing()
    {
        Playing(3);
        // After a fuel failure and its fail dialog, WatchVideoForFuel followed by its reward hides
        // the dialog, refills the fuel bar and restores normal time.
        Do("LevelDelegates.TimerOver fuel", "wait 2.1", "GPUIController.WatchVideoForFuel", "GPUIController.FuelVideoReward");
        Assert.False(ui.levelFailDialog.activeSelf);
        Assert.True(ui.gameControlsSqaudBike.activeSelf && ui.fuelBar.activeSelf);
        Assert.Equal(1f, Fill(ui.fuelBar));
        Assert.Equal(1f, Time.timeScale);
        // The time video reward resumes play, and 0.1 seconds later the timer shows 00 : 14.
        Do("LevelDelegates.TimerOver time", "wait 2.1", "GPUIController.WatchVideoForTime", "GPUIController.TimeVideoReward", "wait 0.1");
        Assert.False(ui.levelFailDialog.activeSelf);
        Assert.True(ui.gameControlsSqaudBike.activeSelf);
        Assert.Equal("00 : 14", Text(ui.timer));
        // Rewards called without the matching watch request leave the fail dialog up and timeScale
        // at 0.001.
        Do("LevelDelegates.TimerOver fuel", "wait 2.1", "GPUIController.FuelVideoReward", "GPUIController.TimeVideoReward");
        Assert.True(ui.levelFailDialog.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        // Respawning after reaching CheckPoint_1 stops time fully at 0 and offers a rewarded
        // video. Once rewarded, within 0.6 seconds the bike is at that checkpoint's position (0,
        // 0, 50) and play resumes.
        Do("enter CheckPoint_1", "GPUIController.respawnBtn");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.watchVideoPanel.activeSelf);
        Do("GPUIController.respawnRewarded", "wait 0.6");
        Assert.False(ui.watchVideoPanel.activeSelf || ui.levelFailDialog.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, 50), bike.transform.position);
        // Without a loaded rewarded ad, the no-ad panel shows instead of the video panel.
        AdsPlugin.Instance.rewardedLoaded = false;
        Do("GPUIController.respawnBtn", "GPUIController.respawnRewarded");
        Assert.True(ui.noAdAvailablePanel.activeSelf);
        Assert.False(ui.watchVideoPanel.activeSelf);
    }

    [Fact]
    public void G11_Native_ad_and_mega_bundle()
    {
        Level(3);
        // Showing and destroying the native ad are logged by the ad and cross-promo plugins. The
        // first mega bundle purchase is unpaid, so its button stays.
        Do("GPUIController.nativeAdShow", "GPUIController.nativeAdDestroy", "GPUIController.megaBundleInapp");
        foreach (string line in new[] { "Ads: rectangle shown BottomRight", "CrossPromo: ad button shown", "Ads: rectangle destroyed", "CrossPromo: ad button hidden", "IAP: com.purchase.megabundle not paid, nothing granted" })
        {
            Assert.Contains(line, Log);
        }
        Assert.True(ui.megaBundleBtn.activeSelf);
        // A paid bundle sets megabundle, RemoveAds and Taxi4Unlocked to 1 and LevelUnlocked to 15,
        // and its button stays hidden in the restarted scene.
        IAPPlugin.instance.PayNextPurchase();
        Do("GPUIController.megaBundleInapp");
        Assert.False(ui.megaBundleBtn.activeSelf);
        Assert.Equal((1, 1, 15, 1), (Pref("megabundle"), Pref("RemoveAds"), Pref("LevelUnlocked"), Pref("Taxi4Unlocked")));
        Do("GPUIController.RestartLevel", "wait 0.1");
        Assert.False(GPUIController._instance.megaBundleBtn.activeSelf);
    }

    [Fact]
    public void G12_Change_camera()
    {
        Level(3);
        // Each ChangeCamera call moves to the next camera mode, so two calls log modes 1 and 2.
        Do("GPUIController.ChangeCamera", "GPUIController.ChangeCamera");
        Assert.Contains("RCC_Camera: camera mode 1", Log);
        Assert.Contains("RCC_Camera: camera mode 2", Log);
    }

    [Fact]
    public void Camera_height_and_angle_by_level()
    {
        // Angles are indexed by level minus 1, so level 11 uses 40 and level 15 uses 25. Height is
        // 1.5 on every level except 6, which uses 3.
        float[] angles = { 15, 15, 35, 15, 35, 15, 35, 15, 15, 15, 40, 35, 35, 15, 25 };
        for (int n = 1; n <= 15; n++)
        {
            Load("GamePlay", "CurrentLevel", n);
            Assert.Equal((n == 6 ? 3f : 1.5f, angles[n - 1]), (BikeCamera.instance.height, BikeCamera.instance.Angle));
        }
    }

    [Fact]
    public void TimerUtility_SecToMin_pads_both_parts()
    {
        // Fractions are dropped, so 9.5 shows 00 : 09 and 659.5 shows 10 : 59. 605 seconds is 10
        // minutes and 5 seconds, and both parts are padded to two digits.
        Assert.Equal("00 : 09", TimerUtility.SecToMin(9.5f));
        Assert.Equal("01 : 15", TimerUtility.SecToMin(75f));
        Assert.Equal("10 : 05", TimerUtility.SecToMin(605f));
        Assert.Equal("10 : 59", TimerUtility.SecToMin(659.5f));
        Do("wait 0.02");
        Assert.Equal("00 : 59", TimerUtility.SecToMin(60f));
    }

    [Fact]
    public void T1_Checkpoint()
    {
        Level(3);
        // A checkpoint entered by a Traffic-tagged object is not recorded, so the respawn 0.6
        // seconds later puts the bike at (0, 0, 100), the CheckPoint_2 position.
        Do("enter CheckPoint_2", "enter CheckPoint_3 Traffic", "CheckPointManager.respawnToLatestCheckpoint", "wait 0.6");
        Assert.Contains("in trigger", Log);
        Assert.Equal(new Vector3(0, 0, 100), bike.transform.position);
    }

    [Fact]
    public void T2_Respawn_zone()
    {
        Level(3);
        bike.transform.position = new Vector3(5, 5, 5);
        GameObject car = new GameObject("Car") { tag = "Traffic" };
        // A Traffic car hitting the respawn zone is turned off and moved to (200, 0, 0) without
        // failing the level.
        GameObject.Find("RespawnZone").SendMessage("OnCollisionEnter", new Collision(car));
        Assert.False(car.activeSelf);
        Assert.Equal(new Vector3(200, 0, 0), car.transform.position);
        Assert.True(ui.gameControlsSqaudBike.activeSelf);
        Assert.False(ui.levelFailDialog.activeSelf);
        // When the bike enters the zone, it is turned off, moved back to the start, and the level
        // fails.
        Do("enter RespawnZone");
        Assert.False(bike.activeSelf);
        Assert.Equal(new Vector3(200, 0, 0), bike.transform.position);
        Assert.False(ui.gameControlsSqaudBike.activeSelf);
        Assert.True(ui.levelFailDialog.activeSelf);
        // After resume, the bike and the car come back between 0.9 and 1.1 seconds later.
        Do("GPUIController.ResumeGame", "wait 0.9");
        Assert.False(bike.activeSelf);
        Do("wait 0.2");
        Assert.True(bike.activeSelf && car.activeSelf);
    }

    [Fact]
    public void T3_Stuck_check()
    {
        Level(3);
        bike.transform.position = new Vector3(5, 0, 0);
        // checkStuck records the bike's position, so moving it one unit before the 10-second check
        // counts as not stuck.
        Do("BikeStuckHandler.checkStuck");
        bike.transform.position = new Vector3(6, 0, 0);
        Do("wait 10.1");
        Assert.True(bike.activeSelf);
        Assert.False(ui.levelFailDialog.activeSelf);
        // If the bike has not moved, it is still active at 9.9 seconds; by 10.1 it has been sent
        // to the start and the level has failed.
        Do("BikeStuckHandler.checkStuck", "wait 9.9");
        Assert.True(bike.activeSelf);
        Do("wait 0.2");
        Assert.False(bike.activeSelf);
        Assert.Equal(new Vector3(200, 0, 0), bike.transform.position);
        Assert.True(ui.levelFailDialog.activeSelf);
        // With _bike set, a stuck bike brings up the rate dialog instead and stays active.
        // rateNotNow closes the dialog and leaves timeScale at 0.
        VehicleManagerController._bike = true;
        Do("GPUIController.ResumeGame");
        Level(3);
        Do("BikeStuckHandler.checkStuck", "wait 10.1");
        Assert.True(ui.rateUsDialog.activeSelf);
        Assert.True(bike.activeSelf);
        Do("RespawnHandler.rateNotNow");
        Assert.False(ui.rateUsDialog.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        VehicleManagerController._bike = false;
    }

    [Fact]
    public void T4_Bike_reset_for_spawning()
    {
        Level(3);
        Motor motor = bike.GetComponent<Motor>();
        Rigidbody body = bike.GetComponent<Rigidbody>();
        motor.power = 7;
        body.velocity = new Vector3(1, 2, 3);
        GameObject.Find("SpawnPoint_5").transform.rotation = Quaternion.Euler(0, 90, 0);
        // The reset zeroes motor power and velocity at once. The bike is still at (200, 0, 0)
        // after 0.4 seconds and at SpawnPoint_5's (400, 0, 0) by 0.6, facing +x because that spawn
        // point is turned 90 degrees about y.
        Do("PlayerScript.resetBikeForSpawning SpawnPoint_5");
        Assert.Equal((0f, Vector3.zero), (motor.power, body.velocity));
        Do("wait 0.4");
        Assert.Equal(new Vector3(200, 0, 0), bike.transform.position);
        Do("wait 0.2");
        Assert.Equal(new Vector3(400, 0, 0), bike.transform.position);
        Assert.Equal(1f, bike.transform.forward.x, 3);
        Assert.Equal(0f, motor.power);
        // Power comes back, to 3, between 0.6 and 1.1 seconds after the reset.
        Do("wait 0.5");
        Assert.Equal(3f, motor.power);
        // These two handlers switch the kinematic flag on the bike's Rigidbody.
        Do("GPUIController.bikeKinematicOn");
        Assert.True(body.isKinematic);
        Do("GPUIController.bikeKinematicOff");
        Assert.False(body.isKinematic);
    }

    [Fact]
    public void T5_Action_camera()
    {
        Level(3);
        Camera cam = GameObject.FindGameObjectWithTag("actionCamera").GetComponent<Camera>();
        BoxCollider box = GameObject.Find("ActionCameraTrigger").GetComponent<BoxCollider>();
        // Traffic entering the trigger has no effect: the box stays enabled and time stays normal.
        Do("enter ActionCameraTrigger Traffic", "wait 1.1");
        Assert.True(box.enabled);
        Assert.Equal(1f, Time.timeScale);
        // Bike entry enables the action camera, disables the box and slows time to 0.3. 1.1
        // seconds later the camera object is gone and time is 0.5, and after another 1.1 seconds
        // time is back to 1.
        Do("enter ActionCameraTrigger");
        Assert.True(cam.enabled);
        Assert.False(box.enabled);
        Assert.Equal(0.3f, Time.timeScale);
        Do("wait 1.1");
        Assert.Null(GameObject.FindGameObjectWithTag("actionCamera"));
        Assert.Equal(0.5f, Time.timeScale);
        Do("wait 1.1");
        Assert.Equal(1f, Time.timeScale);
        // The box is still off 8.7 seconds after entry and is on again by 9.3.
        Do("wait 6.5");
        Assert.False(box.enabled);
        Do("wait 0.6");
        Assert.True(box.enabled);
        Assert.DoesNotContain("NULL", Log);
        Do("enter ActionCameraTrigger");
        Assert.Contains("NULL", Log);
    }

    [Fact]
    public void T6_Traffic_warning()
    {
        Level(3);
        GameObject text = Find<TraficTrigger>().TriggerText;
        // The warning text stays up about 6 seconds: still on at 5.9 and off by 6.1.
        Do("enter TrafficTrigger");
        Assert.True(text.activeSelf);
        Do("wait 5.9");
        Assert.True(text.activeSelf);
        Do("wait 0.2");
        Assert.False(text.activeSelf);
    }

    [Fact]
    public void T7_Stunt_camera()
    {
        Level(3);
        BikeCamera cam = BikeCamera.instance;
        // Only an object tagged Stunt_trig turns on the stunt view, which moves the camera from z
        // -4 to z -10; the view ends within 3 seconds.
        Do("enter StuntTrigger", "wait 0.1");
        Assert.False(cam.stuntView);
        Assert.Equal(new Vector3(200, 1.5f, -4), cam.transform.position);
        Do("enter StuntTrigger Stunt_trig", "wait 0.1");
        Assert.True(cam.stuntView);
        Assert.Equal(new Vector3(200, 1.5f, -10), cam.transform.position);
        Do("wait 3");
        Assert.False(cam.stuntView);
    }

    [Fact]
    public void T8_Destination_dot()
    {
        Level(3);
        Assert.True(vm.destinationMarker.activeSelf);
        // The destination marker starts active, and DestionationVisible false hides it.
        Do("VehicleDelegates.DestionationVisible false");
        Assert.False(vm.destinationMarker.activeSelf);
    }

    [Fact]
    public void T9_Motorcycle_lean()
    {
        Level(3);
        MotorCycleTilter tilter = Find<MotorCycleTilter>();
        // Full steer at speed 100 leans the body 45 degrees about x after 3 seconds of settling.
        // At speed 18.5185 the lean is half of that, 22.5.
        Do("MotorCycleTilter.steer 1", "MotorCycleTilter.rigidVelocityMagnitude 100", "wait 3");
        Assert.Equal(45f, tilter.mainBody.localRotation.eulerAngles.x, 1);
        Do("MotorCycleTilter.rigidVelocityMagnitude 18.5185", "wait 3");
        Assert.Equal(22.5f, tilter.mainBody.localRotation.eulerAngles.x, 1);
    }
}

/*
 * Drives the gameplay HUD and its dialogs. Start subscribes this class's handlers to
 * GameDelegates, so other scripts show bars, timers and result dialogs by invoking those
 * delegates. Update counts the level timer and the fuel bar down each frame through the shared
 * numOfSecs and numSecDeal fields. An expired timer leads to the time-over screen, then a
 * two-second HideScreen wait, then ShowLevelFailDialog. Pause and level fail slow time with
 * manageTimeScale, while resume, restart, main menu and the video rewards set the scale back to 1.
 * Level progress, coins and rate-us choices persist in PlayerPrefs.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GPUIController : MonoBehaviour {


    /// <summary>
    /// Dialogs and overlay screens that the handlers below switch on and off.
    /// </summary>
    public  GameObject pauseDialog, rateUsDialog, objectiveDialog, levelFailDialog, levelCompleteDialog, loadingScreenDialog, timeOverScreen, fuelEndedScreen;
    /// <summary>
    /// gameControls is used when VehicleManagerController._bike is true and gameControlsSqaudBike
    /// otherwise, as Start, HideObjectiveDialog and ResumeGame choose.
    /// </summary>
    public  GameObject gameControls, gameControlsSqaudBike;
    /// <summary>
    /// Each HUD bar keeps its display component on child 0: a Text for timer and coinBar, and an
    /// Image fill for fuelBar and damageBar.
    /// </summary>
    public  GameObject timer, fuelBar, damageBar, dangerBar_Deactive, dangerBar_Active, coinBar;
    public LevelController LevelControllerHandler;
    /// <summary>
    /// numOfSecs is the starting or remaining seconds and numSecDeal the running value. The
    /// countdown timer and the fuel bar both read and write these two fields, so whichever of
    /// showTimerBar or showFuelBar runs last sets their start value.
    /// </summary>
    float numOfSecs = 200,numSecDeal;
    /// <summary>
    /// Update polls timerStart and fuelStart each frame. StopAllTimer clears both, and the two init
    /// methods set them.
    /// </summary>
    bool timerStart, dangerStart, damageStart, fuelStart;
    /// <summary>
    /// Set to "fuel" or "time" by the end-screen methods before ShowLevelFailDialog runs.
    /// </summary>
    string levelFailType = string.Empty;
    public  GameObject dangerImageScreen;

    /// <summary>
    /// Set by whichever end screen appears first, so the other one returns early. FuelVideoReward
    /// and TimeVideoReward clear it.
    /// </summary>
    bool oneScreenTrue;
    public static GPUIController _instance;

    private void Awake()
    {
        // The static reference is overwritten on each Awake, so the most recently awakened
        // instance is the one other scripts reach.
        _instance = this;
    }

    bool pauseAdCheck;

    void Start () {

        // Logs an analytics design event tagged with the current level number from
        // LevelController.
        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:LevelNumberStarted:" + LevelController._instance.currentLevel);

        pauseAdCheck = true;
        if (VehicleManagerController._bike)
        {
            gameControls.SetActive(true);
        }
        else
        {
            gameControlsSqaudBike.SetActive(true);
        }

        // These subscriptions are how other scripts reach the handlers below, so a delegate
        // invoked before Start runs does not reach this object.
        GameDelegates.Instance.ResetBikeControls                +=   ResetBikeControls;
        GameDelegates.Instance.ShowLoadingScreen              +=   showHideLoadingScreen;

        GameDelegates.Instance.ShowFuelBar                      +=   showFuelBar;
        GameDelegates.Instance.InitFuelBar                      +=   initFuelBar;

        GameDelegates.Instance.ShowDangerBar                    +=    showDangerBar;
        GameDelegates.Instance.InitDangerBar                    +=    initDangerBar;

        GameDelegates.Instance.ShowTimer                        +=    showTimerBar;
        GameDelegates.Instance.InitTimer                        +=    initTimer;

        GameDelegates.Instance.ShowDamageBar                    +=    showDamageBar;
        GameDelegates.Instance.InitDamageBar                    +=    initDamageBar;

        GameDelegates.Instance.ShowCoinBar                        +=    ShowCoinBar;
        GameDelegates.Instance.ManageCoinBar                     +=    ManageCoinBar;

        GameDelegates.Instance.ShowLevelSuccessDialog           +=    ShowCompleteDialog;
        GameDelegates.Instance.ShowLevelFailDialog              +=    ShowLevelFailDialog;
        GameDelegates.Instance.ShowRateUsDialog                 +=    ShowRateUsDialog;
        GameDelegates.Instance.ShowObjectiveDialog              +=    ShowObjectiveDialog;
        GameDelegates.Instance.ShowTimeOverScreen               +=    ShowTimeOverScreen;
        GameDelegates.Instance.ShowFuelEndedScreen              +=    ShowFuelEndedScreen;
        GameDelegates.Instance.StopTimerAnim                    +=    StopAllTimer;

       
        ShowCoinBar();

        // A stored megabundle flag of 1 hides the purchase button for the rest of the scene.
        if (PlayerPrefs.GetInt("megabundle", 0) == 1)

        {

            megaBundleBtn.SetActive(false);

        }

    }

    // Update is called once per frame
    void Update () {

        if(timerStart)
        {
            // numOfSecs itself is decremented and copied into numSecDeal. For example, starting at
            // 200 at 60 fps, each frame removes about 0.0167 s.
            numSecDeal = numOfSecs -= Time.deltaTime;
            // At or below zero the display is clamped to 0 and the countdown stops, so the
            // time-over delegate fires only once per run of the timer.
            if(numSecDeal <= 0)
            {
                numSecDeal = 0;
                timerStart = false;
                GameDelegates.Instance.ShowTimeOverScreen();
            }

            // The remaining seconds pass through TimerUtility.SecToMin to produce the text shown
            // on the timer.
            ManageTimerBar(TimerUtility.SecToMin(numSecDeal));
        }
        if (fuelStart)
        {
            ManageFuelBar();
        }
     
    }



    public void ShowObjectiveDialog(string levelText)
    {

        // The objective text goes into the Text on child 3 of the dialog, so the dialog's child
        // order must stay fixed.
        objectiveDialog.transform.GetChild(3).gameObject.GetComponent<Text>().text = levelText;


        objectiveDialog.SetActive(true);
        if (SoundDelegate.Instance.StopBikeSounds != null)
        {
            SoundDelegate.Instance.StopBikeSounds();
        }
    }
    
    public void HideObjectiveDialog()
    {
        // Each SoundDelegate call here and below is null-checked, since it is a delegate with
        // possibly no subscribers.
        if(SoundDelegate.Instance.StartBikeSounds != null)
        {
            SoundDelegate.Instance.StartBikeSounds();
        }
        
        objectiveDialog.SetActive(false);
        if (VehicleManagerController._bike)
        {
            gameControls.SetActive(true);
        }
        else
        {
            gameControlsSqaudBike.SetActive(true);
        }

        // Closing the objective is what starts level time through LevelControllerHandler.
        LevelControllerHandler.TimeStart();
    }

    public  void ShowPauseDialog()
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:PauseBtnClicked:");

        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);


        gameControlsSqaudBike.SetActive(false);
        gameControls.SetActive(false);

        // 0.001 rather than 0 keeps time barely moving. Through manageTimeScale this also shrinks
        // the physics step to 0.00002 s.
        manageTimeScale(0.001f);
        pauseDialog.SetActive(true);

        if(SoundDelegate.Instance.StopBikeSounds != null)
        {
            SoundDelegate.Instance.StopBikeSounds();
        }
    }


    public  void ResumeGame()
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:ResumeBtnClicked:");

        manageTimeScale(1f);
        pauseDialog.SetActive(false);
        // The rate-us dialog is closed too, because ShowCompleteDialog and ShowRateUsDialog can
        // leave it open.
        rateUsDialog.SetActive(false);

        if (VehicleManagerController._bike)
        {
            gameControls.SetActive(true);
        }
        else
        {
            gameControlsSqaudBike.SetActive(true);
        }

        if (SoundDelegate.Instance.StartBikeSounds != null)
        {
            SoundDelegate.Instance.StartBikeSounds();
        }

    }

    public  void NextLevel()
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:NextBtnClicked: LevelNumber: " + LevelController._instance.currentLevel);


        // Advances the stored level, capped at 15: for example 15 becomes 16 and is then written
        // back as 15.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1) + 1);


        if (PlayerPrefs.GetInt("CurrentLevel", 1) > 15)
        {

            PlayerPrefs.SetInt("CurrentLevel", 15);
        }

        // The time scale is restored directly before the scene reload, since pause or fail may
        // have left it at 0.001.
        Time.timeScale = 1;
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
        SceneManager.LoadScene("GamePlay");
    }


    public  void GotoMainMenu()
    {
        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:HomeBtnClicked:");

        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);

        // The scale is reset before the loading screen because its two-second WaitForSeconds runs
        // on scaled time, which at 0.001 would take about 2000 real seconds.
        manageTimeScale(1f);

        GameDelegates.Instance.ShowLoadingScreen(true);

        // Loads asynchronously so the loading screen stays visible while the main menu loads.
        SceneManager.LoadSceneAsync("MainMenu");

    }

    public  void RestartLevel()
    {


        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:RestartBtnClicked:");

        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);

        manageTimeScale(1f);

        SceneManager.LoadScene("GamePlay");
    }

    public  void ShowCompleteDialog()
    {
        // The rateUs key, which RateUsClicked sets, and the RateNever key, which RateNeverClicked
        // sets, keep this prompt from showing on completion.
        if (PlayerPrefs.GetInt("rateUs", 0) == 0 && PlayerPrefs.GetInt("RateNever", 0) == 0)
        {
            rateUsDialog.SetActive(true);
        }


        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:LevelComplete:LevelNumber: " + LevelController._instance.currentLevel);


        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);

        // Stops every gameplay music track before playing the success sound.
        SoundDelegate.Instance.GamePlayNormalSound(false);
        SoundDelegate.Instance.GamePlayCriminalChaseSound(false);
        SoundDelegate.Instance.GamePlayPoliceChaseSound(false);
        SoundDelegate.Instance.LevelSuccessSound(true);


        if (SoundDelegate.Instance.StopBikeSounds != null)
        {
            SoundDelegate.Instance.StopBikeSounds();
        }


        // Unlocks the level after the current one, unless
        // LevelSelectionController.playLevelOneTime is set. For example, CurrentLevel 7 stores
        // LevelUnlocked 8, and any value above 15 is capped.
        if (!LevelSelectionController.playLevelOneTime)
        {
            PlayerPrefs.SetInt("LevelUnlocked", PlayerPrefs.GetInt("CurrentLevel", 1) + 1);
        }

        if (PlayerPrefs.GetInt("LevelUnlocked", 1) > 15)
        {

            PlayerPrefs.SetInt("LevelUnlocked", 15);
        }
        // The controls are hidden but time is not slowed here, unlike in ShowLevelFailDialog.
        levelCompleteDialog.SetActive(true);
        gameControls.SetActive(false);
        gameControlsSqaudBike.SetActive(false);
    }

    void ResetBikeControls()
    {
         StartCoroutine(resetControls());
    }

    /// <summary>
    /// Hides only gameControls for three seconds of scaled time, then shows it again.
    /// </summary>
    IEnumerator resetControls()
    {
        gameControls.SetActive(false);
        yield return new WaitForSeconds(3);
        gameControls.SetActive(true);
    }

    public  void ShowLevelFailDialog()
    {

        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:LevelFail:LevelNumber: " + LevelController._instance.currentLevel);


        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);

        Debug.Log("Level Fail");
        SoundDelegate.Instance.GamePlayNormalSound(false);
        SoundDelegate.Instance.GamePlayCriminalChaseSound(false);
        SoundDelegate.Instance.GamePlayPoliceChaseSound(false);
        SoundDelegate.Instance.LevelFailSound(true);
        if (SoundDelegate.Instance.StopBikeSounds != null)
        {
            SoundDelegate.Instance.StopBikeSounds();
        }

        if (levelFailType == "fuel")
        {
            
        }
        else if (levelFailType == "time")
        {
          
        }
        
        levelFailDialog.SetActive(true);
        gameControls.SetActive(false);
        gameControlsSqaudBike.SetActive(false);
        // Slows time after the dialog opens, so a video reward or the restart and menu buttons
        // have to set it back.
        manageTimeScale(0.001f);
    }
    /// <summary>
    /// Opens the prompt on demand without checking the rateUs or RateNever keys that
    /// ShowCompleteDialog reads.
    /// </summary>
    public void ShowRateUsDialog()
    {
        Debug.Log("rate us shown");

        GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:RateUsPanel:LevelNumber: " + LevelController._instance.currentLevel);

        rateUsDialog.SetActive(true);
        gameControlsSqaudBike.SetActive(false);
        gameControls.SetActive(false);
    }

    public void RemindMeLaterClicked()
    {
        gameControlsSqaudBike.SetActive(true);
        gameControls.SetActive(true);
        rateUsDialog.SetActive(false);
    }

    public void RateNeverClicked()
    {
        PlayerPrefs.SetInt("RateNever", 1);
        rateUsDialog.SetActive(false);
    }

    public void RateUsClicked()
    {
        // rateUs is the key that ShowCompleteDialog checks, and RateUsClicked is stored
        // separately.
        PlayerPrefs.SetInt("rateUs", 1);
        PlayerPrefs.SetInt("RateUsClicked", 1);

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        rateUsDialog.SetActive(false);
    }

    public  void showHideLoadingScreen(bool flag)
    {
        loadingScreenDialog.SetActive(flag);
        if(flag)
        {
            // The coroutine is started by its name as a string, so renaming LoadingComplete would
            // stop it from running.
            StartCoroutine("LoadingComplete");
        }
    }

    IEnumerator LoadingComplete()
    {
        yield return new WaitForSeconds(2);
        // After two scaled seconds this invokes GameDelegates.LoadingComplete for whatever listens
        // for the end of loading.
        GameDelegates.Instance.LoadingComplete();
    }

    public void showDangerBar()
    {
        dangerBar_Deactive.SetActive(true);
        dangerBar_Active.SetActive(false);
    }

  
    /// <summary>
    /// A true flag swaps to the active danger bar and shows the full-screen danger image, and false
    /// reverses both.
    /// </summary>
    public void initDangerBar(bool flag)
    {
        dangerBar_Deactive.SetActive(!flag);
        dangerBar_Active.SetActive(flag);

        dangerImageScreen.SetActive(flag);
    }

    /// <summary>
    /// Only stores the seconds and shows the bar. Counting starts when initTimer runs.
    /// </summary>
    public void showTimerBar(float numSec)
    {
        numOfSecs = numSec;
        timer.SetActive(true);
    }

  
    public void initTimer()
    {
        // A timer of zero or less never starts, so it cannot trigger the time-over screen.
        if(numOfSecs > 0)
        {
            timerStart = true;
        }
        else
        {
            timerStart = false;
        }
    }

    void ManageTimerBar(string timerStr)
    {
        timer.transform.GetChild(0).gameObject.GetComponent<Text>().text = timerStr; 
    }

    public void showFuelBar(float numSec)
    {
        numOfSecs = numSec;
        numSecDeal = numSec;
        fuelBar.SetActive(true);
    }

    public void initFuelBar()
    {
        fuelBar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1;
        fuelStart = true;
    }

    void ManageFuelBar()
    {
        numSecDeal -= Time.deltaTime;
        // The fill is the remaining fraction. For example, showFuelBar(60) followed by 30 seconds
        // gives 30 / 60 = 0.5.
        fuelBar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = numSecDeal / numOfSecs;

        // On reaching zero the fill is pinned at 0 and the drain stops. It does not open the
        // fuel-ended screen itself.
        if (fuelBar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount <= 0)
        {
            fuelBar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
            fuelStart = false;
        }
    }

    public void ShowCoinBar()
    {
        coinBar.SetActive(true);
        // Coins default to 1 when the key has never been written.
        coinBar.transform.GetChild(0).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("MyCoins", 1).ToString();
    }

    public void ManageCoinBar(int val)
    {
        // val is added to the stored total and may be negative. For example, 100 + (-20) stores
        // 80, and the label is then re-read from PlayerPrefs.
        PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins", 1) + val);
        coinBar.transform.GetChild(0).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("MyCoins", 1).ToString();
    }

    public void showDamageBar()
    {
        damageBar.SetActive(true);
    }

    public void initDamageBar()
    {
        // Each call removes 0.2 of the fill, so from a full bar five calls empty it.
        damageBar.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount -= .2f;
    }

    public void ShowFuelEndedScreen()
    {
        // Only the first end screen per life shows. A second call, from either screen, returns
        // until a video reward clears the flag.
        if(oneScreenTrue)
        {
            return;
        }

        oneScreenTrue = true;


        levelFailType = "fuel";

        fuelEndedScreen.SetActive(true);
        StartCoroutine(HideScreen(fuelEndedScreen));
    }

    public void ShowTimeOverScreen()
    {
        if (oneScreenTrue)
        {
            return;
        }
        oneScreenTrue = true;

        levelFailType = "time";
        timeOverScreen.SetActive(true);
        StartCoroutine(HideScreen(timeOverScreen));
    }

    IEnumerator HideScreen(GameObject screen)
    {
       // Waits two scaled seconds, then replaces the end screen with the fail dialog, which slows
       // time.
       yield return new WaitForSeconds(2);
        screen.SetActive(false);
        ShowLevelFailDialog();
    }

    public void ChangeCamera()
    {
        // Searches the scene for an RCC_Camera on each call and switches its view.
        FindObjectOfType<RCC_Camera>().ChangeCamera();
    }

    public void StopAllTimer()
    {
        timerStart = false;
        fuelStart = false;
    }

    bool isFuelVideo, isTimeVideo;

    public void WatchVideoForFuel()
    {
        isFuelVideo = true;
    }


    public void WatchVideoForTime()
    {

        isTimeVideo = true;
        
    }

    /// <summary>
    /// The reward applies once for each watch-video tap: WatchVideoForFuel sets the flag and the
    /// reward clears it.
    /// </summary>
    public void FuelVideoReward()
    {
        if (isFuelVideo)
        {
            isFuelVideo = false;
            levelFailDialog.SetActive(false);
            if (VehicleManagerController._bike)
            {
                gameControls.SetActive(true);
            }
            else
            {
                gameControlsSqaudBike.SetActive(true);
            }
            // Refills with 15 seconds of fuel; this also sets the shared numOfSecs and numSecDeal
            // to 15.
            showFuelBar(15);
            initFuelBar();
            // Clearing the guard lets the next end screen appear after the extra fuel or time runs
            // out.
            oneScreenTrue = false;
            manageTimeScale(1);
        }
    }

    public void TimeVideoReward()
    {
        if (isTimeVideo)
        {
            isTimeVideo = false;
            levelFailDialog.SetActive(false);
            if (VehicleManagerController._bike)
            {
                gameControls.SetActive(true);
            }
            else
            {
                gameControlsSqaudBike.SetActive(true);
            }
            // Grants a fresh 15-second countdown, which initTimer starts because 15 is above zero.
            showTimerBar(15);
            initTimer();
            oneScreenTrue = false;
            manageTimeScale(1);
        }
        
    }

    void manageTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
        // Keeps the physics step proportional to game speed: 0.02 s at scale 1, 0.00002 s at
        // 0.001.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    public void bikeKinematicOn()
    {
        // Forwards to the player script through its static instance.
        PlayerScript._instane.bikeKinematicOn();
    }

    public void bikeKinematicOff()
    {
        PlayerScript._instane.bikeKinematicOff();
       
    }

    public GameObject megaBundleBtn;

    public void megaBundleInapp()
    {
        // Starts the purchase through IAPPlugin using the product ID string.
        IAPPlugin.instance.BuyProductID("com.purchase.megabundle");
    }



    public void nativeAdShow()
    {
        // Requests a rectangle ad at the bottom-right corner and shows the ad button;
        // nativeAdDestroy undoes both.
        AdsPlugin.Instance.requestRectangleAd(GoogleMobileAds.Api.AdPosition.BottomRight);
        CPPlugin.instance.ShowAdButton();

    }



    public void nativeAdDestroy()
    {
        AdsPlugin.Instance.destroyRectangleAd();
        CPPlugin.instance.HideAdButton();

    }




    public GameObject watchVideoPanel;
    public GameObject noAdAvailablePanel;

    public GameObject watchVideoButton;

    public GameObject unlockAllGamePanel;

    public void respawnBtn()
    {

        // Freezes the game completely with a scale of 0, set directly rather than through
        // manageTimeScale, while the watch-video panel is open.
        Time.timeScale = 0;

        watchVideoPanel.SetActive(true);




    }




    public void respawnRewarded()
    {
        // When a rewarded video is loaded, it is shown and passed watchVideoButton. Otherwise the
        // no-ad panel replaces the watch-video panel.
        if (RewardedVideoManger.instance.IsLoaded())
        {

            RewardedVideoManger.instance.Show(watchVideoButton);

        }
        else
        {
            noAdAvailablePanel.SetActive(true);
            watchVideoPanel.SetActive(false);
        }

    }


}

/*
 * Drives a four-vehicle selection screen whose state is the index mainCar, 1 to 4. Start restores
 * that index and the unlock flags from PlayerPrefs and lays the models out on five anchor slots.
 * The left and right handlers tween them one slot with iTween and refresh price, strength, lock
 * icon and engine sound, and ManageStats redraws four segmented stat bars. Selecting saves the
 * index as CurrentTaxi and opens level selection if the vehicle is unlocked. Unlocking spends
 * MyCoins, while the all-vehicles purchase and rewarded video go through plugins, with public
 * handlers that set every unlock flag or add coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionController : MonoBehaviour
{
    /// <summary>
    /// Both canvases are hidden in Start and OnEnable so this screen shows alone; the back, select
    /// and unlock paths re-show them.
    /// </summary>
    public GameObject mainMenuCanvas;
    public GameObject levelSelectionCanvas;

    /// <summary>
    /// Five anchor slots: the centred vehicle sits at positionMain with neighbours one slot to each
    /// side, and vehicles further away are parked on the outermost slot.
    /// </summary>
    public Transform positionLeftMost;
    public Transform positionLeft;
    public Transform positionMain;
    public Transform positionRight;
    public Transform positionRightMost;

    /// <summary>
    /// Both scales are 1, so scale tweens and assignments leave size unchanged until these differ;
    /// Start builds the scale with z at 0, while the tweens use z 1.
    /// </summary>
    private float mainScale = 1f;
    private float nonMainScale = 1f;

    /// <summary>
    /// Carousel models matched to mainCar 1 to 4; each switch case names the vehicles it moves
    /// explicitly.
    /// </summary>
    public GameObject taxi_1;
    public GameObject taxi_2;
    public GameObject taxi_3;
    public GameObject taxi_4;

    /// <summary>
    /// btnLeft and btnRight are hidden at the carousel ends; btnUnlock and btnSelect are only
    /// switched in PurchaseSuccessful.
    /// </summary>
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject btnUnlock;
    public GameObject btnUnlockAll;
    public GameObject btnSelect;

    public GameObject iconLock;
    public GameObject PriceOfBike;

    /// <summary>
    /// Cached TaxiNUnlocked prefs, 1 meaning unlocked; loaded in Start and set by
    /// PurchaseSuccessful, while the scroll and select handlers read PlayerPrefs directly.
    /// </summary>
    public int taxi1Unlocked;
    public int taxi2Unlocked;
    public int taxi3Unlocked;
    public int taxi4Unlocked;

    /// <summary>
    /// Coin prices checked by UnlockButtonClicked and shown in taxiCoinsTxt; taxi1Amount keeps its
    /// default of 0, so the first vehicle costs nothing.
    /// </summary>
    private int taxi1Amount;
    private int taxi2Amount = 800;
    private int taxi3Amount = 1000;
    private int taxi4Amount = 120000;

    public AudioSource buttonSound;
    public AudioSource scrollSound;
    /// <summary>
    /// GameObjects rather than AudioSources: the music is switched by activating one and
    /// deactivating the other.
    /// </summary>
    public GameObject SelectionSound;
    public GameObject MainMenuSound;

    /// <summary>
    /// Engine loops started and stopped as the carousel moves; OnDisable stops all three.
    /// </summary>
    public AudioSource SportsBikeSound;
    public AudioSource TrailBikeSound;
    public AudioSource HarleyDavidsonSound;

    /// <summary>
    /// Index of the centred vehicle, 1 to 4; saved as CurrentTaxi on select or unlock and read back
    /// in Start with a default of 1.
    /// </summary>
    public int mainCar = 1;

    /// <summary>
    /// myCoinsTxt shows MyCoins, taxiCoinsTxt the centred vehicle's price and strengthTxt its
    /// TaxiNStrength pref.
    /// </summary>
    public Text myCoinsTxt;
    public Text taxiCoinsTxt;
    public Text strengthTxt;

    /// <summary>
    /// Stat bar containers; each needs at least 12 children, one segment per point, because
    /// ManageStats indexes children 0 to 11.
    /// </summary>
    public GameObject acceleration;
    public GameObject controls;
    public GameObject strength;
    public GameObject fuel;

    public GameObject infoDialog;
    public GameObject watchVideoUnlockVehiclePanel;
    public GameObject noAdsAvailablePanel;
    public GameObject watchVideoButton;
    public GameObject unlockAllVehiclesPanel;

    /// <summary>
    /// Set in Awake so other scripts can reach this screen; the latest instance to wake replaces
    /// any earlier one.
    /// </summary>
    public static VehicleSelectionController _instance;

    /// <summary>
    /// Per-vehicle stat points read by ManageStats; they must stay within 0 to 12, the segments
    /// that ManageStats clears.
    /// </summary>
    private int taxi1Acc = 4;
    private int taxi2Acc = 4;
    private int taxi3Acc = 11;
    private int taxi4Acc = 10;

    private int taxi1Con = 3;
    private int taxi2Con = 6;
    private int taxi3Con = 9;
    private int taxi4Con = 12;

    private int taxi1Stre = 5;
    private int taxi2Stre = 7;
    private int taxi3Stre = 10;
    private int taxi4Stre = 12;


    private int taxi1Fuel = 4;
    private int taxi2Fuel = 8;
    private int taxi3Fuel = 9;
    private int taxi4Fuel = 11;

    private int currentIndex = 1;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Restores the saved vehicle and unlock state and lays out the carousel; a saved value outside
    /// 1 to 4 matches no case, so nothing moves and ManageStats leaves every bar empty.
    /// </summary>
    void Start()
    {
        // Hide the other menus and swap main-menu music for selection music on entry.
        mainMenuCanvas.SetActive(false);
        levelSelectionCanvas.SetActive(false);

        SelectionSound.SetActive(true);
        MainMenuSound.SetActive(false);

        //make first taxi main.
        mainCar = PlayerPrefs.GetInt("CurrentTaxi", 1);

        // A missing key reads as 0, meaning locked; these cached flags are what OnEnable and
        // unlockAllButtonTurnOff test.
        taxi1Unlocked = PlayerPrefs.GetInt("Taxi1Unlocked", 0);
        taxi2Unlocked = PlayerPrefs.GetInt("Taxi2Unlocked", 0);
        taxi3Unlocked = PlayerPrefs.GetInt("Taxi3Unlocked", 0);
        taxi4Unlocked = PlayerPrefs.GetInt("Taxi4Unlocked", 0);

        // The label is set here and again only by RewardedVideoAdShown, so a coin spend in
        // UnlockButtonClicked does not change it.
        myCoinsTxt.text = PlayerPrefs.GetInt("MyCoins", 0).ToString();
        // Place the saved vehicle at positionMain and the rest relative to it; with five slots,
        // two vehicles can share an outer slot, e.g. for mainCar 1 taxi_3 and taxi_4 both sit at
        // positionRightMost, and for 4 taxi_1 and taxi_2 both sit at positionLeftMost.
        switch (mainCar)
        {
            case 1:
                taxi_1.transform.position = positionMain.position;
                taxi_2.transform.position = positionRight.position;
                taxi_3.transform.position = positionRightMost.position;
                taxi_4.transform.position = positionRightMost.position;

                taxi_1.transform.localScale = new Vector3(mainScale, mainScale);
                taxi_2.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_3.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_4.transform.localScale = new Vector3(nonMainScale, nonMainScale);

                taxiCoinsTxt.text = taxi1Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi1Strength", 5).ToString();

                // Nothing lies left of the first vehicle, so its left button is hidden; case 4
                // hides the right button the same way.
                btnLeft.SetActive(false);

                break;
            case 2:
                taxi_1.transform.position = positionLeft.position;
                taxi_2.transform.position = positionMain.position;
                taxi_3.transform.position = positionRight.position;
                taxi_4.transform.position = positionRightMost.position;

                taxi_2.transform.localScale = new Vector3(mainScale, mainScale);
                taxi_1.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_3.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_4.transform.localScale = new Vector3(nonMainScale, nonMainScale);

                taxiCoinsTxt.text = taxi2Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi2Strength", 5).ToString();

                break;
            case 3:
                taxi_1.transform.position = positionLeftMost.position;
                taxi_2.transform.position = positionLeft.position;
                taxi_3.transform.position = positionMain.position;
                taxi_4.transform.position = positionRight.position;

                taxi_3.transform.localScale = new Vector3(mainScale, mainScale);
                taxi_2.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_1.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_4.transform.localScale = new Vector3(nonMainScale, nonMainScale);

                taxiCoinsTxt.text = taxi3Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi3Strength", 5).ToString();

                break;
            case 4:
                taxi_1.transform.position = positionLeftMost.position;
                taxi_2.transform.position = positionLeftMost.position;
                taxi_3.transform.position = positionLeft.position;
                taxi_4.transform.position = positionMain.position;

                taxi_4.transform.localScale = new Vector3(mainScale, mainScale);
                taxi_2.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_3.transform.localScale = new Vector3(nonMainScale, nonMainScale);
                taxi_1.transform.localScale = new Vector3(nonMainScale, nonMainScale);

                taxiCoinsTxt.text = taxi4Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi4Strength", 5).ToString();

                btnRight.SetActive(false);
                break;

        }
        // Draw the stat bars for the restored vehicle; for mainCar 1 this also starts
        // SportsBikeSound.
        ManageStats();
    }

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so on that call the cached unlock
    /// flags still hold their inspector values, not the PlayerPrefs ones.
    /// </summary>
    void OnEnable()
    {
        mainMenuCanvas.SetActive(false);
        levelSelectionCanvas.SetActive(false);

        // When all four cached flags are 1, the unlock-all button is hidden; otherwise the
        // unlock-all offer panel is opened.
        if (taxi1Unlocked == 1 && taxi2Unlocked == 1 && taxi3Unlocked == 1 && taxi4Unlocked == 1)
        {
            btnUnlockAll.SetActive(false);
        }
        else
        {
            unlockAllVehiclesPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Silences every engine loop when the screen is disabled, whichever vehicle is centred.
    /// </summary>
    void OnDisable()
    {
        HarleyDavidsonSound.Stop();
        TrailBikeSound.Stop();
        SportsBikeSound.Stop();
    }

    /// <summary>
    /// Brings the vehicle left of centre to the centre. Each case tweens positions and scales over
    /// one second, lowers mainCar by one, sets lock icon and unlock-all button from that vehicle's
    /// pref, swaps engine sound and refreshes price and strength text; ManageStats then redraws the
    /// bars. Vehicles not tweened keep their slot, e.g. going from 4 to 3 leaves taxi_1 at
    /// positionLeftMost.
    /// </summary>
    public void LeftButtonClicked()
    {
        scrollSound.Play();

        switch (mainCar)
        {
            case 1:
                // At the first vehicle there is nothing further left, so only the scroll sound and
                // ManageStats run.
                break;
            case 2:
                // From 2: taxi_3 goes out to positionRightMost, taxi_2 to the right slot and
                // taxi_1 to centre; taxi_4 already waits on positionRightMost.
                iTween.MoveTo(taxi_3, new Vector3(positionRightMost.position.x, positionRightMost.position.y, positionRightMost.position.z), 1f);
                iTween.MoveTo(taxi_2, new Vector3(positionRight.position.x, positionRight.position.y, positionRight.position.z), 1f);
                iTween.MoveTo(taxi_1, new Vector3(positionMain.position.x, positionMain.position.y, positionMain.position.z), 1f);
                iTween.ScaleTo(taxi_3, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_2, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_1, new Vector3(mainScale, mainScale, 1f), 1f);
                mainCar = 1;
                btnLeft.SetActive(false);

                // A locked vehicle shows the lock icon and unlock-all button; an unlocked one
                // hides both.
                if (PlayerPrefs.GetInt("Taxi1Unlocked", 0) == 1)
                {
                    iconLock.SetActive(false);
                    btnUnlockAll.SetActive(false);
                }

                else
                {
                    iconLock.SetActive(true);
                    btnUnlockAll.SetActive(true);
                }

                Debug.Log("TAXI 1");

                SportsBikeSound.Play();
                TrailBikeSound.Stop();

                taxiCoinsTxt.text = taxi1Amount.ToString();
                // Strength text comes from the TaxiNStrength pref, defaulting to 5, not from the
                // taxiNStre values ManageStats draws.
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi1Strength", 5);

                break;
            case 3:
                iTween.MoveTo(taxi_4, new Vector3(positionRightMost.position.x, positionRightMost.position.y, positionRightMost.position.z), 1f);
                iTween.MoveTo(taxi_3, new Vector3(positionRight.position.x, positionRight.position.y, positionRight.position.z), 1f);
                iTween.MoveTo(taxi_2, new Vector3(positionMain.position.x, positionMain.position.y, positionMain.position.z), 1f);
                iTween.MoveTo(taxi_1, new Vector3(positionLeft.position.x, positionLeft.position.y, positionLeft.position.z), 1f);
                iTween.ScaleTo(taxi_1, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_2, new Vector3(mainScale, mainScale, 1f), 1f);
                iTween.ScaleTo(taxi_3, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_4, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                mainCar = 2;
                Debug.Log("TAXI 2");

                if (PlayerPrefs.GetInt("Taxi2Unlocked", 0) == 1)
                {
                    iconLock.SetActive(false);
                    btnUnlockAll.SetActive(false);
                }

                else
                {
                    iconLock.SetActive(true);
                    btnUnlockAll.SetActive(true);
                }

                TrailBikeSound.Play();
                HarleyDavidsonSound.Stop();

                taxiCoinsTxt.text = taxi2Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi2Strength", 5);
                break;
            case 4:
                iTween.MoveTo(taxi_4, new Vector3(positionRight.position.x, positionRight.position.y, positionRight.position.z), 1f);
                iTween.MoveTo(taxi_3, new Vector3(positionMain.position.x, positionMain.position.y, positionMain.position.z), 1f);
                iTween.MoveTo(taxi_2, new Vector3(positionLeft.position.x, positionLeft.position.y, positionLeft.position.z), 1f);
                iTween.ScaleTo(taxi_4, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_3, new Vector3(mainScale, mainScale, 1f), 1f);
                iTween.ScaleTo(taxi_2, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                mainCar = 3;
                // Moving off the last vehicle makes the right button usable again.
                btnRight.SetActive(true);
                Debug.Log("TAXI 3");

                if (PlayerPrefs.GetInt("Taxi3Unlocked", 0) == 1)
                {
                    iconLock.SetActive(false);
                    btnUnlockAll.SetActive(false);
                }

                else
                {
                    iconLock.SetActive(true);
                    btnUnlockAll.SetActive(true);
                }

                HarleyDavidsonSound.Play();
                taxiCoinsTxt.text = taxi3Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi3Strength", 5);
                break;


        }
        ManageStats();
    }

    /// <summary>
    /// Mirror of LeftButtonClicked: brings the vehicle right of centre to the centre, raises
    /// mainCar by one and refreshes the same lock, sound, price and strength displays; at mainCar 4
    /// only the scroll sound and ManageStats run.
    /// </summary>
    public void RightButtonClicked()
    {
        scrollSound.Play();

        switch (mainCar)
        {
            case 1:
                // From 1: taxi_4 is not moved because it already sits on positionRightMost, the
                // slot taxi_3 leaves.
                iTween.MoveTo(taxi_1, new Vector3(positionLeft.position.x, positionLeft.position.y, positionLeft.position.z), 1f);
                iTween.MoveTo(taxi_2, new Vector3(positionMain.position.x, positionMain.position.y, positionMain.position.z), 1f);
                iTween.MoveTo(taxi_3, new Vector3(positionRight.position.x, positionRight.position.y, positionRight.position.z), 1f);
                iTween.ScaleTo(taxi_1, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_2, new Vector3(mainScale, mainScale, 1f), 1f);
                iTween.ScaleTo(taxi_3, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                mainCar = 2;

                // The first vehicle is no longer centred, so the left button is shown again.
                btnLeft.SetActive(true);

                SportsBikeSound.Stop();
                TrailBikeSound.Play();
                Debug.Log("TAXI 2");

                Debug.Log("PREFS VALUE = " + PlayerPrefs.GetInt("Taxi2Unlocked", 0));

                if (PlayerPrefs.GetInt("Taxi2Unlocked", 0) == 1)
                {
                    iconLock.SetActive(false);
                    btnUnlockAll.SetActive(false);
                }
                else
                {
                    iconLock.SetActive(true);
                    btnUnlockAll.SetActive(true);
                }

                taxiCoinsTxt.text = taxi2Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi2Strength", 5);

                break;
            case 2:
                iTween.MoveTo(taxi_1, new Vector3(positionLeftMost.position.x, positionLeftMost.position.y, positionLeftMost.position.z), 1f);
                iTween.MoveTo(taxi_2, new Vector3(positionLeft.position.x, positionLeft.position.y, positionLeft.position.z), 1f);
                iTween.MoveTo(taxi_3, new Vector3(positionMain.position.x, positionMain.position.y, positionMain.position.z), 1f);
                iTween.MoveTo(taxi_4, new Vector3(positionRight.position.x, positionRight.position.y, positionRight.position.z), 1f);
                iTween.ScaleTo(taxi_1, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_2, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_3, new Vector3(mainScale, mainScale, 1f), 1f);
                iTween.ScaleTo(taxi_4, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                mainCar = 3;
                Debug.Log("TAXI 3");

                if (PlayerPrefs.GetInt("Taxi3Unlocked", 0) == 1)
                {
                    iconLock.SetActive(false);
                    btnUnlockAll.SetActive(false);
                }

                else
                {
                    iconLock.SetActive(true);
                    btnUnlockAll.SetActive(true);
                }

                TrailBikeSound.Stop();
                SportsBikeSound.Stop();
                HarleyDavidsonSound.Play();
                taxiCoinsTxt.text = taxi3Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi3Strength", 5).ToString();

                break;
            case 3:
                iTween.MoveTo(taxi_3, new Vector3(positionLeft.position.x, positionLeft.position.y, positionLeft.position.z), 1f);
                iTween.MoveTo(taxi_4, new Vector3(positionMain.position.x, positionMain.position.y, positionMain.position.z), 1f);
                // From 3: taxi_2 moves to positionLeftMost, where taxi_1 already sits, and taxi_1
                // is left untouched.
                iTween.MoveTo(taxi_2, new Vector3(positionLeftMost.position.x, positionLeftMost.position.y, positionLeftMost.position.z), 1f);
                iTween.ScaleTo(taxi_3, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                iTween.ScaleTo(taxi_4, new Vector3(mainScale, mainScale, 1f), 1f);
                iTween.ScaleTo(taxi_2, new Vector3(nonMainScale, nonMainScale, 1f), 1f);
                mainCar = 4;
                // No vehicle lies beyond the fourth, so the right button is hidden.
                btnRight.SetActive(false);
                Debug.Log("TAXI 4");

                if (PlayerPrefs.GetInt("Taxi4Unlocked", 0) == 1)
                {
                    iconLock.SetActive(false);
                    btnUnlockAll.SetActive(false);
                }

                else
                {
                    iconLock.SetActive(true);
                    btnUnlockAll.SetActive(true);
                }

                HarleyDavidsonSound.Stop();
                taxiCoinsTxt.text = taxi4Amount.ToString();
                strengthTxt.text = "Strength: " + PlayerPrefs.GetInt("Taxi4Strength", 5).ToString();

                break;
            case 4:
                break;
        }

        ManageStats();

    }

    /// <summary>
    /// Writes unlock flag 1 for vehicles 3 and 4, then shows the lock icon and unlock-all button if
    /// vehicle 2's flag is 1.
    /// </summary>
    void CheckForLock()
    {
        PlayerPrefs.SetInt("Taxi3Unlocked", 1);
        PlayerPrefs.SetInt("Taxi4Unlocked", 1);

        if (PlayerPrefs.GetInt("Taxi2Unlocked", 0) == 1)
        {
            iconLock.SetActive(true);
            btnUnlockAll.SetActive(true);
        }
    }

    /// <summary>
    /// Confirms the centred vehicle: vehicles 2 to 4 proceed only when their TaxiNUnlocked pref is
    /// 1, else the watch-video unlock panel opens, and vehicle 1 skips the check. Proceeding saves
    /// CurrentTaxi, opens level selection and stops all engine loops. An index outside 1 to 4 does
    /// nothing beyond the click sound.
    /// </summary>
    public void SelectButtonClicked()
    {
        buttonSound.Play();

        if (mainCar == 2)
        {
            if (PlayerPrefs.GetInt("Taxi2Unlocked", 0) == 1)
            {
                // Both branches assign false, so _bike ends false for every vehicle.
                if (mainCar == 1 || mainCar == 2 || mainCar == 4)
                {
                    VehicleManagerController._bike = false;
                }
                else
                {
                    VehicleManagerController._bike = false;
                }

                // Start reads CurrentTaxi back, so this vehicle is centred the next time the
                // screen starts.
                PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                levelSelectionCanvas.SetActive(true);
                SportsBikeSound.Stop();
                HarleyDavidsonSound.Stop();
                TrailBikeSound.Stop();
            }
            else
            {
                watchVideoUnlockVehiclePanel.SetActive(true);
            }
        }
        else if (mainCar == 3)
        {
            if (PlayerPrefs.GetInt("Taxi3Unlocked", 0) == 1)
            {
                if (mainCar == 1 || mainCar == 2 || mainCar == 4)
                {
                    VehicleManagerController._bike = false;
                }
                else
                {
                    VehicleManagerController._bike = false;
                }

                PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                levelSelectionCanvas.SetActive(true);
                SportsBikeSound.Stop();
                HarleyDavidsonSound.Stop();
                TrailBikeSound.Stop();
            }
            else
            {
                watchVideoUnlockVehiclePanel.SetActive(true);
            }
        }
        else if (mainCar == 4)
        {
            if (PlayerPrefs.GetInt("Taxi4Unlocked", 0) == 1)
            {
                if (mainCar == 1 || mainCar == 2 || mainCar == 4)
                {
                    VehicleManagerController._bike = false;
                }
                else
                {
                    VehicleManagerController._bike = false;
                }

                PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                levelSelectionCanvas.SetActive(true);
                SportsBikeSound.Stop();
                HarleyDavidsonSound.Stop();
                TrailBikeSound.Stop();
            }
            else
            {
                watchVideoUnlockVehiclePanel.SetActive(true);
            }
        }
        else if (mainCar == 1)
        {
            if (mainCar == 1 || mainCar == 2 || mainCar == 4)
            {
                VehicleManagerController._bike = false;
            }
            else
            {
                VehicleManagerController._bike = false;
            }

            PlayerPrefs.SetInt("CurrentTaxi", mainCar);
            levelSelectionCanvas.SetActive(true);
            SportsBikeSound.Stop();
            HarleyDavidsonSound.Stop();
            TrailBikeSound.Stop();

            // Only the first vehicle's path requests an interstitial, using the selection ad unit
            // id from MediationSettings.
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        }

    }

    /// <summary>
    /// Buys the centred vehicle with coins: if MyCoins covers the price it is debited, the unlock
    /// pref set to 1, mainCar saved as CurrentTaxi and level selection opened; otherwise a
    /// two-second info dialog appears. With 900 coins, vehicle 2 at 800 leaves 100, while vehicle 3
    /// at 1000 shows the dialog. The cached flags, lock icon and coin label are not updated here.
    /// </summary>
    public void UnlockButtonClicked()
    {
        switch (mainCar)
        {
            case 1:
            // default shares case 1, so an out-of-range mainCar is handled as the first vehicle
            // and becomes 1 on success.
            default:
                if (PlayerPrefs.GetInt("MyCoins", 0) >= taxi1Amount)
                {
                    // The balance stays non-negative because the price check above passed first.
                    PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins", 0) - taxi1Amount);
                    PlayerPrefs.SetInt("Taxi1Unlocked", 1);
                    mainCar = 1;
                    PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                    levelSelectionCanvas.SetActive(true);

                    buttonSound.Play();
                }
                else
                {
                    ShowInfoDialog("Opps! You don't have enough coins. Play the game to earn some extra.");
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("MyCoins", 0) >= taxi2Amount)
                {
                    PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins", 0) - taxi2Amount);
                    PlayerPrefs.SetInt("Taxi2Unlocked", 1);
                    mainCar = 2;
                    PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                    levelSelectionCanvas.SetActive(true);

                    buttonSound.Play();
                }
                else
                {
                    ShowInfoDialog("Opps! You don't have enough coins. Play the game to earn some extra.");
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("MyCoins", 0) >= taxi3Amount)
                {
                    PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins", 0) - taxi3Amount);
                    PlayerPrefs.SetInt("Taxi3Unlocked", 1);
                    mainCar = 3;
                    PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                    levelSelectionCanvas.SetActive(true);

                    buttonSound.Play();
                }
                else
                {
                    ShowInfoDialog("Opps! You don't have enough coins. Play the game to earn some extra.");
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("MyCoins", 0) >= taxi4Amount)
                {
                    PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins", 0) - taxi4Amount);
                    PlayerPrefs.SetInt("Taxi4Unlocked", 1);
                    mainCar = 4;
                    PlayerPrefs.SetInt("CurrentTaxi", mainCar);
                    levelSelectionCanvas.SetActive(true);

                    buttonSound.Play();
                }
                else
                {
                    ShowInfoDialog("Opps! You don't have enough coins. Play the game to earn some extra.");
                }
                break;
        }
    }

    /// <summary>
    /// Only plays the click sound; unlockVehiclesInapp starts the purchase.
    /// </summary>
    public void UnlockAllButtonClicked()
    {
        buttonSound.Play();
    }
    /// <summary>
    /// Unlocks all four vehicles at once: every unlock pref and cached flag becomes 1, select
    /// replaces unlock, and the lock icon, price and unlock-all button are hidden.
    /// </summary>
    public void PurchaseSuccessful()
    {
        PlayerPrefs.SetInt("Taxi1Unlocked", 1);
        PlayerPrefs.SetInt("Taxi2Unlocked", 1);
        PlayerPrefs.SetInt("Taxi3Unlocked", 1);
        PlayerPrefs.SetInt("Taxi4Unlocked", 1);

        taxi1Unlocked = 1;
        taxi2Unlocked = 1;
        taxi3Unlocked = 1;
        taxi4Unlocked = 1;

        btnUnlock.SetActive(false);
        btnSelect.SetActive(true);
        iconLock.SetActive(false);
        PriceOfBike.SetActive(false);
        btnUnlockAll.SetActive(false);
    }

    /// <summary>
    /// Only logs; the id argument is not read and no state changes.
    /// </summary>
    public void PurchaseFailed(string id)
    {
        Debug.Log("purchase failed");
    }

    /// <summary>
    /// Reopens the main menu canvas and swaps selection music for main-menu music.
    /// </summary>
    public void BackButtonClicked()
    {
        buttonSound.Play();
        mainMenuCanvas.SetActive(true);
        SelectionSound.SetActive(false);
        MainMenuSound.SetActive(true);
    }

    /// <summary>
    /// Redraws the four bars for mainCar: it hides segments 0 to 11 of every bar, then shows the
    /// first N of each, where N is the vehicle's stat. mainCar 3 lights 11 acceleration, 9 control,
    /// 10 strength and 9 fuel segments. An index outside 1 to 4 leaves every stat 0 and every bar
    /// empty.
    /// </summary>
    public void ManageStats()
    {
        int acc = 0;
        int con = 0;
        int stre = 0;
        int fuelStat = 0;
        switch (mainCar)
        {
            case 1:
                // Only the first vehicle's sound is started here; the scroll handlers start the
                // others.
                SportsBikeSound.Play();

                acc = taxi1Acc;
                con = taxi1Con;
                stre = taxi1Stre;
                fuelStat = taxi1Fuel;


                break;

            case 2:
                acc = taxi2Acc;
                con = taxi2Con;
                stre = taxi2Stre;
                fuelStat = taxi2Fuel;

                break;

            case 3:
                acc = taxi3Acc;
                con = taxi3Con;
                stre = taxi3Stre;
                fuelStat = taxi3Fuel;

                break;

            case 4:
                acc = taxi4Acc;
                con = taxi4Con;
                stre = taxi4Stre;
                fuelStat = taxi4Fuel;

                break;
        }
        // Clearing all 12 first stops segments from a higher-rated vehicle staying lit for a lower
        // one.
        for (int i = 0; i < 12; i++)
        {
            acceleration.transform.GetChild(i).gameObject.SetActive(false);
            controls.transform.GetChild(i).gameObject.SetActive(false);
            strength.transform.GetChild(i).gameObject.SetActive(false);
            fuel.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < acc; i++)
        {
            acceleration.transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < con; i++)
        {
            controls.transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < stre; i++)
        {
            strength.transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < fuelStat; i++)
        {
            fuel.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Shows infoDialog with txt in the Text on its first child and hides it again after two
    /// seconds.
    /// </summary>
    void ShowInfoDialog(string txt)
    {
        infoDialog.SetActive(true);
        infoDialog.transform.GetChild(0).GetComponent<Text>().text = txt;
        // Started by name, so renaming LittleDelay would break this without a compile error.
        StartCoroutine("LittleDelay");
    }

    IEnumerator LittleDelay()
    {
        yield return new WaitForSeconds(2f);
        infoDialog.SetActive(false);
    }
    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    public void WatchVideoForCoins()
    {
        buttonSound.Play();
    }

    /// <summary>
    /// Adds 50 to MyCoins and refreshes the label, e.g. 120 becomes 170.
    /// </summary>
    public void RewardedVideoAdShown()
    {
        Debug.Log("User has been rewarded.");

        PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins", 0) + 50);

        // The default of 1 cannot apply, since the key was just written above.
        myCoinsTxt.text = PlayerPrefs.GetInt("MyCoins", 1).ToString();
    }

    /// <summary>
    /// Starts the in-app purchase of the unlock-all product through IAPPlugin using its store
    /// product id.
    /// </summary>
    public void unlockVehiclesInapp()
    {
        IAPPlugin.instance.BuyProductID("com.purchase.unlockvehicles");
    }

    /// <summary>
    /// Shows a rewarded video if one is loaded, passing watchVideoButton to the manager; otherwise
    /// it swaps the unlock panel for the no-ads panel.
    /// </summary>
    public void watchVideoUnlockVehicle()
    {
        if (RewardedVideoManger.instance.IsLoaded())
        {
            RewardedVideoManger.instance.Show(watchVideoButton);
        }

        else
        {
            noAdsAvailablePanel.SetActive(true);
            watchVideoUnlockVehiclePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Hides unlock-all when all four cached flags are 1; unlike OnEnable it does nothing
    /// otherwise.
    /// </summary>
    public void unlockAllButtonTurnOff()
    {
        if (taxi1Unlocked == 1 && taxi2Unlocked == 1 && taxi3Unlocked == 1 && taxi4Unlocked == 1)
        {
            btnUnlockAll.SetActive(false);
        }
    }
}

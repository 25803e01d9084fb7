/*
 * Runs the main menu. On start it shows the banner ad and preloads an interstitial. It toggles the
 * about, settings, exit and vehicle-selection screens and passes each store button's fixed product
 * id to IAPPlugin. OnEnable reads the saved megabundle and RemoveAds flags to hide the store
 * buttons for items already bought. Update opens the exit panel on Escape, and the panel cannot
 * open again until stay clears the once flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AdMobAds;
using Stores;
using UnityEngine.Networking;
using CrossPromotionInternal;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour

{
    #region InspectorVariables
    public GameObject vehicleSelectionCanvas;
    public GameObject aboutUsScreen;
    public GameObject SettingScreen;
    public GameObject btnRateUs;
    public GameObject btnRemoveAds;
    public GameObject exitPanel;
    public AudioSource buttonSound;
    public GameObject removeAdsInappStoreBtn, vehiclesInappStoreBtn, levelsInappStoreBtn, megaBundleInappStoreBtn, storeBtn, storepanel, unlockAllGamePanel;
    #endregion


    #region StudioVariables

    public static MainMenuController _instance;
    /// <summary>
    /// Set when Escape opens the exit panel; while it is true, further Escape frames do nothing.
    /// </summary>
    bool once;
    #endregion




    #region Studio_Functions

    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        AdsPlugin.Instance.showBannerAd();
        // Preloads the interstitial that LevelSelectionController shows when a level is selected.
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
        vehicleSelectionCanvas.SetActive(false);
        // The first taxi is marked unlocked on every start, so it counts as unlocked whatever was
        // saved before.
        PlayerPrefs.SetInt("Taxi1Unlocked", 1);


    }

    private void OnEnable()
    {
        CPPlugin.instance.ShowAdButton();
        vehicleSelectionCanvas.SetActive(false);


        // GetInt without a default returns 0 for a missing key, so these store buttons stay
        // visible until megabundle is saved as 1.
        if (PlayerPrefs.GetInt("megabundle") == 1)
        {
            btnRemoveAds.SetActive(false);
            storeBtn.SetActive(false);

            levelsInappStoreBtn.SetActive(false);
            megaBundleInappStoreBtn.SetActive(false);
            removeAdsInappStoreBtn.SetActive(false);
            vehiclesInappStoreBtn.SetActive(false);

        }
        else
        {
            
            // Without the mega bundle, the unlock-everything offer is shown each time the menu is
            // enabled.
            unlockAllGamePanel.SetActive(true);

        }
        // Checked separately from megabundle, so buying only ad removal hides just the remove-ads
        // button.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            btnRemoveAds.SetActive(false);
            
        }


        Debug.Log("yes");
        
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held, so the once flag stops the panel and the
        // interstitial from firing on each frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (once == false)
            {
                once = true;
                exitPanel.SetActive(true);
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
            }
        }
    }

    IEnumerator allowAgain()
    {
        yield return new WaitForSeconds(2);
        once = false;
    }

    #region MENU_Functions
    public void PlayButtonClicked()
    {
        buttonSound.Play();
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
        vehicleSelectionCanvas.SetActive(true);
        CPPlugin.instance.HideAdButton();

    }


    public void AboutUsButtonClicked()
    {
        buttonSound.Play();
        aboutUsScreen.SetActive(true);

    }

    public void SettingButtonClicked()
    {
        buttonSound.Play();
        SettingScreen.SetActive(true);
    }

    public void RemoveAdsButtonClicked()
    {
        buttonSound.Play();

    }
    public void PurchaseSuccessful(string id)
    {

    }
    public void PurchaseFailed(string id)
    {

        Debug.Log("purchase failed!");

    }

    public void RateUsButtonClicked()
    {
        buttonSound.Play();

    }
    #endregion


    #region ABOUTUS_SCREEN_Functions
    public void CloseAboutUs()
    {
        buttonSound.Play();
        aboutUsScreen.SetActive(false);
    }
    #endregion
    #region SETTING_Functions
    public void CloseSettings() { buttonSound.Play(); SettingScreen.SetActive(false); }

    public void PolicyButton()
    {
        buttonSound.Play();


    }
    public void FbButton()
    {
        buttonSound.Play();


    }
    public void UtubeButton()
    {
        buttonSound.Play();


    }
    public void MoreGames()
    {
        buttonSound.Play();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Team");
    }
    #endregion



    #region ExitScreen_Functions

    public void restore()
    {
        IAPPlugin.instance.RestorePurchases();
    }
    public void megaBundleInapp()
    {
        // Each buy method here only hands a fixed product id to IAPPlugin.
        IAPPlugin.instance.BuyProductID("com.purchase.megabundle");
    }
    public void unlockVehiclesInapp()
    {
        IAPPlugin.instance.BuyProductID("com.purchase.unlockvehicles");
    }
    public void unlockLevelsInapp()
    {
        IAPPlugin.instance.BuyProductID("com.purchase.unlocklevels");
    }
    public void removeAdsInapp()
    {
        IAPPlugin.instance.BuyProductID("com.purchase.removeads");
    }







    public void gameQuitBtnClicked()
    {
        Application.Quit();
    }

    public void stay()
    {
        // Clears the Escape guard so the exit panel can be opened again.
        once = false;
    }
    #endregion
    public void PurchaseSuccessfulLevels()
    {

        // Writes the same LevelUnlocked key and top value that LevelSelectionController checks.
        PlayerPrefs.SetInt("LevelUnlocked", 15);


    }
    public void adSelection()
    {
        AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }
    public void cpShow()
    {
        CPPlugin.instance.ShowAdButton();
    }
    public void cpHide()
    {
        CPPlugin.instance.HideAdButton();
    }

    #endregion

}

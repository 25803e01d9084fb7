/*
 * Wraps the rewarded-video calls of AdsPlugin and hands out the reward when a video completes.
 * Show remembers the button that started the video. CompleteReward is subscribed to
 * onCompleteRewardedVideo while the component is enabled; it uses that button's GameObject name to
 * unlock a vehicle, start the chosen level or respawn at a checkpoint, and then requests the next
 * video. ShowPanel pauses time, and CompleteReward and OnNo resume it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RewardedVideoManger : MonoBehaviour
{
    public static RewardedVideoManger instance;
    public GameObject RewardPanel;
    /// <summary>
    /// Show and OnNo both set this to true, and only Start resets it.
    /// </summary>
    public bool RVshown;
    private GameObject RewardedBtn;

    private void OnEnable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;

    }

    private void OnDisable()
    {
        // Unsubscribing stops a disabled or destroyed manager from receiving completion callbacks.
        AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
    }
    // Start is called before the first frame update
    void Start()
    {
        RVshown = false;
        // The static is assigned in Start, so callers can reach this manager only after this
        // component's Start has run.
        instance = this;
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);
    }

   public bool IsLoaded()
    {
        Debug.Log("Check Load");
       return AdsPlugin.Instance.rewardedAvailable();
      
    }

    public void ShowPanel() 
    {
        RewardPanel.SetActive(true);
        Time.timeScale = 0;
    }
    public void Show(GameObject btn)
    {
        RewardedBtn = btn;       
        AdsPlugin.Instance.showRewardedVideo();
        RVshown = true;
    }

    public void CompleteReward()
    {
        Time.timeScale = 1;
        // RewardedBtn must have been set by Show first; a name other than Vehicle, Level or
        // Respawn grants nothing, but time is still restored and the next ad is still requested.
        if (RewardedBtn.name == "Vehicle")
        {
            // A mainCar of 2, 3 or 4 unlocks that taxi both in PlayerPrefs and in the vehicle
            // controller's field; any other value only closes the panel.
            if (VehicleSelectionController._instance.mainCar == 2)
            {
                PlayerPrefs.SetInt("Taxi2Unlocked", 1);
                VehicleSelectionController._instance.taxi2Unlocked = 1;
                VehicleSelectionController._instance.iconLock.SetActive(false);
            }
            else if (VehicleSelectionController._instance.mainCar == 3)
            {
                PlayerPrefs.SetInt("Taxi3Unlocked", 1);
                VehicleSelectionController._instance.taxi3Unlocked = 1;
                VehicleSelectionController._instance.iconLock.SetActive(false);
            }
            else if (VehicleSelectionController._instance.mainCar == 4)
            {
                PlayerPrefs.SetInt("Taxi4Unlocked", 1);

                VehicleSelectionController._instance.taxi4Unlocked = 1;
                VehicleSelectionController._instance.iconLock.SetActive(false);
            }
            VehicleSelectionController._instance.unlockAllButtonTurnOff();
            VehicleSelectionController._instance.watchVideoUnlockVehiclePanel.SetActive(false);
            

        }
        else if (RewardedBtn.name == "Level")
        {
            LevelSelectionController.playLevelOneTime = true;
            LevelSelectionController._instance.loadingScreen.SetActive(true);
            // Starts the centred level without the LevelUnlocked check that SelectButtonClicked
            // makes.
            PlayerPrefs.SetInt("CurrentLevel", LevelSelectionController._instance.currentLevelSelected);
            Debug.Log("Level selected  ::" + LevelSelectionController._instance.currentLevelSelected);
            SceneManager.LoadSceneAsync("GamePlay");
            LevelSelectionController._instance.watchVideoPanel.SetActive(false);
        }
        else if (RewardedBtn.name == "Respawn")
        {
            GPUIController._instance.watchVideoPanel.SetActive(false);
            CheckPointManager._instance.respawnToLatestCheckpoint();
            Time.timeScale = 1;

        }
        // Requests a fresh video so that IsLoaded can succeed next time.
        AdsPlugin.Instance.requestRewardedVideo(MediationSettings.rewardedAdUnitId);

    }
    public void OnNo()
    {
        RewardPanel.SetActive(false);
        RVshown = true;
        Time.timeScale = 1;
    }
}

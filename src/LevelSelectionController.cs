/*
 * Drives a level picker of fifteen cards: the arrow buttons slide the centred card off to one side
 * with iTween and bring its neighbour to the centre, while currentLevelSelected tracks which card
 * is centred. After every move, CheckButtonUnlock compares that number with the saved
 * LevelUnlocked count and shows or hides the lock icon and the select buttons. Selecting an
 * unlocked level saves it as CurrentLevel and loads the GamePlay scene. Selecting a locked level
 * opens the watch-video panel, whose rewarded ad RewardedVideoManger handles through the static
 * _instance. PurchaseSuccessful raises LevelUnlocked to 15 and clears the locked state.
 */
using Stores;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionController : MonoBehaviour
{
    #region Ip

    public GameObject vehicleSelectionCanvas;
    public Transform positionLeft;
    public Transform positionMain;
    public Transform positionRight;
    /// <summary>
    /// Number of the centred card, from 1 to 15; Start resets it to 1 and only the arrow handlers
    /// change it.
    /// </summary>
    public int currentLevelSelected = 1;
    /// <summary>
    /// The arrow switches address cards through these fifteen fields, so adding a level needs a new
    /// field and a new case in both switches.
    /// </summary>
    public GameObject card_1, card_2, card_3, card_4, card_5, card_6, card_7, card_8, card_9, card_10, card_11, card_12, card_13, card_14, card_15;
    public GameObject loadingScreen;
    public GameObject btnLeft, btnRight, btnUnlockAll;
    public GameObject btnSelect, btnSelect_Disabled;
    /// <summary>
    /// Each arrow move sets this to the same value as currentLevelSelected; WatchVideo copies it
    /// again, and PlayWatchVedioLevel saves it as CurrentLevel.
    /// </summary>
    public int LevelNo;
    public GameObject iconLock;
    public AudioSource buttonSound;
    public AudioSource scrollSound;
    #endregion

    #region Studio_Variables
    public static LevelSelectionController _instance;
    /// <summary>
    /// Start resets this to false, and RewardedVideoManger sets it to true when a rewarded video
    /// starts a locked level for one play.
    /// </summary>
    public static bool playLevelOneTime;
    public GameObject watchVideoButton, watchVideoPanel,noAdsAvailablePanel;
    #endregion

    private void Awake()
    {
        // RewardedVideoManger reaches the card state and panels through this static, so it points
        // at the most recently awakened instance.
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        playLevelOneTime = false;
        vehicleSelectionCanvas.SetActive(false);
        btnSelect.SetActive(true);
        btnSelect_Disabled.SetActive(false);
        iconLock.SetActive(false);

        // LevelUnlocked defaults to 1, so a fresh save opens only level 1; the unlock-all button
        // is hidden only when the count is exactly 15, which is the value PurchaseSuccessful
        // writes.
        if (PlayerPrefs.GetInt("LevelUnlocked", 1) == 15)
        {
            btnUnlockAll.SetActive(false);
        }


        #region Level_Selection
        currentLevelSelected = 1;
        // The first card starts centred, so there is nothing to scroll to on the left.
        btnLeft.SetActive(false);
        #endregion

    }

    private void OnEnable()
    {
        // Keeps the vehicle picker hidden each time this screen is re-enabled, not only on the
        // first start.
        vehicleSelectionCanvas.SetActive(false);

    }

    #region Level_Selection

    public void LeftButtonClicked()
    {
        scrollSound.Play();
        // Case 2 hides the left arrow because level 1 has nothing before it, and case 15 restores
        // the right arrow that was hidden on reaching 15; at 1, or at any value outside 1 to 15,
        // no card moves.
        switch (currentLevelSelected)
        {
            case 1: break;
            case 2: MoveLeft(card_2, card_1); currentLevelSelected = 1; LevelNo = 1; btnLeft.SetActive(false); break;
            case 3: MoveLeft(card_3, card_2); currentLevelSelected = 2; LevelNo = 2; break;
            case 4: MoveLeft(card_4, card_3); currentLevelSelected = 3; LevelNo = 3; break;
            case 5: MoveLeft(card_5, card_4); currentLevelSelected = 4; LevelNo = 4; break;
            case 6: MoveLeft(card_6, card_5); currentLevelSelected = 5; LevelNo = 5; break;
            case 7: MoveLeft(card_7, card_6); currentLevelSelected = 6; LevelNo = 6; break;
            case 8: MoveLeft(card_8, card_7); currentLevelSelected = 7; LevelNo = 7; break;
            case 9: MoveLeft(card_9, card_8); currentLevelSelected = 8; LevelNo = 8; break;
            case 10: MoveLeft(card_10, card_9); currentLevelSelected = 9; LevelNo = 9; break;
            case 11: MoveLeft(card_11, card_10); currentLevelSelected = 10; LevelNo = 10; break;
            case 12: MoveLeft(card_12, card_11); currentLevelSelected = 11; LevelNo = 11; break;
            case 13: MoveLeft(card_13, card_12); currentLevelSelected = 12; LevelNo = 12; break;
            case 14: MoveLeft(card_14, card_13); currentLevelSelected = 13; LevelNo = 13; break;
            case 15: MoveLeft(card_15, card_14); currentLevelSelected = 14; LevelNo = 14; btnRight.SetActive(true); break;
        }

        CheckButtonUnlock();
    }
    public void RightButtonClicked()
    {
        scrollSound.Play();
        // Case 1 shares its body with default, so any value without a case, including 15, moves
        // card_1 out and card_2 in and sets the level to 2; case 14 hides the right arrow at the
        // last card.
        switch (currentLevelSelected)
        {
            case 1: default: MoveRight(card_1, card_2); currentLevelSelected = 2; LevelNo = 2; btnLeft.SetActive(true); break;
            case 2: MoveRight(card_2, card_3); currentLevelSelected = 3; LevelNo = 3; break;
            case 3: MoveRight(card_3, card_4); currentLevelSelected = 4; LevelNo = 4; break;
            case 4: MoveRight(card_4, card_5); currentLevelSelected = 5; LevelNo = 5; break;
            case 5: MoveRight(card_5, card_6); currentLevelSelected = 6; LevelNo = 6; break;
            case 6: MoveRight(card_6, card_7); currentLevelSelected = 7; LevelNo = 7; break;
            case 7: MoveRight(card_7, card_8); currentLevelSelected = 8; LevelNo = 8; break;
            case 8: MoveRight(card_8, card_9); currentLevelSelected = 9; LevelNo = 9; break;
            case 9: MoveRight(card_9, card_10); currentLevelSelected = 10; LevelNo = 10; break;
            case 10: MoveRight(card_10, card_11); currentLevelSelected = 11; LevelNo = 11; break;
            case 11: MoveRight(card_11, card_12); currentLevelSelected = 12; LevelNo = 12; break;
            case 12: MoveRight(card_12, card_13); currentLevelSelected = 13; LevelNo = 13; break;
            case 13: MoveRight(card_13, card_14); currentLevelSelected = 14; LevelNo = 14; break;
            case 14: MoveRight(card_14, card_15); currentLevelSelected = 15; LevelNo = 15; btnRight.SetActive(false); break;
        }

        CheckButtonUnlock();
    }

    void MoveRight(GameObject card1, GameObject card2)
    {
        // The outgoing card goes to the left slot and the incoming card to the centre, both over
        // one second; only x and y are given, so z becomes 0.
        iTween.MoveTo(card1, new Vector3(positionLeft.position.x, positionRight.position.y), 1);
        iTween.MoveTo(card2, new Vector3(positionMain.position.x, positionMain.position.y), 1);
    }
    void MoveLeft(GameObject card1, GameObject card2)
    {
        // Same as MoveRight, except that the outgoing card goes to the right slot.
        iTween.MoveTo(card1, new Vector3(positionRight.position.x, positionRight.position.y), 1);
        iTween.MoveTo(card2, new Vector3(positionMain.position.x, positionMain.position.y), 1);
    }
    void CheckButtonUnlock()
    {
        // Example: with LevelUnlocked at 3, levels 1 to 3 show the active select button, and level
        // 4 shows the lock icon and the disabled button.
        if (PlayerPrefs.GetInt("LevelUnlocked", 1) >= currentLevelSelected)
        {
            iconLock.SetActive(false);
            btnSelect.SetActive(true);
            btnSelect_Disabled.SetActive(false);

        }
        else
        {
            iconLock.SetActive(true);
            btnSelect_Disabled.SetActive(true);
        }
    }

    public void SelectButtonClicked()
    {
        if (PlayerPrefs.GetInt("LevelUnlocked", 1) >= currentLevelSelected)
        {
            buttonSound.Play();

            // MainMenuController.Start requests the interstitial for this same unit id.
            AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
            loadingScreen.SetActive(true);
            // The level is stored before the scene load starts; PlayWatchVedioLevel and
            // RewardedVideoManger.CompleteReward write the same key.
            PlayerPrefs.SetInt("CurrentLevel", currentLevelSelected);
            Debug.Log("Level selected  ::" + currentLevelSelected);
            SceneManager.LoadSceneAsync("GamePlay");
        }
        else
        {
         // For a locked level, the player is offered a rewarded video instead of the level.
         watchVideoPanel.SetActive(true);
        }

    }
    public void UnlockAllButtonClicked()
    {
        buttonSound.Play();

    }
    public void PurchaseSuccessful()
    {

        // 15 is the top level, so every card passes CheckButtonUnlock afterward and Start will
        // hide the unlock-all button.
        PlayerPrefs.SetInt("LevelUnlocked", 15);
        btnUnlockAll.SetActive(false);
        btnSelect.SetActive(true);
        btnSelect_Disabled.SetActive(false);
        iconLock.SetActive(false);

    }
    public void PurchaseFailed(string id)
    {

        Debug.Log("purchase failed");

    }

    public void BackButtonClicked()
    {
        buttonSound.Play();
        vehicleSelectionCanvas.SetActive(true);

    }
    #endregion

    public void WatchVideo()
    {
        Debug.Log("watch video clicked");
        // Pins LevelNo to the centred card so that PlayWatchVedioLevel later loads that level.
        LevelNo = currentLevelSelected;
        Debug.Log("LevelNo " + LevelNo);

    }

    public void PlayWatchVedioLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", LevelNo);
        // Unlike SelectButtonClicked, this path loads the GamePlay scene synchronously.
        SceneManager.LoadScene("GamePlay");
    }

    public void unlockLevelsInapp()
    {
        // Uses the same product id as MainMenuController.unlockLevelsInapp.
        IAPPlugin.instance.BuyProductID("com.purchase.unlocklevels");
    }

    public void playLevelOneTimeFunc()
    {
        // RewardedVideoManger keeps the passed watchVideoButton, and that button's GameObject name
        // picks the reward in CompleteReward; when no ad is loaded, the video panel is swapped for
        // the no-ads panel.
        if( RewardedVideoManger.instance.IsLoaded())
        { RewardedVideoManger.instance.Show(watchVideoButton); }
        else
        {
            noAdsAvailablePanel.SetActive(true);
            watchVideoPanel.SetActive(false);
        }
    }
   
}

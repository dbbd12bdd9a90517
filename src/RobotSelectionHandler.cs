/*
 * Drives the robot selection screen: browsing robots 0 to 4 with arrows, showing their stat bars
 * and price, buying robots with saved coins, the unlock-all in-app purchase, a rewarded video for
 * coins, and starting the game with the chosen robot. Ownership and coins are kept in PlayerPrefs,
 * and after each change the screen is redrawn by SetTotalCoins, ShowRobotDetails, SwitchButtons,
 * HideUnlockAllButton and ManageArrowButtons. On the first visit a tutorial locks most buttons and
 * leads the player through Buy, Yes and OK by animating each in turn, without spending coins,
 * until OkButtonClicked ends it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotSelectionHandler : MonoBehaviour , IGSSInAppPurchases {

    public int currentRobot;
    int totalCoins;

    public static RobotSelectionHandler instance;

    public Image stamina;
    public Image health;
    public Image energy;
    public Image power;
    public Text cost;

    public float[] staminaDetails;
    public float[] healthDetails;
    public float[] energyDetails;
    public float[] powerDetails;
    public int[] costDetails;

    public Text totalCoinsText;

    public GameObject selectButton;
    public GameObject buyButton;
    public GameObject unloackAllButton;
    public GameObject unloackAllButton2;
    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject backButton;

    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;
    public GameObject watchVideoButton;

    public GameObject[] robotSprites;
    public GameObject confirmationDialogue;
    public GameObject purchaseSuccessfulDialogue;
    public GameObject notEnoughCoinsDialogue;

    public GameObject levelSelection;
    public GameObject levelSelectionCam;

    bool isShowingTutorial;
    public GameObject selectedImage;

    /// <summary>
    /// Store product identifier sent to PurchaseItem and matched again in PurchaseSuccessful.
    /// </summary>
    string unlockAllRobots = "com.pelderix.grand.city.rescue.flyingrobot.unlock_all_robots";

    public delegate void BackPressed();
    public static event BackPressed OnBackPressed;

    /// <summary>
    /// Runs on every activation, so the screen always reopens on robot 0 and rereads coins and
    /// ownership. instance points at the most recently enabled copy.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        currentRobot = 0;
        HideAllRobots();
        SetTotalCoins();
        ShowRobotDetails(currentRobot);
        SwitchButtons(currentRobot);
        HideUnlockAllButton();
        ManageArrowButtons();

        // The first-time flag is saved at once, so the tutorial is offered only on the first
        // activation even if the player leaves it unfinished.
        if(PlayerPrefs.GetInt(MyPlayerPrefs.RobotSelectionFirstTime,0)==0)
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.RobotSelectionFirstTime, 1);
            isShowingTutorial = true;
            // SetButtonInteractAbles leaves buy, yes and ok clickable, which keeps the tutorial
            // path open while the rest is locked. Buy is forced visible even though robot 0 is
            // owned.
            SetButtonInteractAbles(false);
            selectedImage.SetActive(false);
            selectButton.SetActive(false);
            selectedImage.SetActive(false);
            buyButton.SetActive(true);
            buyButton.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Changes whether the listed buttons can be clicked, not whether they are shown.
    /// </summary>
    void SetButtonInteractAbles(bool val)
    {
        selectButton.GetComponent<Button>().interactable = val;
        backButton.GetComponent<Button>().interactable = val;
        unloackAllButton.GetComponent<Button>().interactable = val;
        rightArrow.GetComponent<Button>().interactable = val;
        leftArrow.GetComponent<Button>().interactable = val;
        noButton.GetComponent<Button>().interactable = val;
        watchVideoButton.GetComponent<Button>().interactable = val;
    }

    /// <summary>
    /// Image fillAmount runs from 0 to 1, so each stat entry is a bar fraction. Every detail array
    /// needs an entry for each robot index.
    /// </summary>
    void ShowRobotDetails(int index)
    {
        robotSprites[index].SetActive(true);
        stamina.fillAmount = staminaDetails[index];
        health.fillAmount = healthDetails[index];
        energy.fillAmount = energyDetails[index];
        power.fillAmount = powerDetails[index];
        cost.text = (costDetails[index]).ToString();
    }

    void SetTotalCoins()
    {
        totalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        totalCoinsText.text = totalCoins.ToString();
    }

    public void SwitchButtons(int index)
    {
        // Robot 0 is always owned. Robots 1 to 4 are owned when their preference is 1, and any
        // other index counts as locked.
        if (index == 0 || (index == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot1, 0) == 1) || (index == 2 && PlayerPrefs.GetInt(MyPlayerPrefs.robot2, 0) == 1) || (index == 3 && PlayerPrefs.GetInt(MyPlayerPrefs.robot3, 0) == 1) || (index == 4 && PlayerPrefs.GetInt(MyPlayerPrefs.robot4, 0) == 1))
        {
            selectButton.SetActive(true);
            selectedImage.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            selectButton.SetActive(false);
            selectedImage.SetActive(false);
            buyButton.SetActive(true);
        }
    }

    public void SelectClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.SetSelectionScreenMusic(false);
        // The choice reaches the GamePlay scene through static GameConstants fields, not through
        // this object.
        GameConstants.currentRobot = currentRobot;
        GameConstants.PlayLevel = true;
        Application.LoadLevel("GamePlay");
    }

    public void BackClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.isWatchVideoLevel = false;
        GameConstants.PlayLevel = false;
        levelSelection.SetActive(true);
        levelSelectionCam.SetActive(true);
        gameObject.SetActive(false);
    }

    void HideUnlockAllButton()
    {
        // Runs on every redraw once all four robots are owned, so the sign-in attempt and the
        // achievement unlock repeat on each visit.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.robot1, 0) == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot2, 0) == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot3, 0) == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot4, 0) == 1)
        {
            unloackAllButton.SetActive(false);
            unloackAllButton2.SetActive(false);
            if(!GoogleGameCenter.isSignedIn())
            {
                GoogleGameCenter.beginSignIn();
            }
            GoogleGameCenter.unlockAchievement(GoogleGameCenter.achievmentId5);
        }
    }

    public void unlockAllButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        Debug.Log("Going to Purchase " + unlockAllRobots);
        PELDERIXInAppPurchases.PurchaseItem(unlockAllRobots, this);
    }

    /// <summary>
    /// Purchase callback from the interface. Any product id other than unlockAllRobots is ignored.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(unlockAllRobots))
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.robot1, 1);
            PlayerPrefs.SetInt(MyPlayerPrefs.robot2, 1);
			PlayerPrefs.SetInt(MyPlayerPrefs.robot3, 1);
			PlayerPrefs.SetInt(MyPlayerPrefs.robot4, 1);

            HideUnlockAllButton();

            SwitchButtons(currentRobot);
            CustomAnalytics.logDesignEvent("Unlock All Levels Purchased");
            Debug.Log("Unlock All Robots Purchased");
        }
    }

    public void PurchaseFailed(string id)
    {
    }

    public void watchVideoToGetCoins()
    {
        SoundManager.instance.PlayButtonClickSound();
        // Sets the flag before the video starts. Coins are credited separately in
        // AddCoinsForWatchVideo.
        GameConstants.addCoins = true;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    public void AddCoinsForWatchVideo()
    {
        Debug.Log("Adding Coins");
        // Adds 100 to both the spendable balance and the lifetime total, e.g. 250 coins becomes
        // 350. The lifetime total is the value submitted to the leaderboard.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 100);
        PlayerPrefs.SetInt(MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt(MyPlayerPrefs.totalCoinsEarned, 0) + 100);
        if (GoogleGameCenter.isSignedIn())
        {
            GoogleGameCenter.SubmitScore(GoogleGameCenter.leaderBoardId, PlayerPrefs.GetInt(MyPlayerPrefs.totalCoinsEarned, 0));
        }
        SetTotalCoins();
    }

    void ManageArrowButtons()
    {
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);
        // Right shows for robots 0 to 3 and left for 1 to 4, which keeps ArrowClicked within 0 to
        // 4. At robot 4 only left appears.
        if (currentRobot == 0 || currentRobot == 1 || currentRobot == 2 || currentRobot == 3)
        {
            rightArrow.SetActive(true);
        }
        if (currentRobot == 1 || currentRobot == 2 || currentRobot == 3 || currentRobot == 4)
        {
            leftArrow.SetActive(true);
        }
    }

    public void ArrowClicked(bool isLeft)
    {
        SoundManager.instance.PlayButtonClickSound();
        if (isLeft)
        {
            currentRobot--;
        }
        else
        {
            currentRobot++;
        }
        // All sprites are hidden first because ShowRobotDetails only turns one on.
        HideAllRobots();
        ShowRobotDetails(currentRobot);
        SwitchButtons(currentRobot);
        ManageArrowButtons();
    }

    void HideAllRobots()
    {
        for(int i=0;i<robotSprites.Length;i++)
        {
            robotSprites[i].SetActive(false);
        }
    }

    public void BuyClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(true);

        // Each tutorial step stops the current button's animation, fixes its scale at 0.8 and
        // starts the next one, here moving from Buy to Yes.
        if(isShowingTutorial)
        {
            buyButton.GetComponent<Animation>().Stop();
            buyButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            yesButton.GetComponent<Animation>().Play();
        }
    }

    public void YesClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(false);

        // The tutorial purchase only redraws the screen and shows the success dialogue. No coins
        // are taken and no ownership is saved.
        if (isShowingTutorial)
        {
            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            purchaseSuccessfulDialogue.SetActive(true);
            yesButton.GetComponent<Animation>().Stop();
            yesButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            okButton.GetComponent<Animation>().Play();
        }
        else if (PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) >= costDetails[currentRobot])
        {
            if (currentRobot==1)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot1, 1);
            }else if (currentRobot == 2)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot2, 1);
            }
            else if (currentRobot == 3)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot3, 1);
            }else if(currentRobot==4)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.robot4, 1);
            }
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) - costDetails[currentRobot]);
            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            purchaseSuccessfulDialogue.SetActive(true);
        }
        else
        {
            notEnoughCoinsDialogue.SetActive(true);
        }
    }

    public void NoClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(false);
    }

    public void OkButtonClicked(bool isNotEnoughCoinsDialogue)
    {
        SoundManager.instance.PlayButtonClickSound();
        if(isNotEnoughCoinsDialogue)
        {
            notEnoughCoinsDialogue.SetActive(false);
        }else
        {
            purchaseSuccessfulDialogue.SetActive(false);
        }

        // Ending the tutorial re-enables the locked buttons and redraws everything from the saved
        // state.
        if(isShowingTutorial)
        {
            SetButtonInteractAbles(true);
            isShowingTutorial = false;
            okButton.GetComponent<Animation>().Stop();
            okButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            HideAllRobots();
            SetTotalCoins();
            ShowRobotDetails(currentRobot);
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            ManageArrowButtons();
        }
    }
}

/*
 * Sets up the menu scene in Awake from the static GameConstants flags. TakeToSs opens level
 * selection, PlayLevel without takeToMm activates the gameplay objects, and otherwise the main
 * menu shows. Each branch clears the flags it read. While enabled, it listens for the daily-reward
 * event, which opens the award dialog. It also listens for the rewarded-video event, whose handler
 * picks a reward by flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject[] ssDetails;
	public GameObject levelHandler;
	public GameObject gpManager;
	public GameObject gpUiManager;
	public GameObject Environment;
	public GameObject character;
	public GameObject npcManager;
	public GameObject mainCam;
	public GameObject dailyAwardDialogue;
	public GameObject consoli;
	bool bannerNotVisible;


	public LevelSelectionScript levelSelectionScript;
	public RobotSelectionHandler robotSelectionHandler;
	public LevelEndHandler levelEndHandler;

	void Awake ()
	{
		consoli.SetActive (true);
		if (GameConstants.TakeToSs) 
		{
			SetLevelSelection();
		}
		else if (GameConstants.PlayLevel && !GameConstants.takeToMm) 
		{
			SetGame();
		}
		else 
		{
			SetMm();
		}
	}

	void OnEnable()
	{
		DailyRewardManager.OnClaimReward += OnClaimReward;
		ConsoliAds.onRewardedVideoAdShownEvent += onRewardedVideoAdShownEvent;
	}

	void OnDisable()
	{
		DailyRewardManager.OnClaimReward -= OnClaimReward;
		ConsoliAds.onRewardedVideoAdShownEvent -= onRewardedVideoAdShownEvent;
	}

	void onRewardedVideoAdShownEvent ()
	{
		// Order matters: unlockNextLevel takes priority over addCoins, and with neither set the
		// reward starts the watch-video level. Only addCoins is cleared in this method.
		if(GameConstants.unlockNextLevel)
		{
			levelEndHandler.VideoCompleted();
		}
		else if(GameConstants.addCoins)
		{
			GameConstants.addCoins = false;
			robotSelectionHandler.AddCoinsForWatchVideo ();
		}
		else
		{
			levelSelectionScript.startWatchVideoLevel ();
		}
	}

	void SetLevelSelection()
	{
		CustomAnalytics.logDesignEvent ("Back to Level Selection Screen");
		GameConstants.PlayLevel = false;
		SoundManager.instance.SetSelectionScreenMusic (true);
		GameConstants.TakeToSs = false;
		ConsoliPELDERIXUtills.showBanner ();
		GameConstants.takeToMm = false;
		for (int i = 0; i < ssDetails.Length; i++) 
		{
			ssDetails [i].SetActive (true);
		}
	}

	void SetGame()
	{
		// HideBanner also sets bannerNotVisible, which the delayed ShowBanner coroutine checks
		// before showing.
		HideBanner ();
		GameConstants.PlayLevel = false;
		Environment.SetActive (true);
		levelHandler.SetActive (true);
		mainCam.SetActive (true);
		npcManager.SetActive (true);
		gpUiManager.SetActive (true);
		gpManager.SetActive (true);
		character.SetActive (true);
	}

	void SetMm()
	{
		CustomAnalytics.logDesignEvent ("Back to MainMenu");
		// gameJustStarted stays true for the rest of the run. The first main-menu visit delays the
		// banner by five seconds, and later visits show it at once.
		if (GameConstants.gameJustStarted) 
		{
			ConsoliPELDERIXUtills.showBanner ();
			ShowBackToHomeAd ();
		}
		else 
		{
			GameConstants.gameJustStarted = true;
			StartCoroutine (ShowBanner());
		}
		GameConstants.takeToMm = false;
		mainMenu.SetActive (true);
	}

	IEnumerator ShowBanner()
	{
		yield return new WaitForSeconds (5f);
		if(!bannerNotVisible)
			ConsoliPELDERIXUtills.showBanner ();
	}

	void HideBanner()
	{
		bannerNotVisible = true;
		ConsoliPELDERIXUtills.hideBanner ();
	}

	void ShowBackToHomeAd ()
	{
	}

	void OnClaimReward()
	{
		dailyAwardDialogue.SetActive (true);
	}
}

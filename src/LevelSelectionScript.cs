/*
 * Drives the level selection screen, switching among the mode, simple-level and contract panels
 * and showing lock overlays from the stored unlock count. A level starts by writing
 * GameConstants.currentLevel and handing over to the robot selection object. Levels open when
 * unlocked, after a rewarded video, or after the unlock-all purchase, which arrives through the
 * PurchaseSuccessful callback. Awake stores the static instance so other code can reach the
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelSelectionScript : MonoBehaviour ,IGSSInAppPurchases {
	public Transform levelCards;
	public GameObject unlockAllButton;
	public GameObject unlockAllButton2;
	string unlockAllLevels ="com.pelderix.grand.city.rescue.flyingrobot.unlock_all_levels";
	int levelNo;

	public GameObject levelSelectionCam;
	public GameObject robotSelection;
	public GameObject ModeSelection;
	public GameObject simpleLevels;
	public GameObject contractLevels;
	public static LevelSelectionScript instance;
	public GameObject tickImage;
	public void Awake(){
		instance = this;
		unlockLevels();
		// The button hides only when the stored count exactly equals TotalLevels, the value the
		// purchase writes.
		if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked,0) ==GameConstants.TotalLevels) {
			unlockAllButton.SetActive(false);
		}
		ModeSelection.SetActive (true);

	}
	public void unlockLevels(){
		// Card i is open when i is at most the stored count, which defaults to 0, so the first
		// card is always open. With a count of 3, cards 0 to 3 are open and cards 4 and up show
		// children 0 and 1 as lock overlays.
		for(int i =0; i < levelCards.childCount; i++){
			if(i <= PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked,0)){
				levelCards.GetChild(i).GetChild(0).gameObject.SetActive(false);
				levelCards.GetChild(i).GetChild(1).gameObject.SetActive(false);
			}
			else{
				levelCards.GetChild(i).GetChild(0).gameObject.SetActive(true);
				levelCards.GetChild(i).GetChild(1).gameObject.SetActive(true);
			}
		}
	}

	public void Mode_Selection(){
		SoundManager.instance.PlayButtonClickSound();
		simpleLevels.SetActive (true);
		ModeSelection.SetActive (false);
	}
	public void backButtonPressedSimplelevels(){
		SoundManager.instance.PlayButtonClickSound();
		simpleLevels.SetActive (false);
		ModeSelection.SetActive (true);
	}
	public void backButtonPressedContracts(){
		SoundManager.instance.PlayButtonClickSound();
		contractLevels.SetActive (false);
		ModeSelection.SetActive (true);
	}
	public void backButtonPressed(){
		SoundManager.instance.PlayButtonClickSound();
		Application.LoadLevel("GamePlay");
	}
	/// <summary>
	/// This only stores the level and requests the video; startWatchVideoLevel later reads levelNo,
	/// so it must come after this call.
	/// </summary>
	public void watchVideoToPlay(int value){
		SoundManager.instance.PlayButtonClickSound();
		levelNo = value;
		ConsoliPELDERIXUtills.showRewardedVideo ();
	}
	public void startWatchVideoLevel (){
		GameConstants.isWatchVideoLevel = true;
		GameConstants.currentLevel = levelNo;
		robotSelection.SetActive(true);
		levelSelectionCam.SetActive(false);
		this.gameObject.SetActive(false);
	}

	public void unloackAllButtonClicked(){
		SoundManager.instance.PlayButtonClickSound();
		Debug.Log ("Going to Purchase "+unlockAllLevels);
		PELDERIXInAppPurchases.PurchaseItem (unlockAllLevels, this);
			
	}
	//Interface Method
	public void PurchaseSuccessful(string id){
		// Other product ids are ignored, and PurchaseFailed does nothing, so a failed purchase
		// leaves the screen unchanged.
		if (id.Equals (unlockAllLevels)) {
			PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked,GameConstants.TotalLevels);
			unlockAllButton.SetActive(false);
			unlockLevels();
			CustomAnalytics.logDesignEvent("Unlock All Levels Purchased");
			Debug.Log("Unlock All Levels Purchased");
		}
	}
	//Interface Method
	public void PurchaseFailed(string id){
	}


	public void LockClicked(){
		SoundManager.instance.PlayButtonClickSound();

	}
	public void LevelCardClicked(int levelNumber){
		levelNo = levelNumber;
		// The ad request and the click sound happen even when the level is locked.
		ConsoliPELDERIXUtills.showAd(5);
		SoundManager.instance.PlayButtonClickSound();
		// Level numbers above TotalLevels skip the unlock check; LevelHandler treats these as
		// robot war levels.
		if(PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked,0) >= levelNo || levelNumber >GameConstants.TotalLevels){
			GameConstants.isWatchVideoLevel = false;
			GameConstants.currentLevel = levelNo;
			robotSelection.SetActive(true);
			levelSelectionCam.SetActive(false);
			this.gameObject.SetActive(false);
		}
	}
	public void ContractsButtonUp(){
		SoundManager.instance.PlayButtonClickSound();
		CustomAnalytics.logDesignEvent("Contracts button pressed");
		simpleLevels.SetActive(false);
		contractLevels.SetActive(true);
		tickImage.SetActive(false);
	}
	/// <summary>
	/// The tick image is shown on press and hidden again by ContractsButtonUp on release.
	/// </summary>
	public void ContractsButtonDown(){
		tickImage.SetActive(true);
	}
	public void BackToSimpleLevelsPressed(){
		SoundManager.instance.PlayButtonClickSound();
		simpleLevels.SetActive(true);
		contractLevels.SetActive(false);

	}
}

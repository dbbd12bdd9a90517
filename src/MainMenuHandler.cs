/*
 * Runs the main menu. Start counts launches for the rate-us prompt, starts the menu music and,
 * when signed in, submits the total coins earned to the leaderboard. Holding Escape requests an
 * exit ad, at most once per second. Play swaps menu music for selection music, enables the level
 * selection and its camera, and disables the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MainMenuHandler : MonoBehaviour {
	bool once = false;
	public GameObject aboutUsDialogue;
	public GameObject settingsDialogue;
	public GameObject levelSelection;
	public GameObject levelSelectionCam;
	public GameObject rateUsDialogue;
	public GameObject storeDialogue;

	// Use this for initialization
	void Start () {
		ShowRateUsDialogue();
		SoundManager.instance.SetMainMenuMusic(true);
		if(GoogleGameCenter.isSignedIn()){
			GoogleGameCenter.SubmitScore (GoogleGameCenter.leaderBoardId,PlayerPrefs.GetInt(MyPlayerPrefs.totalCoinsEarned,0));
		}
	}

	// Update is called once per frame
	void Update () {
		// GetKey stays true every frame while the key is held, so once blocks repeated ad calls
		// until EnableExitAd clears it 1 s later.
		if(Input.GetKey(KeyCode.Escape)){
			if(!once){
				once = true;
				ConsoliPELDERIXUtills.showExitAd();
				StartCoroutine("EnableExitAd");
			}
		}
	}

	IEnumerator EnableExitAd(){
		yield return new WaitForSeconds(1f);
		once = false;

	}

	public void AboutUsClicked(){
		SoundManager.instance.PlayButtonClickSound();
		aboutUsDialogue.SetActive(true);
	}
	public void StoreClicked(){
		SoundManager.instance.PlayButtonClickSound();
		storeDialogue.SetActive(true);
	}
	public void SettingsClicked(){
		SoundManager.instance.PlayButtonClickSound();
		settingsDialogue.SetActive(true);
	}
	public void PlayButtonClicked(){
		SoundManager.instance.PlayButtonClickSound();

		SoundManager.instance.SetMainMenuMusic(false);
		SoundManager.instance.SetSelectionScreenMusic(true);
		levelSelection.SetActive(true);
		levelSelectionCam.SetActive(true);
		this.gameObject.SetActive(false);
	}
	void ShowRateUsDialogue(){
		if (PlayerPrefs.GetInt("RateUs",0) == 0) {
			// RateIt starts at 1 and rises on every launch, so while RateUs is 0 the prompt shows
			// on launches 3, 6, 9 and so on. For example, launch 1 reads 1 and stores 2, and
			// launch 3 reads 3 and shows the prompt.
			if(PlayerPrefs.GetInt("RateIt",1) % 3 == 0){
				rateUsDialogue.SetActive (true);
			}
		}
		PlayerPrefs.SetInt("RateIt",PlayerPrefs.GetInt("RateIt",1)+1);
	}

	public void signinSuccess(){
		Debug.Log("Google Game Center SIgned in Success Client.");
	}
	public void signinFail(){
		Debug.Log("Google Game Center SIgned in FAIL Client.");
	}

	public void ShowLeaderBoard(){
		SoundManager.instance.PlayButtonClickSound();
		// Sign-in is only started, not awaited, before the leaderboard is requested.
		if(!GoogleGameCenter.isSignedIn()){
			GoogleGameCenter.beginSignIn();
		}
		GoogleGameCenter.showLeaderboard(GoogleGameCenter.leaderBoardId);
	}

	public void ShowAcheivements(){
		SoundManager.instance.PlayButtonClickSound();
		if(!GoogleGameCenter.isSignedIn()){
			GoogleGameCenter.beginSignIn();
		}
		GoogleGameCenter.showAcievements();
	}
}

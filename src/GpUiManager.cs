/*
 * Runs the in-level HUD. Each frame it drains a level timer bar and drains or refills a stamina
 * bar. It shows or hides the control groups that suit the level type, and it opens the objective,
 * pause, complete and fail dialogues. Button presses, low health, running out of stamina and
 * entering the pick-up stance are sent out through static events, so listeners need no reference
 * to this object. Timer and stamina only move while isGamePaused is false. That flag starts true
 * and is cleared only by ShowControls or SetGamePaused. Level complete and level fail both check
 * the shared GameConstants.levelComplete and levelFailed flags, which OnEnable resets, so only the
 * first end state reached takes effect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GpUiManager : MonoBehaviour
{
				/// <summary>
				/// Every event in this class is raised only after a null check, so raising one with
				/// no subscribers does nothing.
				/// </summary>
				public delegate void FlyPressed ();

				public static event FlyPressed OnFlyPressed;

				public delegate void RobotDied ();

				public static event RobotDied OnRobotDied;

				public delegate void FirePressed (bool check);

				/// <summary>
				/// Carries the bool that the fire button passes in straight through to listeners.
				/// </summary>
				public static event FirePressed OnFirePressed;

				public delegate void EquipWeaponPressed ();

				public static event EquipWeaponPressed OnEquipWeaponPressed;

				public delegate void RocketFirePressed ();

				public static event RocketFirePressed OnRocketFirePressed;

				public delegate void PickUpPressed ();

				public static event PickUpPressed OnPickUpPressed;

				public delegate void JoyStickManager ();

				/// <summary>
				/// Raised from ManagePickUp, after the joystick has been hidden and released.
				/// </summary>
				public static event JoyStickManager DisableJoyStick;

				public delegate void StopFlying ();

				/// <summary>
				/// Raised when stamina reaches zero while flying, and on entering the pick-up
				/// stance.
				/// </summary>
				public static event StopFlying StopRobotFlying;

				public delegate void LowHealthWarning ();

				/// <summary>
				/// Raised on every UpdateHealthBar call with health in (0, 0.4], not only when
				/// health first crosses into that range.
				/// </summary>
				public static event LowHealthWarning ShowWarning;

				public delegate void HealthMaintained ();

				/// <summary>
				/// Raised on every UpdateHealthBar call with health above 0.4.
				/// </summary>
				public static event HealthMaintained CancelWarning;

				/// <summary>
				/// isGamePaused starts true, which keeps the timer and stamina frozen until
				/// ShowControls runs. inPickingPosition decides whether the pick-up button stays
				/// visible when controls are shown again.
				/// </summary>
				private bool isShootingLevel, isRescueLevel, isGamePaused = true, isDualLevel, inPickingPosition;

				public Button rocketLauncherButton;

				/// <summary>
				/// Element 0 must carry a CnControls.SimpleJoystick. Elements 0 to 2 are hidden
				/// during pick-up, and element 4 is hidden on levels above TotalLevels, so the
				/// array needs at least five entries there.
				/// </summary>
				public GameObject[] commonControls;

				/// <summary>
				/// ShowControls always hides elements 0 and 1 after enabling the group. Element 2
				/// is hidden on levels above TotalLevels.
				/// </summary>
				public GameObject[] shootingControls;

				/// <summary>
				/// Element 0 is the pick-up button. The end-of-level paths and ManagePickUp use it
				/// whatever the level type, so the array needs at least one entry.
				/// </summary>
				public GameObject[] rescueControls;

				public GameObject map;

				public Image healthBarFiller;

				/// <summary>
				/// Holds the remaining level time as a 0 to 1 fill. Reaching 0 fails the level with
				/// reason 0.
				/// </summary>
				public Image timerFiller;

				public Image staminaFiller;

				public Text criminalCount;

				public GameObject objectiveDialogue;

				public GameObject levelCompleteDialogue;

				public GameObject pauseDialogue;

				public GameObject levelFailDialogue;

				public GameObject realLoading;

				public GameObject dummyLoading;

				public GameObject tutorialEndDialogue;

				public GameObject watchVideoToUnlock;

				public RectTransform joyStickPosition, joystickBase;

				private bool isFlying;

				public GameObject coinField, coinField2;

				public Text coinText, coinText2;

				/// <summary>
				/// Rates are in fill units per second. Example: timeDecreaseAmount 0.01 empties the
				/// timer in 100 s. From level 14 it is halved to 0.005 (200 s), and owning
				/// doubleTime halves it again to 0.0025 (400 s).
				/// </summary>
				public float timeDecreaseAmount, staminaIncreaseAmount, staminaDecreaseAmount;

				private bool once;

				public GameObject GlowImage;

				public GameObject doubleHealthButton;

				public GameObject doubleTimeButton;

				/// <summary>
				/// Indexed by GameConstants.reasonOfFailure. This class sets 0 when the timer
				/// expires and 1 when health runs out.
				/// </summary>
				public GameObject[] reasonsOfLevelFail;

				/// <summary>
				/// Copied from GameConstants.currentLevel on enable. Levels above TotalLevels have
				/// no timer, and their failure is logged as a design event.
				/// </summary>
				private int levelNumber;

				void OnEnable ()
				{
								levelNumber = GameConstants.currentLevel;
								// Each halving writes back into the public field, so Update reads
								// the reduced rate. Both halvings stack.
								if (levelNumber >= 14) {
												timeDecreaseAmount = timeDecreaseAmount / 2;
								}
								if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleTime, 0) == 1) {
												timeDecreaseAmount = timeDecreaseAmount / 2;
								}
								if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleStamina, 0) == 1) {
												staminaDecreaseAmount = staminaDecreaseAmount / 2;
								}
								// Clears both end flags so the complete and fail paths can run
								// once in this level.
								GameConstants.levelFailed = false;
								GameConstants.levelComplete = false;
								StartCoroutine (ShowRealLoading ());
				}

				/// <summary>
				/// Shows the loading overlay for a fixed 7 seconds of scaled time, whatever the
				/// real load takes.
				/// </summary>
				private IEnumerator ShowRealLoading ()
				{

								realLoading.SetActive (true);
								yield return new WaitForSeconds (7f);
								realLoading.SetActive (false);

				}

				// Update is called once per frame
				void Update ()
				{
								// The timer only drains while unpaused and on levels up to
								// TotalLevels.
								if (!isGamePaused && levelNumber <= GameConstants.TotalLevels) {
												timerFiller.fillAmount -= timeDecreaseAmount * Time.deltaTime;

												if (timerFiller.fillAmount <= 0) {
																timerFiller.fillAmount = 0f;
																// Pausing before the dialogue stops later frames
																// from draining further or failing again.
																isGamePaused = true;
																GameConstants.reasonOfFailure = 0;
																ShowLevelFailDialogue ();
												}
								}
								if (!isFlying && !isGamePaused) {
												// Snaps to full once within 0.01 of it, so the fill
												// never creeps past 1.
												if (staminaFiller.fillAmount >= 0.99f)
																staminaFiller.fillAmount = 1;
												else
																staminaFiller.fillAmount += staminaIncreaseAmount * Time.deltaTime;

								}
								if (isFlying && !isGamePaused) {
												staminaFiller.fillAmount -= staminaDecreaseAmount * Time.deltaTime;
				
												// isFlying is cleared here. Stamina then refills
												// until SetFlying(true) is called again.
												if (staminaFiller.fillAmount <= 0) {
																staminaFiller.fillAmount = 0f;
																isFlying = false;
																if (StopRobotFlying != null)
																				StopRobotFlying ();
												}
								}

				}

				public void setRocketLauncherButton (bool check)
				{

								// Re-enabling also resets playRocketSoundOnce so the next rocket
								// fire can play its sound.
								rocketLauncherButton.interactable = check;
								if (check)
												SoundManager.instance.playRocketSoundOnce = false;

				}

				public void flyButtonPressed ()
				{
								if (OnFlyPressed != null)
												OnFlyPressed ();
				}

				public void fireButtonPressed (bool check)
				{
				
								if (OnFirePressed != null)
												OnFirePressed (check);
				}

				public void equipWeaponButtonPressed ()
				{
								if (OnEquipWeaponPressed != null)
												OnEquipWeaponPressed ();
				}

				public void rocketFireButtonPressed ()
				{
								if (OnRocketFirePressed != null)
												OnRocketFirePressed ();
				
				}

				public void pickUpButtonPressed ()
				{
				
								if (OnPickUpPressed != null)
												OnPickUpPressed ();
								// The pick-up button hides itself after one press.
								rescueControls [0].SetActive (false);
				}

				/// <summary>
				/// Flags are only ever set, never cleared. A type other than 1, 2 or 3 sets none,
				/// and then ShowControls enables only commonControls.
				/// </summary>
				public void SetLevelType (int type)
				{
								if (type == 1)
												isShootingLevel = true;
								else if (type == 2)
												isRescueLevel = true;
								else if (type == 3) {
												isDualLevel = true;
								}
				}

				/// <summary>
				/// Takes the dialogue being closed, hides it and starts the timer. Groups are
				/// enabled first and single indexes are hidden afterwards, so those later
				/// SetActive(false) calls win.
				/// </summary>
				public void ShowControls (GameObject dialogueReference)
				{
								SoundManager.instance.SetGp (true);
								dialogueReference.SetActive (false);
								isGamePaused = false;
								for (int i = 0; i < commonControls.Length; i++) {
												commonControls [i].SetActive (true);
								}
								if (isShootingLevel || isDualLevel) {
												for (int i = 0; i < shootingControls.Length; i++) {
																shootingControls [i].SetActive (true);
												}
								}
								if (isRescueLevel) {
												for (int i = 0; i < rescueControls.Length; i++) {
																rescueControls [i].SetActive (true);
												}
												// The pick-up button stays only if ManagePickUp has
												// put the player in the picking position and
												// HasPickedUp has not yet run.
												if (!inPickingPosition) {
																rescueControls [0].SetActive (false);
												}
				
				
								}
								if (levelNumber > GameConstants.TotalLevels) {
												shootingControls [2].SetActive (false);
												commonControls [4].SetActive (false);
								}
								map.SetActive (true);
								shootingControls [0].SetActive (false);
								shootingControls [1].SetActive (false);
				}

				/// <summary>
				/// Pauses the timer and stamina as well as hiding every control group and the map.
				/// </summary>
				public void HideControls ()
				{
								isGamePaused = true;
								SoundManager.instance.SetGp (false);
								for (int i = 0; i < commonControls.Length; i++) {
												commonControls [i].SetActive (false);
								}
								if (isShootingLevel || isDualLevel) {
												for (int i = 0; i < shootingControls.Length; i++) {
																shootingControls [i].SetActive (false);
												}
								}
								if (isRescueLevel) {
												for (int i = 0; i < rescueControls.Length; i++) {
																rescueControls [i].SetActive (false);
												}
								}
								map.SetActive (false);
				}

				public void ShowObjectiveDialogue (string objectiveText)
				{
								objectiveDialogue.SetActive (true);
								// The objective dialogue must carry an ObjectiveDialogueHandler
								// component.
								objectiveDialogue.GetComponent<ObjectiveDialogueHandler> ().SetObjectiveText (objectiveText);
				}

				/// <summary>
				/// Enters the pick-up stance. It hides the first three common controls and calls
				/// OnPointerUp so a held joystick stops sending input. It moves the joystick base
				/// back to its rest position, then raises DisableJoyStick and StopRobotFlying. The
				/// end-of-level paths also call it to freeze player input.
				/// </summary>
				public void ManagePickUp ()
				{
								inPickingPosition = true;
								commonControls [0].SetActive (false);
								commonControls [1].SetActive (false);
								commonControls [2].SetActive (false);
								commonControls [0].GetComponent<CnControls.SimpleJoystick> ().OnPointerUp ();
								rescueControls [0].SetActive (true);
								joystickBase.position = joyStickPosition.position;
								if (DisableJoyStick != null) {
												DisableJoyStick ();
								}
								if (StopRobotFlying != null) {
												StopRobotFlying ();
								}
				}

				/// <summary>
				/// Restores only the three controls that ManagePickUp hid. The pick-up button is
				/// hidden by pickUpButtonPressed instead.
				/// </summary>
				public void HasPickedUp ()
				{
								inPickingPosition = false;
								commonControls [0].SetActive (true);
								commonControls [1].SetActive (true);
								commonControls [2].SetActive (true);
				}

				/// <summary>
				/// Completes the tutorial once, behind the same end-flag guard as
				/// ShowLevelCompleteDialogue. It awards 50 coins to both the spendable and lifetime
				/// totals, and the lifetime total is submitted as the leaderboard score.
				/// </summary>
				public void TutuorialEnd ()
				{
								if (!GameConstants.levelFailed && !GameConstants.levelComplete) {

												GameConstants.levelComplete = true;


												// Advances progress only when this level is the
												// highest unlocked one. Example: LevelsUnlocked 0
												// and levelNumber 0 gives 1. Replaying an earlier
												// level leaves it unchanged.
												if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == levelNumber) {
																PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, levelNumber + 1);
												}
					
												PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0) + 50);
												PlayerPrefs.SetInt (MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt (MyPlayerPrefs.totalCoinsEarned, 0) + 50);

												coinText2.text = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0).ToString ();
												SoundManager.instance.SetGp (false);
												SoundManager.instance.levelCompleted = true;
												SoundManager.instance.PlayLevelCompleteSound ();
												if (GoogleGameCenter.isSignedIn ())
																GoogleGameCenter.SubmitScore (GoogleGameCenter.leaderBoardId, PlayerPrefs.GetInt (MyPlayerPrefs.totalCoinsEarned, 0));
												tutorialEndDialogue.SetActive (true);
												if (GoogleGameCenter.isSignedIn ())
																GoogleGameCenter.unlockAchievement (GoogleGameCenter.achievmentId1);
												// false selects coinField2, the coin display used by
												// the tutorial dialogue.
												StartCoroutine (ShowCoins (false));
								}
				}

				public	void ShowLevelCompleteDialogue ()
				{	
								if (!GameConstants.levelFailed && !GameConstants.levelComplete) {
												SoundManager.instance.PlayWarningBeepSound (false);
												GameConstants.isShowingWarning = false;
												GameConstants.levelComplete = true;
												// Advances only from the highest unlocked level, and
												// only while below TotalLevels, so the stored value
												// never goes past TotalLevels through this path.
												if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == levelNumber && PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.TotalLevels) {
																PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, levelNumber + 1);
												}
												// Checked after the possible increment. Any
												// completion while the stored value equals exactly 6
												// or 11 requests the achievement again.
												if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == 6 && GoogleGameCenter.isSignedIn ()) {
																GoogleGameCenter.unlockAchievement (GoogleGameCenter.achievmentId2);
												}
												if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == 11 && GoogleGameCenter.isSignedIn ()) {
																GoogleGameCenter.unlockAchievement (GoogleGameCenter.achievmentId3);
												}
												PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0) + 50);
												PlayerPrefs.SetInt (MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt (MyPlayerPrefs.totalCoinsEarned, 0) + 50);
												coinText.text = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0).ToString ();
												SoundManager.instance.levelCompleted = true;
												// HideControls pauses play, and ManagePickUp
												// releases the joystick. ManagePickUp also shows
												// rescueControls[0], which is why the next line
												// hides it again.
												HideControls ();
												ManagePickUp ();
												rescueControls [0].SetActive (false);
												SoundManager.instance.PlayLevelCompleteSound ();
												if (GoogleGameCenter.isSignedIn ())
																GoogleGameCenter.SubmitScore (GoogleGameCenter.leaderBoardId, PlayerPrefs.GetInt (MyPlayerPrefs.totalCoinsEarned, 0));
												levelCompleteDialogue.SetActive (true);
												// Logs levelNumber + 1, so level index 4 is logged
												// as "5".
												CustomAnalytics.logLevelCompleted ("LevelNo", (levelNumber + 1).ToString ());
												StartCoroutine (ShowCoins (true));
												StartCoroutine (CallAd (2));
								}
				}

				/// <summary>
				/// Waits 2 s before showing the coin field, then 0.3 s more before the coin sound.
				/// </summary>
				IEnumerator ShowCoins (bool isLevelComplete)
				{
								yield return new WaitForSeconds (2f);
								if (isLevelComplete)
												coinField.SetActive (true);
								else
												coinField2.SetActive (true);
								yield return new WaitForSeconds (0.3f);
								SoundManager.instance.PlaycoinSound ();
				}

				IEnumerator CallAd (int adNumber)
				{
								yield return new WaitForSeconds (2f);
								// The ad number is passed straight to
								// ConsoliPELDERIXUtills.showAd.
								ConsoliPELDERIXUtills.showAd (adNumber);
				}

				public void UpdateEnemyBar (string killCountText)
				{
								criminalCount.text = killCountText;
				}

				/// <summary>
				/// Takes health as a 0 to 1 fraction. Health at or below 0 while paused skips the
				/// death branch and falls into the warning branch. Example: 0.3 shows the glow and
				/// raises ShowWarning, and 0.5 hides it and raises CancelWarning.
				/// </summary>
				public void UpdateHealthBar (float healthLeft)
				{
					
								if (healthLeft <= 0 && !isGamePaused) {

												healthLeft = 0;
												SoundManager.instance.PlayRobotDeathSound ();
												GameConstants.reasonOfFailure = 1;
												HealthLost ();
								} else if (healthLeft <= 0.4f) {
												GlowImage.SetActive (true);
												if (ShowWarning != null)
																ShowWarning ();
								} else if (healthLeft > 0.4f) {
												GlowImage.SetActive (false);
												if (CancelWarning != null)
																CancelWarning ();
								}
								healthBarFiller.fillAmount = healthLeft;
				}

				public void ShowLoading ()
				{
								SoundManager.instance.SetGp (false);
								dummyLoading.SetActive (true);
				}

				/// <summary>
				/// Stops the warning beep and freezes input, then raises OnRobotDied. It does not
				/// open the fail dialogue itself.
				/// </summary>
				private void HealthLost ()
				{	

								SoundManager.instance.PlayWarningBeepSound (false);
								GameConstants.isShowingWarning = false;
								SoundManager.instance.playerDied = true;
								HideControls ();
								ManagePickUp ();
								rescueControls [0].SetActive (false);
				
								if (OnRobotDied != null)
												OnRobotDied ();
				
				}

				public void ShowLevelFailDialogue ()
				{	
								if (!GameConstants.levelFailed && !GameConstants.levelComplete) {
												SoundManager.instance.PlayWarningBeepSound (false);
												GameConstants.isShowingWarning = false;
												GameConstants.levelFailed = true;
												SoundManager.instance.playerDied = true;
												SoundManager.instance.levelCompleted = true;
												HideControls ();
												ManagePickUp ();
												rescueControls [0].SetActive (false);
												SoundManager.instance.PlayLevelFailSound ();
												// Offers the doubler purchase that matches the
												// failure reason before the dialogue appears.
												ShowInApp ();
												if (levelNumber <= GameConstants.TotalLevels) {
																CustomAnalytics.logLevelFailed ("LevelNo", (levelNumber + 1).ToString ());
												} else {
																CustomAnalytics.logDesignEvent ("Robot War Level Failed");
												}
												// levelFailCount is static and never reset here, so
												// it counts failures across levels. The watch-video
												// unlock appears on every second failure (2, 4, 6
												// and so on), and only on the highest unlocked level
												// when it is below TotalLevels.
												GameConstants.levelFailCount++;
												if (GameConstants.levelFailCount % 2 == 0 && PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.currentLevel && GameConstants.currentLevel < GameConstants.TotalLevels)
																watchVideoToUnlock.SetActive (true);
												levelFailDialogue.SetActive (true);
												StartCoroutine (ShowReason ());
												StartCoroutine (CallAd (2));
								}
				}

				IEnumerator ShowReason ()
				{
					
								yield return new WaitForSeconds (2f);
								// Runs after 2 s and needs a reasonsOfLevelFail entry for every
								// value reasonOfFailure can hold.
								reasonsOfLevelFail [GameConstants.reasonOfFailure].SetActive (true);
								yield return new WaitForSeconds (0.3f);
								SoundManager.instance.PlayStampSound ();
				}

				/// <summary>
				/// Reason 0 (timer) offers doubleTime if it is not owned. Any other reason offers
				/// doubleHealth if it is not owned.
				/// </summary>
				void ShowInApp ()
				{
								if (GameConstants.reasonOfFailure == 0) {
												if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleTime, 0) == 0) {
																doubleTimeButton.SetActive (true);
												}
								} else {
												if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleHealth, 0) == 0) {
																doubleHealthButton.SetActive (true);
												}
								}
				}

				public void SetGamePaused (bool check)
				{
								isGamePaused = check;
				}

				public void SetFlying (bool check)
				{
								isFlying = check;
				}

				public void ShowPauseDialogue ()
				{
								SoundManager.instance.PlayWarningBeepSound (false);
								GameConstants.isShowingWarning = false;
								// The tiny time scale almost stops physics, scaled timers and
								// WaitForSeconds coroutines. The LevelEndHandler buttons set it
								// back to 1.
								Time.timeScale = 0.00001f;
								isGamePaused = true;
								pauseDialogue.SetActive (true);
								ConsoliPELDERIXUtills.showAd (3);
				}


}

/*
 * Button handlers for the end-of-level and pause dialogues. Each sets Time.timeScale back to 1,
 * plays a click, sets GameConstants navigation flags and raises an event for another script to act
 * on. Home and Restart both raise OnRestartPressed, and only Restart sets PlayLevel.
 */
using UnityEngine;

public class LevelEndHandler : MonoBehaviour
{
				public delegate void RestartButtonPressed ();

				public static event RestartButtonPressed OnRestartPressed;

				public delegate void NextButtonPressed ();

				public static event NextButtonPressed OnNextPressed;

				public void NextClicked ()
				{
								GameConstants.TakeToSs = true;
								GameConstants.PlayLevel = true;
								SoundManager.instance.PlayButtonClickSound ();
								Time.timeScale = 1;
								// currentLevel stops at TotalLevels instead of going past it.
								if (GameConstants.currentLevel != GameConstants.TotalLevels)
												GameConstants.currentLevel++;
								// A watch-video level overrides the flags set above, sending the
								// player to the main menu instead of the next level.
								if (GameConstants.isWatchVideoLevel) {
												GameConstants.isWatchVideoLevel = false;
												GameConstants.takeToMm = true;
												GameConstants.PlayLevel = false;
												GameConstants.TakeToSs = false;
								}
								if (OnNextPressed != null)
												OnNextPressed ();
				}

				public void HomeClicked ()
				{
								Time.timeScale = 1;
								SoundManager.instance.PlayButtonClickSound ();
								if (OnRestartPressed != null)
												OnRestartPressed ();
				}

				public void RestartClicked ()
				{
								GameConstants.PlayLevel = true;
								Time.timeScale = 1;
								SoundManager.instance.PlayButtonClickSound ();
								if (OnRestartPressed != null)
												OnRestartPressed ();
				}

				public void WatchVideoClicked ()
				{
								Time.timeScale = 1;
								SoundManager.instance.PlayButtonClickSound ();
								// The flag stays set until VideoCompleted clears it.
								GameConstants.unlockNextLevel = true;
								ConsoliPELDERIXUtills.showRewardedVideo ();
				}

				public void VideoCompleted ()
				{
								GameConstants.unlockNextLevel = false;
								// Uses the same unlock rule as level completion: advance only from
								// the highest unlocked level and only below TotalLevels. It then
								// continues exactly as if Next had been clicked.
								if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.currentLevel && PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.TotalLevels)
												PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.currentLevel + 1);
				
								NextClicked ();
				}


}

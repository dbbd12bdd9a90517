/*
 * Plays a timed cut-scene on enable. It hides the real criminals, shows dummy ones and the
 * cut-scene camera, waits delayTime in total, then swaps back and raises ShowLevelObjective. On
 * dual levels an officer plays a shot animation 2.5 s before the end, and the real officers are
 * switched on.
 */
using UnityEngine;
using System.Collections;

public class HiestHandler : MonoBehaviour
{
				public GameObject cutSceneCam;

				public GameObject dummyCriminals, realCriminals;

				public GameObject pickingPosition;

				public float delayTime;

				public bool isDualLevel;

				public GameObject dummyOfficers, realOfficers;

				public Animation OfficerToDie;

				public delegate void ShowObjective ();

				public static event ShowObjective ShowLevelObjective;

				void OnEnable ()
				{
								StartCoroutine (PoliceStationHandling ());
				}

				IEnumerator PoliceStationHandling ()
				{
								SetSound (true);
								realCriminals.SetActive (false);

								dummyCriminals.SetActive (true);
								cutSceneCam.SetActive (true);
								// delayTime is split around the shot animation, so it should be at
								// least 2.5. Example: 6 waits 3.5 s, then 2.5 s more.
								yield return new WaitForSeconds (delayTime - 2.5f);
								// Levels 12 and 13 skip the shot animation. Level 12 also keeps
								// the dummy officers visible afterwards.
								if (isDualLevel && GameConstants.currentLevel != 12 && GameConstants.currentLevel != 13) {
												OfficerToDie.Play ("GotShot");
								}
						
								yield return new WaitForSeconds (2.5f);
						
								cutSceneCam.SetActive (false);
								dummyCriminals.SetActive (false);
								realCriminals.SetActive (true);
								SetSound (false);
								if (ShowLevelObjective != null)
												ShowLevelObjective ();
								if (isDualLevel) {
												if (GameConstants.currentLevel != 12)
																dummyOfficers.SetActive (false);
												realOfficers.SetActive (true);
								}
				}

				/// <summary>
				/// Chooses the cut-scene audio by level. Levels 3 and 11 share one track and levels
				/// 7 and 8 share another. Level 10 and every unlisted level use the same call.
				/// </summary>
				void SetSound (bool check)
				{
								if (GameConstants.currentLevel == 3) {
												SoundManager.instance.SetCutScene6 (check);
								} else if (GameConstants.currentLevel == 8) {
												SoundManager.instance.SetCutScene7 (check);
								} else if (GameConstants.currentLevel == 5) {
												SoundManager.instance.SetCutScene8 (check);
								} else if (GameConstants.currentLevel == 10) {
												SoundManager.instance.SetCutScene9 (check);
								} else if (GameConstants.currentLevel == 7) {
												SoundManager.instance.SetCutScene7 (check);
								} else if (GameConstants.currentLevel == 11) {
												SoundManager.instance.SetCutScene6 (check);
								} else {
												SoundManager.instance.SetCutScene9 (check);
								}
				}

				public void ShowPickingPosition ()
				{
								pickingPosition.SetActive (true);
				}
		
}

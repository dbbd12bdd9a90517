/*
 * When the launcher is clicked it disables the rocket button through SetRocketButton(false) and
 * plays the fire sound. It spawns the rocket prefab after 1 s and re-enables the button after 10
 * s. The two coroutines run on their own, so a second click starts a second pair of timers.
 */
using UnityEngine;
using System.Collections;

public class LauncherMechanics_Handler : MonoBehaviour
{
				public delegate void SetRocketFireButton (bool check);

				public static event SetRocketFireButton SetRocketButton;

				public GameObject rocketSpawn_Point, rocket;

				public void rocketLauncher_Clicked ()
				{
								if (SetRocketButton != null) {
												SetRocketButton (false);
								}
								StartCoroutine (activeRocketButton ());
								StartCoroutine (delayedRocketFire ());

				}

				IEnumerator activeRocketButton ()
				{
								yield return new WaitForSeconds (10f);
								if (SetRocketButton != null) {
												SetRocketButton (true);
								}
				}

				IEnumerator delayedRocketFire ()
				{
								SoundManager.instance.SetRocketFiredSound (true);
								yield return new WaitForSeconds (1f);
								// Uses the prefab's own rotation, not the spawn point's.
								Instantiate (rocket, rocketSpawn_Point.transform.position, rocket.transform.rotation);
				}
}

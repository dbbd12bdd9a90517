/*
 * Plays a car-crash cutscene each time the object is enabled. A coroutine moves the slow car along
 * its spline after timeDelay and plays the crash sound, then the impact effect. It then swaps the
 * moving cutscene objects for the wrecked car, the injured person and the dummy spot. Finally it
 * raises the static ShowLevelObjective event for any subscriber.
 */
using UnityEngine;
using System.Collections;

public class AccidentHandler : MonoBehaviour {

	public GameObject fastCar;
	public GameObject slowCar;
	public GameObject hitParticle;
	public GameObject dyingPerson;
	public GameObject damagedCar;
	public GameObject cutSceneCam;
	public GameObject dummySpot;

	public float timeDelay;
	public float timeOfHit;

	#region delegate
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;
	#endregion

	void OnEnable()
	{
		StartCoroutine (startSlowCar ());
	}

	IEnumerator startSlowCar()
	{
		SoundManager.instance.SetCutScene1 (true);
		SoundManager.instance.SetCarEngineSound (true);
		yield return new WaitForSeconds (timeDelay);
		slowCar.GetComponent<SWS.splineMove> ().StartMove();

		// The wait of timeOfHit - 0.5 s followed by 0.5 s puts the impact effect at timeOfHit
		// after the car starts, with the sound half a second ahead. For example, a timeOfHit of 3
		// plays the crash at 2.5 s and shows the particles at 3 s.
		yield return new WaitForSeconds (timeOfHit - 0.5f);
		SoundManager.instance.SetCarEngineSound (false);
		SoundManager.instance.PlayCarCrashSound ();
		yield return new WaitForSeconds (0.5f);
		hitParticle.SetActive (true);
		yield return new WaitForSeconds (1f);
		cutSceneCam.SetActive (false);
		damagedCar.SetActive (true);
		fastCar.SetActive (false);
		slowCar.SetActive (false);
		dyingPerson.SetActive (true);
		hitParticle.SetActive (false);
		dummySpot.SetActive (true);
		SoundManager.instance.SetCutScene1 (false);
		// A static event with no subscribers is null, and invoking it then would throw.
		if (ShowLevelObjective != null) 
		{
			ShowLevelObjective();
		}

	}
}

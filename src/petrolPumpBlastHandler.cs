/*
 * On start, plays a five-second explosion cut scene that swaps the repaired car for the damaged
 * one. Then it shows the pickup spot, turns off the cut-scene camera and music, and raises this
 * class's own static ShowLevelObjective event.
 */
using UnityEngine;
using System.Collections;

public class petrolPumpBlastHandler : MonoBehaviour {
	public GameObject explosionParticles;
	public GameObject repairedCar;
	public GameObject damagedCar;
	public GameObject pickingSpot;
	public GameObject cutSceneCam;


	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	// Use this for initialization
	void Start () {
		StartCoroutine (BlastHandler ());
	}

	IEnumerator BlastHandler()
	{
		SoundManager.instance.SetCutScene2(true);
		explosionParticles.SetActive (true);
		SoundManager.instance.PlayBlastSound ();
		damagedCar.SetActive (true);
		repairedCar.SetActive (false);
		yield return new WaitForSeconds (5.0f);
		pickingSpot.SetActive (true);
		cutSceneCam.SetActive (false);
		SoundManager.instance.SetCutScene2 (false);
		if (ShowLevelObjective != null) {
				ShowLevelObjective();
		}
	}





}

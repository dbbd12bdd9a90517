/*
 * Plays the ambulance cutscene from Start. After five seconds the spline-driven ambulance stutters
 * with an ignition-failure sound and stops. Three seconds later the cutscene camera and moving
 * ambulance are switched off and the patient, driver, pickup spot and dummyAmbulance appear. The
 * static ShowLevelObjective event then fires.
 */
using UnityEngine;
using System.Collections;

public class AmbulanceHandler : MonoBehaviour {

	public GameObject patient;
	public GameObject ambulanceDriver;
	public GameObject cutSceneCam;
	public GameObject pickingSpot;
	public SWS.splineMove ambulance;
	public GameObject dummyAmbulance;
	#region delegate
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;
	#endregion


	// Use this for initialization
	void Start () {
		StartCoroutine (StartAmbulanceScene ());
	}
	
	IEnumerator StartAmbulanceScene()
	{
		SoundManager.instance.SetCutScene3 (true);
		yield return new WaitForSeconds (5f);
		SoundManager.instance.SetIgnitionFailureSound (true);
		// Two 0.2 s pauses, each inside a 0.4 s wait, give a stop-start stutter before the final
		// Stop.
		ambulance.Pause (0.2f);
		yield return new WaitForSeconds (0.4f);
		ambulance.Pause (0.2f);
		yield return new WaitForSeconds (0.4f);
		ambulance.Stop();
		SoundManager.instance.SetIgnitionFailureSound (false);
		yield return new WaitForSeconds (3f);
		cutSceneCam.SetActive (false);
		patient.SetActive (true);
		ambulanceDriver.SetActive (true);
		pickingSpot.SetActive (true);
		dummyAmbulance.SetActive (true);
		ambulance.gameObject.SetActive (false);
		SoundManager.instance.SetCutScene3 (false);
		if (ShowLevelObjective != null) 
		{
			ShowLevelObjective();
		}
	}
}

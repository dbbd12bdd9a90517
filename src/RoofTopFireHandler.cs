/*
 * Plays a rooftop fire level's opening cut scene. The cut scene 3 sound runs for delay seconds.
 * Then the cut scene camera and the dummy vehicles are turned off, and the real ambulance, fire
 * truck, characters and picking point are turned on. It raises ShowLevelObjective, if anyone
 * listens, only after the sound is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoofTopFireHandler : MonoBehaviour {

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public GameObject pickingPoint;
    public GameObject cutSceneCam;
    public GameObject dummyAmbulance;
    public GameObject dummyFireCar;
    public GameObject realAmbulance;
    public GameObject realFireCar;
    public GameObject characters;
    public float delay;

	void Start () {
        StartCoroutine(BuildingOnFire());
    }

     IEnumerator BuildingOnFire()
    {
        SoundManager.instance.SetCutScene3(true);
        yield return new WaitForSeconds(delay);
        cutSceneCam.SetActive(false);
        dummyAmbulance.SetActive(false);
        dummyFireCar.SetActive(false);
        characters.SetActive(true);
        realAmbulance.SetActive(true);
        realFireCar.SetActive(true);
        pickingPoint.SetActive(true);
        SoundManager.instance.SetCutScene3(false);
        if (ShowLevelObjective!=null)
        {
            ShowLevelObjective();
        }
    }
}

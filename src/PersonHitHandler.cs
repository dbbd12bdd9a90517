/*
 * Plays the cut scene of a walking person being hit. The walk starts after walkingDelay and stops
 * after hitDelay, with a stumble, a sound and the wheel animations halted. Six seconds later the
 * cut scene objects are swapped for the injured person and pick-up spot, and ShowLevelObjective is
 * raised. For example, with walkingDelay 1 and hitDelay 2, the hit comes at 3 s and the objective
 * at 9 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PersonHitHandler : MonoBehaviour {
	public GameObject walkingPerson;
	public GameObject pickingSpot;
	public GameObject cutSceneCam;
	public Animation[] wheelAnims;
	public float hitDelay;
	public float walkingDelay;
	Animator walk;
	SWS.splineMove walkingPersonMovement;
    public  GameObject realInjuredPerson;
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;
    public GameObject trafficCar;
	// Use this for initialization
	void Awake(){
		// The traffic car is hidden in Awake, before the scene runs, and shown again only at the
		// end of PersonHit.
		trafficCar.SetActive(false);
	}
	void Start () {
		 walkingPersonMovement = walkingPerson.GetComponent<SWS.splineMove>();
		walk = walkingPerson.GetComponent<Animator>();
		StartCoroutine(PersonHit());
	}
	IEnumerator PersonHit(){
		SoundManager.instance.SetCutScene4(true);
		yield return new WaitForSeconds(walkingDelay);
		walkingPersonMovement.StartMove();
		yield return new WaitForSeconds(hitDelay);
		walkingPersonMovement.Stop();
		SoundManager.instance.PlayOuchSound();
		walk.SetBool("Stumble",true);
		for (int k = 0;k < wheelAnims.Length;k++){
			wheelAnims[k].Stop();
		}
		yield return new WaitForSeconds(6f);
		cutSceneCam.SetActive(false);
		pickingSpot.SetActive(true);
        realInjuredPerson.SetActive(true);
		walkingPerson.SetActive(false);
		SoundManager.instance.SetCutScene4(false);
		if (ShowLevelObjective != null) {
			ShowLevelObjective ();
		}
        trafficCar.SetActive(true);
	}
}

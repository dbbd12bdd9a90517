/*
 * At level start, hides the civilians at once on level 10. After five seconds it deactivates
 * chosen traffic cars on levels 0, 9, 4, 6, 2 and 16, and leaves other levels untouched.
 */
using UnityEngine;
using System.Collections;

public class TrafficHandler : MonoBehaviour {

	public GameObject[] trafficCars;
	public GameObject[] civilians;

	// Use this for initialization
	void Start () {
		StartCoroutine (HandleTrafficCars ());
	}
	
	IEnumerator HandleTrafficCars()
	{
		if (GameConstants.currentLevel == 10) {
			for(int i=0;i<civilians.Length;i++)
			{
				civilians[i].SetActive(false);				
			}
		}

		yield return new WaitForSeconds (5.0f);

		if (GameConstants.currentLevel == 0 || GameConstants.currentLevel == 9) {
			// Starts at index 2, so the first two cars stay active on levels 0 and 9.
			for(int i=2;i<trafficCars.Length;i++)
			{
				trafficCars[i].SetActive(false);
			}
		}
		else if(GameConstants.currentLevel == 4)
		{
			trafficCars[3].SetActive(false);		
		}
		else if(GameConstants.currentLevel == 6)
		{
			// Level 6 needs at least five entries in trafficCars, since index 4 is used.
			trafficCars[2].SetActive(false);
			trafficCars[3].SetActive(false);
			trafficCars[4].SetActive(false);
		}
		else if(GameConstants.currentLevel == 2)
		{
			trafficCars[0].SetActive(false);
			trafficCars[1].SetActive(false);
		}
		else if(GameConstants.currentLevel == 16)
		{
			trafficCars[2].SetActive(false);
		}
	}





}

/*
 * Makes the attached TrailRenderer's length pulse by changing its time by 0.05 every 0.1 seconds,
 * and turns the direction around at the 0.1 threshold.
 */
using UnityEngine;
using System.Collections;

public class TrailEffectManager : MonoBehaviour {
		private TrailRenderer trailRender;
		bool isMoveUp;

		// Use this for initialization
		void Start () {
				trailRender = gameObject.GetComponent<TrailRenderer>();
				showTrailEffect();
		}
		
		/// <summary>
		/// Each coroutine calls this after its wait, so a single chain keeps running; isMoveUp
		/// picks the next step.
		/// </summary>
		void showTrailEffect() {
	    if(isMoveUp) {
			StartCoroutine(showTrailNext());
		} else {
			StartCoroutine(showTrailBack());
		}
		}
	 
		/// <summary>
		/// From a starting time of 0.3, this steps to 0.25, 0.2, 0.15 and so on, until the value is
		/// no longer above 0.1.
		/// </summary>
		IEnumerator showTrailBack() {
			
			if(trailRender.time > 0.1f) {
				trailRender.time -= 0.05f;	
			} else {
				isMoveUp = true;
			}
			
		yield return new WaitForSeconds(0.1f);
		
		showTrailEffect();
	}
	 
		IEnumerator showTrailNext() {
			if(trailRender.time < 0.1f) {	
				trailRender.time += 0.05f;	
			}
			else {
				isMoveUp = false;
			}
			yield return new WaitForSeconds(0.1f);
			showTrailEffect();
	}
		// Update is called once per frame
		void Update () {
		
		}
}

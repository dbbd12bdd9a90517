/*
 * When the Player first enters this trigger, it shows the drop-off marker, hides child 1's skinned
 * mesh and the map point, and raises OnPickingPosition.
 */
using UnityEngine;
using DG.Tweening;

public class PickUpHandler : MonoBehaviour {
	public delegate void PickUpPerson();
	public static event PickUpPerson OnPickingPosition;
	public GameObject finalSpot;//marker at which person should be dropped
	public GameObject mapPoint;
	bool once = false;

	void OnTriggerEnter(Collider other){
		if(other.tag.Equals("Player")){
			// once makes later entries do nothing, so the pick-up event is raised a single time.
			if(!once){
				once = true;
				finalSpot.SetActive(true);
				transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
				mapPoint.SetActive(false);

				if(OnPickingPosition!=null){
					OnPickingPosition();
				}
			}
		}
	}
}

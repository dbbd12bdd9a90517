/*
 * When the first Player-tagged collider enters the trigger, hides the second child's renderer and
 * the map marker, then raises the static OnDropingPosition event. The once flag blocks repeats.
 */
using UnityEngine;

public class DropPerson : MonoBehaviour {

	public GameObject mapPoint;
	bool once;
	#region delegate
	public delegate void DropThePerson();
	public static event DropThePerson OnDropingPosition;
	#endregion

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("Player") && !once) 
		{
			once = true;
			transform.GetChild (1).GetComponent<SkinnedMeshRenderer> ().enabled = false;
			mapPoint.SetActive (false);
			if (OnDropingPosition != null) 
			{
				OnDropingPosition ();
			}
		}
	}
}

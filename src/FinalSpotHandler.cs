/*
 * On the first Player-tagged trigger entry, disables the entering object's HeroCtrl component.
 * After two seconds it raises LevelCompleteHandler and hides the second child's renderer. The once
 * flag stops later entries from restarting this.
 */
using UnityEngine;
using System.Collections;

public class FinalSpotHandler : MonoBehaviour {

	#region delegate
	public delegate void LevelComplete();
	public static event LevelComplete LevelCompleteHandler;
	#endregion
	bool once;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("Player") && !once) 
		{
			once = true;
			other.gameObject.GetComponent<HeroCtrl> ().enabled = false;
			StartCoroutine (CompleteLevel());
		}
	}

	IEnumerator CompleteLevel()
	{
		yield return new WaitForSeconds (2f);
		if (LevelCompleteHandler != null) 
		{
			LevelCompleteHandler ();
		}
		transform.GetChild (1).GetComponent<SkinnedMeshRenderer> ().enabled = false;
	}
}

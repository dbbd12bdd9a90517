/*
 * Plays a level's opening cut scene and a later transition. On enable, dummy criminals run from a
 * shot civilian under a cut-scene camera with level-specific music. Then the real civilian and the
 * first pickup point appear, and the ShowLevelObjective event fires. ShowCriminals later brings in
 * the real criminals and a second civilian and fades the screen to black, raising the exit and
 * pickup-position events while it is dark. The three events are static, so subscribers attach to
 * the class, not to an instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TriosLevelHandler : MonoBehaviour {

		public GameObject cutSceneCam;					    

		public GameObject dummyCriminals;
		public GameObject dummyCivilians;
		public GameObject pickingPosition1;
		public GameObject realCivilian;

		public GameObject realCriminals;
		public GameObject pickingPosition2;
		public GameObject realCivilian2;


		public float delayTime;

		public float fadeAmount;
		public float fadeDelay;
		public Image blackImage;
		private Color fadeColor;


		public delegate void ShowObjective();
		public static event ShowObjective ShowLevelObjective;

		public delegate void ExitPickingPosition();
		public static event ExitPickingPosition OnExitPickingPosition;

		public delegate void PickingUpPosition(Transform pickPoint);
		public static event PickingUpPosition SetPickUpPosition;

	/// <summary>
	/// Runs on every enable, so re-enabling the object replays the cut scene.
	/// </summary>
	void OnEnable () {
				StartCoroutine (PoliceStationHandling ());
		}

		IEnumerator PoliceStationHandling()
		{
				SetSound (true);
				// criminals stuff
				realCriminals.SetActive (false);
				dummyCriminals.SetActive (true);
				cutSceneCam.SetActive (true);
				// The three waits add up to delayTime; for example, 5 gives 2.5 + 1 + 1.5 seconds,
				// so delayTime sets the length of the whole cut scene.
				yield return new WaitForSeconds (delayTime - 2.5f);
				dummyCivilians.transform.GetChild (0).GetComponent<Animation> ().Play ("GotShot");
				yield return new WaitForSeconds (1.0f);
				// Needs dummyCriminals to have at least two children, each with a splineMove and
				// an Animation that holds a run clip.
				dummyCriminals.transform.GetChild (0).GetComponent<SWS.splineMove> ().StartMove ();
				dummyCriminals.transform.GetChild (1).GetComponent<SWS.splineMove> ().StartMove ();
			dummyCriminals.transform.GetChild(0).GetComponent<Animation>().Play ("run");
			dummyCriminals.transform.GetChild(1).GetComponent<Animation>().Play ("run");
				yield return new WaitForSeconds (1.5f);
				cutSceneCam.SetActive (false);
				dummyCriminals.SetActive (false);
				dummyCivilians.SetActive (false);
				pickingPosition1.SetActive (true);
			 realCivilian.SetActive (true);
				SetSound (false);
				// The null check avoids a NullReferenceException when nothing has subscribed.
				if (ShowLevelObjective != null) {
						ShowLevelObjective ();
				}
		}


		IEnumerator FadeInOutHandler()
		{
				blackImage.gameObject.SetActive (true);
				// Only alpha is set and the field's colour channels start at zero, so the overlay
				// begins as transparent black.
				fadeColor.a = 0.0f;
				blackImage.color = fadeColor;
		blackImage.gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
				// With fadeAmount 0.25, alpha goes 0.25, 0.5, 0.75, 1.0 and stops; the fade-out
				// below then goes back through 0.75, 0.5 and 0.25 to 0. fadeAmount must be
				// positive, or these loops never end.
				while (fadeColor.a <= 0.9f) 
				{
						fadeColor = blackImage.color;
						fadeColor.a += fadeAmount;
						blackImage.color = fadeColor;
						yield return new WaitForSeconds(fadeDelay);
				}

				// Both events fire while the screen is fully dark, so listeners can move things
				// without being seen.
				if (OnExitPickingPosition != null) {
						OnExitPickingPosition();
				}

				if (SetPickUpPosition != null) {
						SetPickUpPosition(pickingPosition2.transform);
				}

				yield return new WaitForSeconds (1.0f);
				while (fadeColor.a >= 0.01f) 
						{
								fadeColor = blackImage.color;
								fadeColor.a -= fadeAmount;
								blackImage.color = fadeColor;
								yield return new WaitForSeconds(fadeDelay);
						}
				blackImage.gameObject.SetActive (false);
		}

		/// <summary>
		/// Picks the cut-scene track by level: levels 3 and 11 use 6, levels 7 and 8 use 7, level 5
		/// uses 8, and level 10 and any other level use 9.
		/// </summary>
		void SetSound(bool check)
		{
				if (GameConstants.currentLevel == 3) {
						SoundManager.instance.SetCutScene6 (check);
				} else if (GameConstants.currentLevel == 8) {
						SoundManager.instance.SetCutScene7 (check);
				}
				else if (GameConstants.currentLevel == 5) {
						SoundManager.instance.SetCutScene8 (check);
				}
				else if (GameConstants.currentLevel == 10) {
						SoundManager.instance.SetCutScene9 (check);
				}
				else if (GameConstants.currentLevel == 7) {
						SoundManager.instance.SetCutScene7 (check);
				}
				else if (GameConstants.currentLevel == 11) {
						SoundManager.instance.SetCutScene6 (check);
				}
				else {
						SoundManager.instance.SetCutScene9 (check);
				}
		}

		public void ShowCriminals()
		{
			// The coroutine runs only up to its first wait here, so the real civilian and
			// criminals appear while the overlay is still transparent.
			StartCoroutine (FadeInOutHandler ());
			realCivilian2.SetActive (true);
			realCriminals.SetActive (true);
		}

		public void ShowPickingPosition()
		{
				pickingPosition2.SetActive (true);
		}




}

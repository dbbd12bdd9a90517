/*
 * Drives the movement tutorial as a chain of coroutines and trigger callbacks. After a fade that
 * resets the player, the joystick step shows. Reaching a walk point ends it, fades again and runs
 * the touch-pad step, which shows the fly button. The first fly press shows the flying hints and
 * later the map and a second point; reaching that point brings the fly button back, and a second
 * press completes the level and deactivates this object. tutorialTexts is read at indices 0 to 6,
 * so it needs seven entries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialHandler : MonoBehaviour {

		public string[] tutorialTexts;
		public GameObject joyStickButton;
		public GameObject FlyButton;
		public GameObject[] touchDetails;
		public Text tutorialTextField;
		public GameObject tutorialHeading;
		public Transform StartPosition;
		public Image blackImage;
		Color fadeColor;
		public float fadeDelay;
		public float fadeAmount;
		public Transform myPlayer;
		public GameObject pointerToFly;
		public GameObject playerPoint;
		public GameObject mapData;
		public GameObject secondPosition;
		bool isFlying;
		

		
		public delegate void JoyStickManager();
		/// <summary>
		/// DisableJoyStick fires each time a joystick stage ends; LevelCompleteHandler fires from
		/// CompleteLevel.
		/// </summary>
		public static event JoyStickManager DisableJoyStick;
		
		public delegate void LevelComplete();
		public static event LevelComplete LevelCompleteHandler;
		

		// Use this for initialization
		void Start () 
		{
				SoundManager.instance.SetGp (true);
				StartCoroutine (StartTutorial ());
		}


		void JoyStickTutorial(bool check)
		{
				tutorialHeading.SetActive (check);
				tutorialTextField.text = tutorialTexts [0];
				joyStickButton.SetActive (check);
		}

		void ResetPosition()
		{
				myPlayer.position = StartPosition.position;
				myPlayer.rotation = StartPosition.rotation;
		}

		/// <summary>
		/// Called by a walk point whose isLevelComplete is false. OnPointerUp releases the stick,
		/// so no held input remains once it is hidden, before listeners are told to disable it.
		/// </summary>
		public void JoyStickTutorialEnd()
		{
				playerPoint.SetActive (false);
				JoyStickTutorial (false);
		joyStickButton.GetComponent<CnControls.SimpleJoystick> ().OnPointerUp ();
				if (DisableJoyStick != null) {
					DisableJoyStick();
				}
				StartCoroutine (FadeInOut ());
		}

		/// <summary>
		/// isFlying tells the two presses apart. The first press starts the flying hints; a later
		/// press completes the level, and that press is expected after FinalPointReached shows the
		/// button again.
		/// </summary>
		public void FlyButtonClicked()
		{
				FlyButton.SetActive (false);
				if (!isFlying) {
						isFlying = true;
						tutorialTextField.text = tutorialTexts [3];
						touchDetails [0].SetActive (true);
						pointerToFly.SetActive (true);
						StartCoroutine (PointerToFlyHandler ());
				} else {
						tutorialHeading.SetActive (false);
						StartCoroutine (CompleteLevel ());

				}
		}

		/// <summary>
		/// Deactivating the object at the end also stops any of its coroutines that are still
		/// running.
		/// </summary>
		IEnumerator CompleteLevel()
		{
				yield return new WaitForSeconds (4.0f);
				if (LevelCompleteHandler != null) {
						LevelCompleteHandler ();
				}
				yield return new WaitForSeconds (1.0f);
				this.gameObject.SetActive (false);
		}

		/// <summary>
		/// Two six-second stages: the fly pointer gives way to the joystick, then the map and the
		/// second position appear for the final walk point.
		/// </summary>
		IEnumerator PointerToFlyHandler()
		{
				yield return new WaitForSeconds (6.0f);
				tutorialTextField.text = tutorialTexts [4];
				pointerToFly.SetActive (false);
				joyStickButton.SetActive (true);
				yield return new WaitForSeconds (6.0f);
				tutorialTextField.text = tutorialTexts [5];
				mapData.SetActive (true);
				secondPosition.SetActive (true);
		}

		public void FinalPointReached()
		{
				mapData.SetActive (false);
				secondPosition.SetActive (false);
				JoyStickTutorial (false);
				joyStickButton.GetComponent<CnControls.SimpleJoystick> ().OnPointerUp ();
				
				if (DisableJoyStick != null) {
					DisableJoyStick();
				}

				tutorialHeading.SetActive (true);
				tutorialTextField.text = tutorialTexts [6];
				FlyButton.SetActive (true);
		}

		/// <summary>
		/// Shows every touch hint for six seconds, then offers the fly button that FlyButtonClicked
		/// handles.
		/// </summary>
		IEnumerator TouchPadTutorial()
		{
				tutorialHeading.SetActive (true);
				tutorialTextField.text = tutorialTexts [1];
				for (int i = 0; i < touchDetails.Length; i++) {	
							touchDetails [i].SetActive (true);
				}
				yield return new WaitForSeconds (6.0f);
				for (int i = 0; i < touchDetails.Length; i++) {
						touchDetails [i].SetActive (false);
				}
				tutorialTextField.text = tutorialTexts [2];
				FlyButton.SetActive (true);
		}



		/// <summary>
		/// Shares fadeColor with StartTutorial, so the two fades must not overlap. The player is
		/// moved while the screen is dark.
		/// </summary>
		IEnumerator FadeInOut()
		{
				
				fadeColor.a = 0.0f;
				blackImage.color = fadeColor;
				blackImage.gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
				while (fadeColor.a <= 0.9f) {
						fadeColor = blackImage.color;
						fadeColor.a += fadeAmount;
						blackImage.color = fadeColor;
						yield return new WaitForSeconds (fadeDelay);
				}
				yield return new WaitForSeconds (0.5f);
				ResetPosition ();
				yield return new WaitForSeconds (0.5f);
				while (fadeColor.a >= 0.01f) {
						fadeColor = blackImage.color;
						fadeColor.a -= fadeAmount;
						blackImage.color = fadeColor;

						yield return new WaitForSeconds (fadeDelay);
				}
				blackImage.gameObject.SetActive (false);

				StartCoroutine (TouchPadTutorial ());
		}


		/// <summary>
		/// The same fade as FadeInOut, but it ends by starting the joystick step instead of the
		/// touch-pad step.
		/// </summary>
		IEnumerator StartTutorial()
		{
		blackImage.gameObject.SetActive (true);
		fadeColor.a = 0.0f;
		blackImage.color = fadeColor;
		blackImage.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		while (fadeColor.a <= 0.9f) 
		{
				fadeColor = blackImage.color;
				fadeColor.a += fadeAmount;
				blackImage.color = fadeColor;
				yield return new WaitForSeconds(fadeDelay);
		}
		
		yield return new WaitForSeconds (0.5f);

		ResetPosition ();

		yield return new WaitForSeconds (0.5f);
		while (fadeColor.a >= 0.01f) 
		{
				fadeColor = blackImage.color;
				fadeColor.a -= fadeAmount;
				blackImage.color = fadeColor;
				yield return new WaitForSeconds(fadeDelay);
		}
		blackImage.gameObject.SetActive (false);

				JoyStickTutorial (true);
		}



}

/*
 * A trigger that acts only on the first Player entry and tells the tutorial handler that either
 * the final point or the end of the joystick walk was reached.
 */
using UnityEngine;

public class TutorialWalkPoint : MonoBehaviour {

		bool once;
		public TutorialHandler tutorialHandler;
		public bool isLevelComplete;

		void OnTriggerEnter(Collider other)
		{
				if (other.tag.Equals ("Player") && !once) {
						once = true;
						if (isLevelComplete) {
								tutorialHandler.FinalPointReached();
						}
						else {
								tutorialHandler.JoyStickTutorialEnd ();
						}
				}
		}
}

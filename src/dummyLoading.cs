using UnityEngine;

public class dummyLoading : MonoBehaviour {

		// Use this for initialization
		void Start () {
				// Pass-through scene that loads "GamePlay" as soon as it starts.
				Application.LoadLevel ("GamePlay");
		}
		
		
}

using UnityEngine;

public class MoveSample : MonoBehaviour {

	#region Methods

	// Use this for initialization
	void Start () {
		
		//"easeType", "easeInOutExpo" and "loopType", "pingPong" will make this a possibly goofy piece of movement but it will demo a few things that might be useful down the road
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
		
	}
	
	#endregion
}

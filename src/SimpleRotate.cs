using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	public int speed = 50;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns speed degrees per second about Y regardless of frame rate; 50 gives one full turn
		// every 7.2 s.
		transform.Rotate(0, Time.deltaTime * speed, 0);
	}
}

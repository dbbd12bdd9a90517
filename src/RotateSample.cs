/*
 * Starts an endless ping-pong iTween rotation of 0.25 on x, which RotateBy counts in full turns,
 * with easeInOutBack after a 0.4 s delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}

// Stands in for the hero-controller asset's HeroCamera: the vertical angle limits of the player's camera.
using UnityEngine;

public class HeroCamera : MonoBehaviour {
	public float minAngleY, maxAngleY;
}

// Stands in for the hero-controller asset's ShakeCamera: shakes the camera until the intensity dies away.
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
	const float Decay = 0.5f;
	public float shakeIntensity;
	public bool isShakeRunning;
	Vector3 origin;

	public void DoShake ()
	{
		if (!isShakeRunning)
			origin = transform.localPosition;
		isShakeRunning = true;
	}

	void Update ()
	{
		if (!isShakeRunning)
			return;
		if (shakeIntensity <= 0f) {
			transform.localPosition = origin;
			isShakeRunning = false;
			return;
		}
		transform.localPosition = origin + new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f)) * shakeIntensity;
		shakeIntensity -= Decay * Time.deltaTime;
	}
}

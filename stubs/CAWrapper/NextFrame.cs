// Stands in for the ad SDKs' native side calling back later: runs an ad network's callback on the next frame.
using System;
using System.Collections;
using UnityEngine;

internal class NextFrame : MonoBehaviour
{
	static NextFrame runner;

	public static void Run (Action callback)
	{
		if (runner == null) {
			GameObject holder = new GameObject ("AdNetworkCallbacks");
			DontDestroyOnLoad (holder);
			runner = holder.AddComponent<NextFrame> ();
		}
		runner.StartCoroutine (Later (callback));
	}

	static IEnumerator Later (Action callback)
	{
		yield return null;
		callback ();
	}
}

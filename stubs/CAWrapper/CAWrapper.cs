// Stands in for the ad-mediation SDK's native bridge: per-scene interstitials and rewarded videos that load on the next frame.
using System.Collections.Generic;
using UnityEngine;

public static class CAWrapper
{
	public static bool sdkInitialized;
	static readonly HashSet<int> interstitials = new HashSet<int> ();
	static readonly HashSet<int> rewardedVideos = new HashSet<int> ();

	public static void init (string appID, string gameObjectName, string deviceID, bool userConsent)
	{
		sdkInitialized = true;
		Debug.Log ("CAWrapper initialized: app " + appID + ", listener " + gameObjectName + ", consent " + userConsent);
	}

	public static void loadInterstitialForScene (int sceneIndex)
	{
		NextFrame.Run (() => interstitials.Add (sceneIndex));
	}

	public static bool hasInterstitialForScene (int sceneIndex)
	{
		return interstitials.Contains (sceneIndex);
	}

	public static bool showInterstitial (int sceneIndex)
	{
		if (!interstitials.Remove (sceneIndex))
			return false;
		Debug.Log ("CAWrapper showed an interstitial for scene " + sceneIndex);
		return true;
	}

	public static void requestRewardedVideo (int sceneIndex)
	{
		NextFrame.Run (() => rewardedVideos.Add (sceneIndex));
	}

	public static bool isRewardedVideoAvailable (int sceneIndex)
	{
		return rewardedVideos.Contains (sceneIndex);
	}

	public static bool showRewardedVideo (int sceneIndex)
	{
		if (!rewardedVideos.Remove (sceneIndex))
			return false;
		Debug.Log ("CAWrapper showed a rewarded video for scene " + sceneIndex);
		return true;
	}
}

// Stands in for the ad-mediation SDK's native bridge: per-scene interstitials and rewarded videos that load on the next
// frame. It answers the listener object named in init by SendMessage, as the native side does: init, each load's
// result, and shown, completed, clicked and closed for the ad on show (AdOnShow). A load for scene -1 serves any scene.
using System.Collections.Generic;
using UnityEngine;

public static class CAWrapper
{
	public static bool sdkInitialized;
	static string listener;
	static readonly HashSet<int> interstitials = new HashSet<int> ();
	static readonly HashSet<int> rewardedVideos = new HashSet<int> ();

	public static void init (string appID, string gameObjectName, string deviceID, bool userConsent)
	{
		sdkInitialized = true;
		listener = gameObjectName;
		Debug.Log ("CAWrapper initialized: app " + appID + ", listener " + gameObjectName + ", consent " + userConsent);
		NextFrame.Run (() => Answer ("onConsoliAdsInitialized", "success"));
	}

	static void Answer (string message, string value)
	{
		GameObject.Find (listener)?.SendMessage (message, value);
	}

	static void Load (HashSet<int> ads, int sceneIndex, string answer)
	{
		NextFrame.Run (() => {
			ads.Add (sceneIndex);
			Answer (answer, "loaded");
		});
	}

	static bool Take (HashSet<int> ads, int sceneIndex)
	{
		return ads.Remove (sceneIndex) || ads.Remove (-1);
	}

	public static void loadInterstitialForScene (int sceneIndex)
	{
		Load (interstitials, sceneIndex, "onInterstitialLoadResult");
	}

	public static bool hasInterstitialForScene (int sceneIndex)
	{
		return interstitials.Contains (sceneIndex) || interstitials.Contains (-1);
	}

	public static bool showInterstitial (int sceneIndex)
	{
		if (!Take (interstitials, sceneIndex))
			return false;
		Debug.Log ("CAWrapper showed an interstitial for scene " + sceneIndex);
		string scene = sceneIndex.ToString ();
		Answer ("onInterstitialShown", scene);
		AdOnShow.Show (() => Answer ("onInterstitialClicked", scene), () => Answer ("onInterstitialClosed", scene));
		return true;
	}

	public static void requestRewardedVideo (int sceneIndex)
	{
		Load (rewardedVideos, sceneIndex, "onRewardedVideoLoadResult");
	}

	public static bool isRewardedVideoAvailable (int sceneIndex)
	{
		return rewardedVideos.Contains (sceneIndex) || rewardedVideos.Contains (-1);
	}

	public static bool showRewardedVideo (int sceneIndex)
	{
		if (!Take (rewardedVideos, sceneIndex))
			return false;
		Debug.Log ("CAWrapper showed a rewarded video for scene " + sceneIndex);
		string scene = sceneIndex.ToString ();
		Answer ("onRewardedVideoShown", scene);
		Answer ("onRewardedVideoCompleted", scene);
		AdOnShow.Show (() => Answer ("onRewardedVideoClicked", scene), () => Answer ("onRewardedVideoClosed", scene));
		return true;
	}
}

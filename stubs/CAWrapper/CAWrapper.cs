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

	/// <summary>A load for the scene, answered on the next frame to the bridge's message, e.g. onInterstitial + LoadResult.</summary>
	static void Load (HashSet<int> ads, int sceneIndex, string messages)
	{
		NextFrame.Run (() => {
			ads.Add (sceneIndex);
			Answer (messages + "LoadResult", "loaded");
		});
	}

	static bool Has (HashSet<int> ads, int sceneIndex)
	{
		return ads.Contains (sceneIndex) || ads.Contains (-1);
	}

	/// <summary>Shows a loaded ad: prints it, answers shown and what follows it (such as completed), and puts it on show.</summary>
	static bool Show (HashSet<int> ads, int sceneIndex, string what, string messages, params string[] after)
	{
		if (!ads.Remove (sceneIndex) && !ads.Remove (-1))
			return false;
		Debug.Log ("CAWrapper showed " + what + " for scene " + sceneIndex);
		string scene = sceneIndex.ToString ();
		Answer (messages + "Shown", scene);
		foreach (string message in after)
			Answer (messages + message, scene);
		AdOnShow.Show (() => Answer (messages + "Clicked", scene), () => Answer (messages + "Closed", scene));
		return true;
	}

	public static void loadInterstitialForScene (int sceneIndex)
	{
		Load (interstitials, sceneIndex, "onInterstitial");
	}

	public static bool hasInterstitialForScene (int sceneIndex)
	{
		return Has (interstitials, sceneIndex);
	}

	public static bool showInterstitial (int sceneIndex)
	{
		return Show (interstitials, sceneIndex, "an interstitial", "onInterstitial");
	}

	public static void requestRewardedVideo (int sceneIndex)
	{
		Load (rewardedVideos, sceneIndex, "onRewardedVideo");
	}

	public static bool isRewardedVideoAvailable (int sceneIndex)
	{
		return Has (rewardedVideos, sceneIndex);
	}

	public static bool showRewardedVideo (int sceneIndex)
	{
		return Show (rewardedVideos, sceneIndex, "a rewarded video", "onRewardedVideo", "Completed");
	}
}

/*
 * Tracks, for each placement, whether a lookup for the ad networks to use is in flight, and starts
 * new lookups. initialize must run first; it builds one RTBScene for each CAScene, at the same
 * index. fetchAdNetworkFromAPI sends a request unless one is already Requested. RTBNetworkManager
 * reports the result back through onRequestFailed or onRequestSucceedWithScene, which set the
 * state and forward the result to ConsoliAds.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.Networking;


public class RTBManager {

	private static RTBManager _instance;

    private RTBScene[] sceneList;

	public static RTBManager Instance {
		get {
			if (_instance == null) {
				_instance = new RTBManager();
			}
			return _instance;
		}
	}

	public void initialize(CAScene[] scenesArray) {
		// sceneIndex values in the other methods must fall inside this array; the list is rebuilt
		// on each call, and any states from before are reset to Idle.
		this.sceneList = new RTBScene[scenesArray.Length];
		for (int i = 0; i < scenesArray.Length; i++) 
		{
			this.sceneList[i] = new RTBScene (scenesArray[i].placeholderName);
		}
	}

	public void fetchAdNetworkFromAPI(int sceneIndex, AdFormat requestedAdType) {
		RTBScene scene = sceneList[sceneIndex];
		// Any state other than Idle, Completed or Failed skips the request, so while a lookup is
		// Requested a second call for the same scene and format does nothing.
		switch(scene.getSceneState(requestedAdType)) {
			case RequestState.Idle:
			case RequestState.Completed:
			case RequestState.Failed:
				this.getRTBAdNetwork(sceneIndex, requestedAdType);
				break;
		}
	}

	/// <summary>
	/// Only INTERSTITIAL and REWARDED send anything; other formats leave the state unchanged and
	/// post nothing.
	/// </summary>
	public void getRTBAdNetwork(int sceneIndex, AdFormat requestedAdType) {
		RTBScene scene = sceneList[sceneIndex];
		switch(requestedAdType) {
			case AdFormat.INTERSTITIAL:
				// The state is set before the post is started, so a fetch made while this request
				// is pending is skipped.
				scene.interstitialLoadState = RequestState.Requested;
				RTBNetworkManager.Instance.SendPostRequest (AdFormat.INTERSTITIAL , sceneIndex, scene.placeholderName);	
				break;
			case AdFormat.REWARDED:
				scene.rewardedLoadState = RequestState.Requested;
				RTBNetworkManager.Instance.SendPostRequest (AdFormat.REWARDED, sceneIndex, scene.placeholderName);
				break;
		}
	}

	/// <summary>
	/// The failure is recorded so that fetchAdNetworkFromAPI allows a retry; formats other than
	/// these two are ignored.
	/// </summary>
	public void onRequestFailed(AdFormat requestedAdType, int sceneIndex) {
		RTBScene scene = sceneList[sceneIndex];
		switch(requestedAdType) {
			case AdFormat.INTERSTITIAL:
				scene.interstitialLoadState = RequestState.Failed;
				ConsoliAds.Instance.onGetRTBFail(requestedAdType, sceneIndex);
				break;
			case AdFormat.REWARDED:
				scene.rewardedLoadState = RequestState.Failed;
				ConsoliAds.Instance.onGetRTBFail(requestedAdType, sceneIndex);
				break;
		}
	}

	/// <summary>
	/// Marks the request Completed, which also allows later refetches, and passes the converted
	/// scene to ConsoliAds.
	/// </summary>
	public void onRequestSucceedWithScene(AdFormat requestedAdType, int sceneIndex, CAScene caScene) {

		RTBScene scene = sceneList[sceneIndex];
		switch(requestedAdType) {
			case AdFormat.INTERSTITIAL:
                scene.interstitialLoadState = RequestState.Completed;
				ConsoliAds.Instance.onGetRTBSuccess(requestedAdType, sceneIndex, caScene);
				break;
			case AdFormat.REWARDED:
                scene.rewardedLoadState = RequestState.Completed;
				ConsoliAds.Instance.onGetRTBSuccess(requestedAdType, sceneIndex, caScene);
				break;
		}
	}
}

/*
 * Holds the ad layer's settings and hands the game's show, load and banner calls to one
 * MediationManager, which showAdMechanism chooses. Answers from the adapters and from the native
 * bridge go to the same manager. While no manager exists, the game's calls do nothing, but the
 * adapter callbacks and bridge messages use the manager directly, so they expect initialize to
 * have run. Bridge messages arrive by name as SendMessage strings and are turned into a network
 * name and format. Rewarded video shown and completed also reach game code through static events.
 */
using System;
using UnityEngine;

public enum StorePlatform
{
		GooglePlay = 0,
		Amazon = 1,
		AppStore = 2,
}

/// <summary>
/// The ad layer's entry point. The first instance is kept across scene loads and later ones
/// destroy themselves. Nothing is shown until initialize has built the mediation manager.
/// </summary>
public class ConsoliAds : MonoBehaviour {

	/// <summary>
	/// These events are static, so their subscribers stay across scene loads; the first is raised
	/// at the end of each initialize call.
	/// </summary>
	public static event Action onConsoliAdsInitializationSuccess;
	public static event Action onRewardedVideoAdShownEvent;
	public static event Action onRewardedVideoAdCompletedEvent;

	/// <summary>
	/// One entry per scene index the game passes; each holds its placeholder's mediation settings.
	/// </summary>
	public CAScene[] scenes;
	public ConsoliAdsShowAdMechanism showAdMechanism;
	/// <summary>
	/// Its int value indexes AdNetworkFactory's store prefixes: GooglePlay 0 reads the gp fields,
	/// Amazon the am fields and AppStore the as fields.
	/// </summary>
	public StorePlatform platform;
	public string bundleIdentifier;
	public bool ChildDirected;
	public CAInspectorAdNetworkIDs adNetworkIDs;
	public string rateUsURL;
	public string supportEmail;
	public string moreFunURL;

	public CodeProfiler myProfiler = new CodeProfiler ();

	private static ConsoliAds _instance;
	private MediationManager mediationManager;
	/// <summary>
	/// hideAds is passed into a manager built later, so a later initialize starts with ads hidden.
	/// </summary>
	private bool hideAds;

	public static ConsoliAds Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// The first ConsoliAds to wake becomes Instance and outlives scene loads; any later one
	/// destroys its whole GameObject, so the first one's settings stay in use.
	/// </summary>
	void Awake () {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Lets callers outside the class check for subscribers, since an event can only be compared
	/// with null inside its declaring class.
	/// </summary>
	public static bool isonConsoliAdsInitializationSuccessNull () {
		return onConsoliAdsInitializationSuccess == null;
	}

	/// <summary>
	/// Builds the manager that showAdMechanism names, initializes its networks and asks the
	/// interstitials to load.
	/// </summary>
	public void initialize (bool userConsent) {
		string deviceID = SystemInfo.deviceUniqueIdentifier;
		// Round robin and RTB get their own managers; Priority, and any value outside the enum,
		// fall to the priority manager.
		switch (showAdMechanism) {
		case ConsoliAdsShowAdMechanism.RoundRobin:
			mediationManager = new RRMediationManager (gameObject.name, deviceID, scenes, hideAds, ChildDirected, userConsent);
			break;
		case ConsoliAdsShowAdMechanism.RTB:
			mediationManager = new RTBMediationManager (gameObject.name, deviceID, scenes, hideAds, ChildDirected, userConsent);
			break;
		default:
			mediationManager = new PriorityMediationManager (gameObject.name, deviceID, scenes, hideAds, ChildDirected, userConsent);
			break;
		}
		// Networks are initialized before the interstitials are asked to load; a second call
		// replaces the manager and starts over.
		mediationManager.initialize ();
		mediationManager.loadAllInterstitials ();
		if (onConsoliAdsInitializationSuccess != null) {
			onConsoliAdsInitializationSuccess ();
		}
	}

	public ConsoliAdsShowAdMechanism getShowAdMechanism () {
		return showAdMechanism;
	}

	public void ShowInterstitial (int sceneIndex) {
		if (mediationManager != null) {
			mediationManager.showInterstitial (sceneIndex);
		}
	}

	public void ShowBanner (int sceneIndex) {
		if (mediationManager != null) {
			mediationManager.showBanner (sceneIndex);
		}
	}

	public void HideBanner () {
		if (mediationManager != null) {
			mediationManager.hideBanner ();
		}
	}

	public bool IsRewardedVideoAvailable (int sceneIndex) {
		// Gives false both before initialize and when the manager has no video ready.
		return mediationManager != null && mediationManager.isRewardedVideoAvailable (sceneIndex);
	}

	public void ShowRewardedVideo (int sceneIndex) {
		if (mediationManager != null) {
			mediationManager.showRewardedVideo (sceneIndex);
		}
	}

	public void LoadRewarded (int sceneIndex) {
		if (mediationManager != null) {
			mediationManager.loadRewardedVideo (sceneIndex);
		}
	}

	/// <summary>
	/// Stops banners and interstitials; rewarded video still shows.
	/// </summary>
	public void hideAllAds () {
		// An existing manager is flagged and its banner is taken down; the stored flag covers a
		// manager built later.
		hideAds = true;
		if (mediationManager != null) {
			mediationManager.isHideAds = true;
			mediationManager.hideBanner ();
		}
	}

	public bool isHideAd () {
		return hideAds;
	}

	public string RateUsURL () {
		return rateUsURL;
	}

	public string SupportEmail () {
		return supportEmail;
	}

	public string MoreFunURL () {
		return moreFunURL;
	}

	#region Adapter callbacks

	/// <summary>
	/// The adapters report through these methods, and each goes straight to the manager, so they
	/// assume initialize has run; load results drop the format.
	/// </summary>
	public void onAdLoadSuccess (AdNetworkName networkName, AdFormat format) {
		mediationManager.onAdLoadSuccess (networkName);
	}

	public void onAdLoadFailed (AdNetworkName networkName, AdFormat format) {
		mediationManager.onAdLoadFailed (networkName);
	}

	public void onAdShowSuccess (AdNetworkName networkName, AdFormat format) {
		mediationManager.onAdShowSuccess (networkName, format);
		// A rewarded show also reaches the game's listeners, after the manager has handled it.
		if (format == AdFormat.REWARDED && onRewardedVideoAdShownEvent != null) {
			onRewardedVideoAdShownEvent ();
		}
	}

	public void onAdShowFailed (AdNetworkName networkName, AdFormat format) {
		mediationManager.onAdShowFailed (networkName, format);
	}

	public void onAdClosed (AdNetworkName networkName, AdFormat format) {
		mediationManager.onAdClosed (networkName, format);
	}

	public void onAdClick (AdNetworkName networkName, AdFormat format) {
		mediationManager.onAdClick (networkName, format);
	}

	/// <summary>
	/// A completion bypasses the manager: only the static event is raised, and networkName is not
	/// used.
	/// </summary>
	public void onRewardedVideoAdCompleted (AdNetworkName networkName) {
		if (onRewardedVideoAdCompletedEvent != null) {
			onRewardedVideoAdCompletedEvent ();
		}
	}

	public void onGetRTBSuccess (AdFormat format, int sceneIndex, CAScene scene) {
		mediationManager.onGetRTBSuccess (format, sceneIndex, scene);
	}

	public void onGetRTBFail (AdFormat format, int sceneIndex) {
		mediationManager.onGetRTBFail (format, sceneIndex);
	}

	#endregion

	#region Native bridge messages: CAWrapper answers the object named in its init, each with a string

	/// <summary>
	/// SendMessage targets these methods by name, so each name and its single string argument must
	/// match what the bridge sends.
	/// </summary>
	void onConsoliAdsInitialized (string status) {
		// One init answer from the bridge marks both bridge-backed networks as initialized.
		mediationManager.onAdNetworkInitialized (AdNetworkName.CONSOLIADS, true, true);
		mediationManager.onAdNetworkInitialized (AdNetworkName.CONSOLIADSREWARDEDVIDEO, true, true);
	}

	void onInterstitialLoadResult (string result) {
		// Any result other than REQUEST_LOADED, including an empty one, counts as a failed load.
		mediationManager.changeAdNetworkLoadState (AdNetworkName.CONSOLIADS, result == CAConstants.REQUEST_LOADED ? RequestState.Completed : RequestState.Failed);
	}

	void onRewardedVideoLoadResult (string result) {
		mediationManager.changeAdNetworkLoadState (AdNetworkName.CONSOLIADSREWARDEDVIDEO, result == CAConstants.REQUEST_LOADED ? RequestState.Completed : RequestState.Failed);
	}

	/// <summary>
	/// The bridge's scene index string is ignored; shows, clicks and closes go through the same
	/// callbacks the adapters use.
	/// </summary>
	void onInterstitialShown (string sceneIndex) {
		onAdShowSuccess (AdNetworkName.CONSOLIADS, AdFormat.INTERSTITIAL);
	}

	void onInterstitialClicked (string sceneIndex) {
		onAdClick (AdNetworkName.CONSOLIADS, AdFormat.INTERSTITIAL);
	}

	void onInterstitialClosed (string sceneIndex) {
		onAdClosed (AdNetworkName.CONSOLIADS, AdFormat.INTERSTITIAL);
	}

	void onRewardedVideoShown (string sceneIndex) {
		onAdShowSuccess (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
	}

	void onRewardedVideoCompleted (string sceneIndex) {
		onRewardedVideoAdCompleted (AdNetworkName.CONSOLIADSREWARDEDVIDEO);
	}

	void onRewardedVideoClicked (string sceneIndex) {
		onAdClick (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
	}

	void onRewardedVideoClosed (string sceneIndex) {
		onAdClosed (AdNetworkName.CONSOLIADSREWARDEDVIDEO, AdFormat.REWARDED);
	}

	#endregion
}

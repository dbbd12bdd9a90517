using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the ad network adapters. AdNetworkFactory sets the name, format, ids and callback flags;
/// the mediation managers keep the load and show state here.
/// </summary>
public class AdNetwork {

	public AdNetworkName networkName = AdNetworkName.EMPTY;
	public AdFormat format;
	public Dictionary<string, string> adIDs;
	public CodeProfiler myProfiler;

	public bool isInitialized;
	/// <summary>
	/// True when the adapter reports its loads, so showAd waits for a Completed load.
	/// </summary>
	public bool hasRequestCallback;
	/// <summary>
	/// True when the adapter requests its first ad itself once initialized.
	/// </summary>
	public bool hasInitializeCallback;
	public RequestState isAdLoaded = RequestState.Idle;
	public bool isFailOver;

	public PlaceholderName shownForPlaceholder = PlaceholderName.None;
	public int shownForSceneIndex = -1;
	public int loadedForPlaceholderIndex = -1;

	public virtual IEnumerator initialize (string gameObjectName, string uniqueDeviceID, bool userConsent) {
		yield break;
	}

	public virtual void setUserConsent (bool consent) {
	}

	public virtual void requestAd (PlaceholderName placeholder = PlaceholderName.None) {
		loadAdForScene (placeholder);
	}

	public virtual void loadAdForScene (PlaceholderName placeholder = PlaceholderName.None) {
	}

	public virtual bool isAdAvailable (PlaceholderName placeholder = PlaceholderName.None) {
		return false;
	}

	public virtual bool showAd () {
		return false;
	}

	public virtual void requestBanner (BannerSize size, BannerPosition position) {
	}

	public virtual void showBanner () {
	}

	public virtual void hideBanner () {
	}

	public virtual void configureNativeAd (GameObject unityGameObject, string image1, string image2) {
	}

	public virtual void configureNativeAd (int sceneIndex, GameObject unityGameObject, Text advertiserName, Text socialContext,
	                                       Text body, Text sponsored, Text status, GameObject mediaView,
	                                       GameObject iconImage, Button callToActionButton) {
	}

	public virtual void onGUIForNativeAd () {
	}

	public virtual void onDestroyForNativeAd () {
	}
}

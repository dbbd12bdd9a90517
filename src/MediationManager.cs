/*
 * Builds a table of ad network objects from per-scene settings, starts their asynchronous
 * initialization, and then routes banner, native, interstitial and rewarded requests from a scene
 * index to the network object for that scene. The fields scenesArray, isRTB, isHideAds,
 * uniqueDeviceID, listenerObjectName and userConsent must be set before initialize(), because
 * table creation and network startup read them. The show methods write shownForSceneIndex,
 * shownForPlaceholder and isFailOver on the shared network objects. The callbacks onAdShowSuccess,
 * onAdShowFailed, onAdClosed and onAdClick read and reset those fields, so a show must come before
 * its callback. In RTB mode, network order is fetched per scene, and onGetRTBSuccess overwrites a
 * scene's network list before rewarded loads are started.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Reflection;


/// <summary>
/// Mediation manager.
/// </summary>
public class MediationManager {
	
	public string uniqueDeviceID;
	/// <summary>
	/// A scene index used by every method is an index into this array; showAd, showAdForRTB,
	/// loadRewardAdForRTB and the callbacks index it without a bounds check, while the banner and
	/// native methods first test index &lt; Length.
	/// </summary>
	public CAScene[] scenesArray;
	/// <summary>
	/// When set, initialization and interstitial loading skip every network whose format is not
	/// REWARDED, and the banner and most native methods do nothing.
	/// </summary>
	public bool isHideAds;
	public bool isCOPPA;
	/// <summary>
	/// Selects which table-building path initialize() takes and whether RTB fetches are started.
	/// </summary>
	public bool isRTB;
	public bool userConsent = true;
	public string listenerObjectName = string.Empty;
	/// <summary>
	/// Keyed by AdNetworkName values, with at most one object per key; creation always checks
	/// ContainsKey first, so the first object made for a name is kept. Hashtable's indexer returns
	/// null for a missing key, which is why most lookups are followed by a null test.
	/// </summary>
	public Hashtable adNetworksObjHashTable = new Hashtable();
	public AdNetworkFactory adNetworkFactory = new AdNetworkFactory();
	/// <summary>
	/// NONE while no banner is shown; showBanner sets it and hideBanner clears it, and it decides
	/// whether a new banner request is needed.
	/// </summary>
	AdNetworkNameBanner currentVisibleBanner = AdNetworkNameBanner.NONE;
	List<int> pendingInterstitialReqSceneIndexList = new List<int>();
	List<int> pendingRewardedReqSceneIndexList = new List<int>();

	// Virtual Functions
	public virtual bool isInterstitialAvailable(int index){ return false; }
	/// <summary>
	/// These base versions answer false or do nothing; being virtual, a derived type can give them
	/// real behavior.
	/// </summary>
	public virtual bool isRewardedVideoAvailable(int index){ return false; }
	public virtual void showInterstitial(int index){}
	public virtual void onAdLoadFailed(AdNetworkName placeholderName){}
	public virtual void showRewardedVideo(int index){}
	public virtual void loadRewardedVideo(int index){}
	/// <summary>
	/// Initializes the ad networks for the configured scenes.
	/// </summary>
	public bool initialize() {

		// Timing is keyed by runtime type name and method name; the Stop call before the return
		// uses the same key to close it.
		ConsoliAds.Instance.myProfiler.Start (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, string.Empty);

		bool initializationResult = false;
		// Runs before table creation because both table builders ask the factory for network
		// instances.
		this.adNetworkFactory.setupAdNetworkIDs();

		// AdNetworks
		if(isRTB) {
			// In RTB mode, the networks are started only if the table was built, but the RTB
			// manager setup and the interstitial fetches below run either way.
			if(createAdNetworkHashTableForRTB()) {
				inititalizeAdNetworks();
				initializationResult = true;
			}
			
			// Each scene then gets one interstitial fetch; onGetRTBSuccess and onGetRTBFail accept
			// replies by format and scene index.
			RTBManager.Instance.initialize(scenesArray);
			loadInterstitialsForAllScenes();
		}
		else if(createAdNetworkHashTable()) {
			inititalizeAdNetworks();
			initializationResult = true;
		}

		ConsoliAds.Instance.myProfiler.Stop (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, string.Empty);

		// True only when a table was built and its networks were handed to inititalizeAdNetworks.
		return initializationResult;
	}

	/// <summary>
	/// Requests an interstitial from each table entry that has no initialize callback;
	/// onAdNetworkInitialized can request for the others once its requestAd flag is true.
	/// </summary>
	public void loadAllInterstitials()
	{

		ConsoliAds.Instance.myProfiler.Start (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, string.Empty);

		foreach (DictionaryEntry entry in this.adNetworksObjHashTable)
		{
			AdNetwork adNetworkObj = ((AdNetwork)entry.Value);

			// With isHideAds set, only REWARDED entries pass this filter, and the INTERSTITIAL
			// test below then rejects them, so nothing is requested.
			bool canSend = true;
			if (this.isHideAds && adNetworkObj.format != AdFormat.REWARDED)
				canSend=false;

			if (canSend)
			{
				if (adNetworkObj != null )
				{
					if (!adNetworkObj.hasInitializeCallback && adNetworkObj.format.Equals(AdFormat.INTERSTITIAL))
					{
						CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, MethodBase.GetCurrentMethod().Name,
							"Requesting ad " + adNetworkObj.networkName, string.Empty);

						// The load is not tied to any placeholder.
						adNetworkObj.requestAd(PlaceholderName.None);
					}
				}
			}
		}

		ConsoliAds.Instance.myProfiler.Stop (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, string.Empty);
	}

	/// <summary>
	/// Creates the AdNetwork hash table for all adnetworks in the scenes array
	/// </summary>
	/// <returns><c>true</c>, if the table was created, <c>false</c> otherwise.</returns>
	public bool createAdNetworkHashTable() {
		bool resultState = true;

		// For each scene this collects the enabled banner network, the enabled native network,
		// every interstitial and rewarded list entry, and both failover ids. Banner and native use
		// their own factory methods, and a null result leaves that name out of the table.
		foreach (CAScene scene in this.scenesArray) {
			if(scene.bannerDetails.enabled)	 {
				AdNetworkName networkName = (AdNetworkName)scene.bannerDetails.adType;

				// Two scenes that name the same network share one object. For example, if scenes 0
				// and 1 both use network A, the shownForSceneIndex of A holds whichever scene
				// showed it last.
				if(!adNetworksObjHashTable.ContainsKey(networkName)) {
					AdNetwork adNetworkObj = this.adNetworkFactory.getBannerInstance(networkName);
					if(adNetworkObj != null)
						adNetworksObjHashTable[networkName] = adNetworkObj;
				}
			}
			if(scene.nativeDetails.enabled)	 {
				AdNetworkName networkName = (AdNetworkName)scene.nativeDetails.adType;
				
				if(!adNetworksObjHashTable.ContainsKey(networkName)) {
					AdNetwork adNetworkObj = this.adNetworkFactory.getNativeAdInstance(networkName);
					if(adNetworkObj != null)
						adNetworksObjHashTable[networkName] = adNetworkObj;
				}
			}
			// List entries use their own enum types and are cast by value to AdNetworkName to form
			// the key.
			foreach (AdNetworkNameInterstitial networkName in scene.interstitialAndVideoDetails.networkList) {
				if(!adNetworksObjHashTable.ContainsKey((AdNetworkName)networkName)) {
					AdNetwork adNetworkObj = this.adNetworkFactory.getAdNetworkInstance((AdNetworkName)networkName);
					if(adNetworkObj != null)
						adNetworksObjHashTable[(AdNetworkName)networkName] = adNetworkObj;
				}
			}
			
			foreach (AdNetworkNameRewardedVideo networkName in scene.rewardedVideoDetails.networkList) {
				if(!adNetworksObjHashTable.ContainsKey((AdNetworkName)networkName)) {
					AdNetwork adNetworkObj = this.adNetworkFactory.getAdNetworkInstance((AdNetworkName)networkName);
					if(adNetworkObj != null)
						adNetworksObjHashTable[(AdNetworkName)networkName] = adNetworkObj;
				}
			}

			// The failover networks are added even when they do not appear in the scene lists.
			AdNetworkNameInterstitial failOverId = scene.interstitialAndVideoDetails.failOver;
			if(!adNetworksObjHashTable.ContainsKey((AdNetworkName)failOverId)) {
				AdNetwork adNetworkObj = this.adNetworkFactory.getAdNetworkInstance((AdNetworkName)failOverId);
				if(adNetworkObj != null)
					adNetworksObjHashTable[(AdNetworkName)failOverId] = adNetworkObj;
			}

			AdNetworkNameRewardedVideo failOverIdR = scene.rewardedVideoDetails.failOver;
			if(!adNetworksObjHashTable.ContainsKey((AdNetworkName)failOverIdR)) {
				AdNetwork adNetworkObj = this.adNetworkFactory.getAdNetworkInstance((AdNetworkName)failOverIdR);
				if(adNetworkObj != null)
					adNetworksObjHashTable[(AdNetworkName)failOverIdR] = adNetworkObj;
			}
		}

		// resultState starts true, and no step in the loop changes it.
		return resultState;
	}
	
	/// <summary>
	/// Creates the AdNetwork hash table for all adnetworks in the scenes array
	/// </summary>
	/// <returns><c>true</c>, if the table was created, <c>false</c> otherwise.</returns>
	public bool createAdNetworkHashTableForRTB() {
		bool resultState = true;
		
		// Banner and native networks are collected from the scenes as in createAdNetworkHashTable,
		// but the interstitial and rewarded lists are not read.
		foreach (CAScene scene in this.scenesArray) {
			if(scene.bannerDetails.enabled)	 {
				AdNetworkName networkName = (AdNetworkName)scene.bannerDetails.adType;
				
				if(!adNetworksObjHashTable.ContainsKey(networkName)) {
					AdNetwork adNetworkObj = this.adNetworkFactory.getBannerInstance(networkName);
					if(adNetworkObj != null)
						adNetworksObjHashTable[networkName] = adNetworkObj;
				}
			}
			if(scene.nativeDetails.enabled)	 {
				AdNetworkName networkName = (AdNetworkName)scene.nativeDetails.adType;
				
				if(!adNetworksObjHashTable.ContainsKey(networkName)) {
					AdNetwork adNetworkObj = this.adNetworkFactory.getNativeAdInstance(networkName);
					if(adNetworkObj != null)
						adNetworksObjHashTable[networkName] = adNetworkObj;
				}
			}
		}
		
		
		// Tries every AdNetworkName value instead, so any name that a later RTB list holds already
		// has an entry if the factory can make one. Values for which the factory returns null are
		// skipped.
		foreach (AdNetworkName networkName in System.Enum.GetValues(typeof(AdNetworkName))) {
			if(!adNetworksObjHashTable.ContainsKey(networkName)) {
				AdNetwork adNetworkObj = this.adNetworkFactory.getAdNetworkInstance(networkName);
				if(adNetworkObj != null)
					adNetworksObjHashTable[networkName] = adNetworkObj;
			}
		}

		return resultState;
	}
	
	/// <summary>
	/// Inititalizes the AdNetworks in the hash table.
	/// </summary>
	public void inititalizeAdNetworks () {
		// Each network's initialize is a coroutine run on the ConsoliAds instance, so it finishes
		// later, and isInitialized is set through onAdNetworkInitialized. Hashtable order is
		// unspecified, so the start order does not follow the configuration.
		foreach (DictionaryEntry entry in this.adNetworksObjHashTable)  {

			AdNetwork adNetworkObj = ((AdNetwork)entry.Value);
			bool canSend = true;
			// Same filter as loadAllInterstitials: with isHideAds set, only REWARDED networks are
			// started.
			if (this.isHideAds && adNetworkObj.format != AdFormat.REWARDED)
				canSend=false;
		
			if (canSend)
			{
				if (adNetworkObj != null )
				{
					CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, MethodBase.GetCurrentMethod().Name,
						"Initializing ad "+ adNetworkObj.networkName, string.Empty);

					ConsoliAds.Instance.StartCoroutine(adNetworkObj.initialize(listenerObjectName, uniqueDeviceID, this.userConsent));
				}
				else
				{
					CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, MethodBase.GetCurrentMethod().Name,
						"NULL ad " + adNetworkObj.networkName, string.Empty);
				}
			}
		}

		// When neither of these names is in the table, a CONSOLIADS instance is made and
		// initialized here without being stored in the table.
		if (!adNetworksObjHashTable.ContainsKey(AdNetworkName.CONSOLIADS) && !adNetworksObjHashTable.ContainsKey(AdNetworkName.CONSOLIADSREWARDEDVIDEO))
		{
			AdNetwork adNetworkObj = this.adNetworkFactory.getAdNetworkInstance(AdNetworkName.CONSOLIADS);
			if (adNetworkObj != null) {
				CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, MethodBase.GetCurrentMethod().Name,
					"Initializing ad " + adNetworkObj.networkName, string.Empty);

				ConsoliAds.Instance.StartCoroutine(adNetworkObj.initialize(listenerObjectName, uniqueDeviceID, this.userConsent));
			} else {
				CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, MethodBase.GetCurrentMethod().Name,
					"NULL ad " + AdNetworkName.CONSOLIADS, string.Empty);
			}

		}

	}
	/// <summary>
	/// Loads the interstitials for all scenes.
	/// </summary>
	void loadInterstitialsForAllScenes() {
		// One interstitial fetch per scene; rewarded orders are not fetched here.
		for(int i = 0; i < this.scenesArray.Length; ++i) {
			RTBManager.Instance.fetchAdNetworkFromAPI(i, AdFormat.INTERSTITIAL);
		}
	}

	/// <summary>
	/// Shows the banner ad.
	/// </summary>
	/// <param name="sceneIndex">Scene index.</param>
	public void showBanner(int sceneIndex) {
		// Cases: ads hidden, index out of range, banner disabled or network missing all do
		// nothing. With no banner visible, it requests and shows. With a different network
		// visible, it hides that one first. With the same network visible, it sends no new request
		// and only updates the shown-for fields. For example, if A is visible from scene 0 and
		// showBanner(1) also names A, only shownForSceneIndex changes, to 1.
		if (this.isHideAds == false)
		{
			if(sceneIndex < this.scenesArray.Length && this.scenesArray[sceneIndex].bannerDetails.enabled) {
				CAScene scene = this.scenesArray[sceneIndex];
				AdNetwork currentAdNetwork = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)scene.bannerDetails.adType];
				if(currentAdNetwork == null)
					return;
				if(currentVisibleBanner != AdNetworkNameBanner.NONE) {
					if(currentVisibleBanner != (AdNetworkNameBanner)currentAdNetwork.networkName) {
						AdNetwork visibleAdNetwork = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)currentVisibleBanner];
						if(visibleAdNetwork != null){
							visibleAdNetwork.hideBanner();
						}
						currentAdNetwork.requestBanner(scene.bannerDetails.size, scene.bannerDetails.position);
						currentAdNetwork.showBanner();
					}
				} else {
					currentAdNetwork.requestBanner(scene.bannerDetails.size, scene.bannerDetails.position);
					currentAdNetwork.showBanner();
				}
				
				// These fields let later click and show callbacks find the scene this banner
				// belongs to.
				currentAdNetwork.shownForPlaceholder = scene.placeholderName;
				currentAdNetwork.shownForSceneIndex = sceneIndex;
				
				// Records the banner enum value; hideBanner casts it back to AdNetworkName for the
				// lookup.
				currentVisibleBanner = scene.bannerDetails.adType;
			} 
		}
	}
	
	/// <summary>
	/// Hides the banner ad.
	/// </summary>
	public void hideBanner() {
		if(currentVisibleBanner != AdNetworkNameBanner.NONE) {
			AdNetwork currentAdNetwork = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)currentVisibleBanner];
			
			if(currentAdNetwork != null) {
				currentAdNetwork.hideBanner();
				currentAdNetwork.shownForPlaceholder = PlaceholderName.None;
				currentAdNetwork.shownForSceneIndex = -1;

			} else {
				CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, MethodBase.GetCurrentMethod().Name,
					"unable to hide Banner", string.Empty);
			}
		}
		
		// Cleared even when the lookup failed, so the next showBanner takes the path for no
		// visible banner.
		currentVisibleBanner = AdNetworkNameBanner.NONE;
	}

	/// <summary>
	/// Walks the scene's interstitial list in order and stops at the first network whose showAd
	/// returns true. EMPTY entries and names missing from the table are passed over. For example,
	/// with [A, EMPTY, B] where A fails, EMPTY is skipped and B is marked as failover before it is
	/// tried. Only the last entry is ever marked, and only if it is in the table.
	/// </summary>
	public void showAdForRTB(AdFormat adType, int index) {
		AdNetworkName adNetwork = AdNetworkName.EMPTY;
		CAScene scene = scenesArray[index];
		int networkListSize = scene.interstitialAndVideoDetails.networkList.Length;


		for(int i = 0; i < networkListSize; i++) {
			// When skipFirst and IsFirst are both true, the loop ends on its first pass and
			// nothing is shown.
			if (!scene.interstitialAndVideoDetails.skipFirst || !scene.interstitialAndVideoDetails.IsFirst)
			{
				adNetwork = (AdNetworkName)scene.interstitialAndVideoDetails.networkList[i];
				
				if(adNetwork.Equals(AdNetworkName.EMPTY))
					continue;

				AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[adNetwork];
				
				if(adNetworkObj != null) {
					if(i == networkListSize -1)
					{
						adNetworkObj.isFailOver = true;
					}
					
					if(showAd(adNetwork, index)) {
						break;
					}
				}

			}
			else {
				CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "showAdForRTB",
					"skipping Ad due to skip first is true and is first Ad", string.Empty);
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows an ad of the specified network in the specified scene.
	/// </summary>
	/// <param name="networkName">Ad network name.</param>
	/// <param name="sceneIndex">Scene index.</param>
	public bool showAd(AdNetworkName networkName, int sceneIndex) {
		
		// The named network must be in the table: a missing key makes the indexer return null, and
		// the assignments below then throw. The result is true only when the show call itself
		// returned true.
		bool adRequestSubmitted = true;
		CAScene scene = this.scenesArray[sceneIndex];
		
		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[networkName];
		CALogManager.Instance.Log(CALogManager.LogType.INFO, this.GetType().Name, "showAd", "Start", string.Empty);
		
		// Set before any checks, so the failure and success callbacks can map this network back to
		// the scene.
		adNetworkObj.shownForPlaceholder = scene.placeholderName;
		adNetworkObj.shownForSceneIndex = sceneIndex;
		
		// Networks with a request callback show only after their load has completed; networks
		// without one are asked to show directly.
		if(adNetworkObj.hasRequestCallback) {
			if(adNetworkObj.isInitialized) {

				bool wasFailOver = false;
				// Under the Priority mechanism, isFailOver reads false while saveAdNetworkRequest
				// runs and is restored afterward, so onAdShowFailed still sees it.
				if((adNetworkObj.isFailOver ) && (ConsoliAds.Instance.getShowAdMechanism() == ConsoliAdsShowAdMechanism.Priority))
				{
					adNetworkObj.isFailOver = false;
					wasFailOver = true;
				}

				CAAdnetworkUtils.saveAdNetworkRequest(adNetworkObj, scene.IsSessionStart);


				if(wasFailOver && (ConsoliAds.Instance.getShowAdMechanism() == ConsoliAdsShowAdMechanism.Priority))
					adNetworkObj.isFailOver = true;

				// Whatever IsSessionStart held is used for this one saved request and then
				// cleared.
				scene.IsSessionStart = false;
				
				if(adNetworkObj.isAdLoaded == RequestState.Completed) {
					if(adNetworkObj.showAd() == false) {
						adRequestSubmitted = false;
					}
				}
				else {
					adRequestSubmitted = false;
					
					// When no load is in flight, a new one is started so a later call can show it;
					// rewarded networks are left out because their loads go through
					// loadRewardAdForRTB.
					if(adNetworkObj.isAdLoaded != RequestState.Requested && adNetworkObj.format != AdFormat.REWARDED)
					{
						adNetworkObj.requestAd(PlaceholderName.None);
					}
				}
			} else {
				adRequestSubmitted = false;
			}
		} else {
			if(adNetworkObj.isInitialized) {

				bool wasFailOver = false;
				if((adNetworkObj.isFailOver ) && (ConsoliAds.Instance.getShowAdMechanism() == ConsoliAdsShowAdMechanism.Priority))
				{
					adNetworkObj.isFailOver = false;
					wasFailOver = true;
				}

				CAAdnetworkUtils.saveAdNetworkRequest(adNetworkObj, scene.IsSessionStart);


				if(wasFailOver && (ConsoliAds.Instance.getShowAdMechanism() == ConsoliAdsShowAdMechanism.Priority))
					adNetworkObj.isFailOver = true;
				
				scene.IsSessionStart = false;
				adRequestSubmitted = adNetworkObj.showAd();
			} else {
				adRequestSubmitted = false;
			}
		}
		
		// Every false outcome is reported to ConsoliAds.Instance.onAdShowFailed with the network's
		// own name and format.
		if(!adRequestSubmitted) {

			ConsoliAds.Instance.onAdShowFailed(adNetworkObj.networkName, adNetworkObj.format);
		}
		CALogManager.Instance.Log(CALogManager.LogType.INFO, this.GetType().Name, "showAd", "End", string.Empty);
		
		return adRequestSubmitted;
	}
	
	/// <summary>
	/// The new order is copied element by element into a fresh array, so the scene does not share
	/// scene_new's array. Formats other than INTERSTITIAL and REWARDED are ignored, and only the
	/// REWARDED case starts a load.
	/// </summary>
	public void onGetRTBSuccess(AdFormat adType, int index, CAScene scene_new) {
		if(scene_new == null)
			return;

		if(adType == AdFormat.INTERSTITIAL) {
			int length = scene_new.interstitialAndVideoDetails.networkList.Length;
			scenesArray[index].interstitialAndVideoDetails.networkList = new AdNetworkNameInterstitial[length];
			
			for(int i = 0; i < length; i++) {
				scenesArray[index].interstitialAndVideoDetails.networkList[i] = scene_new.interstitialAndVideoDetails.networkList[i];
			}
		} else	if(adType == AdFormat.REWARDED) {

			int length = scene_new.rewardedVideoDetails.networkList.Length;
			scenesArray[index].rewardedVideoDetails.networkList = new AdNetworkNameRewardedVideo[length];
			
			for(int i = 0; i < length; i++) {
				scenesArray[index].rewardedVideoDetails.networkList[i] = scene_new.rewardedVideoDetails.networkList[i];
			}

			loadRewardAdForRTB(index);
		}

	}

	/// <summary>
	/// After a failed fetch, the rewarded load uses whatever list the scene already holds.
	/// </summary>
	public void onGetRTBFail(AdFormat adType, int index) {
		if(adType == AdFormat.REWARDED)
			loadRewardAdForRTB(index);
	}

	public void loadRewardAdForRTB(int index) {

		CAScene scene = scenesArray[index];
		// Count is reset to 0 and then used as the index, so the load always targets the first
		// network in the list.
		scene.rewardedVideoDetails.Count = 0;
		if(scene.rewardedVideoDetails.networkList.Length == 0)
			return;

		AdNetworkName networkName = (AdNetworkName)scene.rewardedVideoDetails.networkList[scene.rewardedVideoDetails.Count];

		if(networkName.Equals(AdNetworkName.EMPTY))
			return;


		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[networkName];

		// The scene index is recorded even when no request follows; onAdLoadSuccess clears it back
		// to -1.
		if(adNetworkObj != null)
			adNetworkObj.loadedForPlaceholderIndex = index;

		// A request goes out only for an initialized network whose load is neither completed nor
		// already requested, which avoids a duplicate load.
		if(adNetworkObj != null && adNetworkObj.isInitialized && adNetworkObj.isAdLoaded != RequestState.Completed && adNetworkObj.isAdLoaded != RequestState.Requested) {
			adNetworkObj.requestAd(scene.placeholderName);
		}
	}
	
	/// <summary>
	/// Ons the ad load success.
	/// </summary>
	/// <param name="type">AdNetwork type.</param>
	public void onAdLoadSuccess(AdNetworkName type) {
		// There is no null test here, so the name must be in the table.
		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[type];
		adNetworkObj.loadedForPlaceholderIndex = -1;
		adNetworkObj.myProfiler.Stop (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, adNetworkObj.networkName.ToString());
	}
	
	/// <summary>
	/// Ons the ad closed.
	/// </summary>
	/// <param name="type">AdNetwork type.</param>
	public void onAdClosed(AdNetworkName type, AdFormat format) {
		// Clears the shown-for fields for every format. For non-banner formats it also clears
		// isFailOver and reloads the network unless the object's own format is REWARDED. The first
		// test uses the format argument, and the second uses the object's format.
		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[type];
		adNetworkObj.shownForPlaceholder = PlaceholderName.None;
		adNetworkObj.shownForSceneIndex = -1;

		if(format != AdFormat.BANNER) {
			adNetworkObj.isFailOver = false;
			if (adNetworkObj.format != AdFormat.REWARDED)
			{						
				AdNetwork network = this.getAdNetworkFromHashTable(type);
				if(network != null) {
					network.requestAd(PlaceholderName.None);
				}
			}
		}
	}
	
	/// <summary>
	/// Ons the ad click.
	/// </summary>
	/// <param name="type">AdNetwork type.</param>
	public void onAdClick(AdNetworkName type, AdFormat format) {
		this.saveAdNetworkClick(type, format);
	}
	
	/// <summary>
	/// Ons the ad show success.
	/// </summary>
	/// <param name="name">AdNetwork name.</param>
	public void onAdShowSuccess(AdNetworkName name, AdFormat format) {
		// shownForSceneIndex must still hold a valid index set by a show method; at -1 the array
		// access throws.
		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[name];

		CAScene scene = this.scenesArray[adNetworkObj.shownForSceneIndex];

		// The impression is always saved with IsSessionStart true, and the flag is cleared right
		// after.
		scene.IsSessionStart = true;

		this.saveAdNetworkImpression(adNetworkObj, scene.IsSessionStart);

		scene.IsSessionStart = false;

		// Setting the load state to Idle makes the next showAd on a request-callback network start
		// a new load rather than show a stale one.
		adNetworkObj.isAdLoaded = RequestState.Idle;

		adNetworkObj.myProfiler.Stop (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, adNetworkObj.networkName.ToString());
	}

	public void onAdShowFailed(AdNetworkName networkName, AdFormat format) {
		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[networkName];

		// Mediation stats are sent only when the failed network was marked as failover.
		if(adNetworkObj.isFailOver) {
					ConsoliAds.Instance.StartCoroutine(ServerConfig.Instance.sendMediationStats (2));
		}

		// A banner keeps its shown-for fields after a failure, so it stays tied to its scene.
		if(format != AdFormat.BANNER) {
			adNetworkObj.shownForPlaceholder = PlaceholderName.None;
			adNetworkObj.shownForSceneIndex = -1;
			adNetworkObj.isFailOver = false;
		}

		adNetworkObj.isAdLoaded = RequestState.Idle;

		adNetworkObj.myProfiler.Stop (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, adNetworkObj.networkName.ToString());
	}
	
	// Facebook Native Ad Specific Functions
	
	/// <summary>
	/// Configures the facebook native ad.
	/// </summary>
	/// <param name="unityGameObject">Unity game object.</param>
	/// <param name="advertiserName">Advertiser name.</param>
	/// <param name="socialContext">Social context.</param>
	/// <param name="body">Body.</param>
	/// <param name="sponsored">Sponsored.</param>
	/// <param name="status">Status.</param>
	/// <param name="mediaView">Media view.</param>
	/// <param name="iconImage">Icon image.</param>
	/// <param name="callToActionButton">Call to action button.</param>
	public void ConfigureFacebookNativeAd(int sceneIndex, GameObject unityGameObject, Text advertiserName, Text socialContext, 
	                                      Text body, Text sponsored, Text status, GameObject mediaView,
	                                      GameObject iconImage, Button callToActionButton) {
		// Unlike configureAdmobNativeAd, this runs even when isHideAds is set.
		if(sceneIndex < this.scenesArray.Length && this.scenesArray[sceneIndex].nativeDetails.enabled) {
			CAScene scene = this.scenesArray[sceneIndex];
			AdNetwork adNetworkObj = null;
			
			adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[(AdNetworkName)scene.nativeDetails.adType];
			
			if(adNetworkObj != null) {
				adNetworkObj.configureNativeAd(sceneIndex, unityGameObject, advertiserName, socialContext, 
				                               body, sponsored, status, mediaView, iconImage, callToActionButton);
			} else {
				CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "configureFacebookNativeAd",
					"Native Ad NULL", string.Empty);
				
				return;
			}
		}
	}
	
	
	/// <summary>
	/// Configures the admob native ad.
	/// </summary>
	/// <param name="unityGameObject">Unity game object.</param>
	/// <param name="img1">Image 1.</param>
	/// <param name="img2">Image 2.</param>
	public void configureAdmobNativeAd(int sceneIndex, GameObject unityGameObject, string img1, string img2) {
		// Passes the game object and the two strings to the native network; nothing is configured
		// when ads are hidden.
		if (this.isHideAds == false)
		{
			if(sceneIndex < scenesArray.Length && scenesArray[sceneIndex].nativeDetails.enabled) {
				
				CAScene scene = scenesArray[sceneIndex];
				AdNetwork adNetworkObj =   null;
				
				adNetworkObj =(AdNetwork) this.adNetworksObjHashTable[(AdNetworkName)scene.nativeDetails.adType];
				if(adNetworkObj != null) {
					adNetworkObj.configureNativeAd(unityGameObject, img1, img2);
				} else {
					CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "configureAdmobNativeAd",
						"Native Ad NULL", string.Empty);
					
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the GUI for native ad event.
	/// </summary>
	public void onGUIForNativeAd (int sceneIndex) {
		// A missing native network is passed over without a log entry.
		if (this.isHideAds == false)
		{
			if(sceneIndex < scenesArray.Length && scenesArray[sceneIndex].nativeDetails.enabled) {
				
				CAScene scene = scenesArray[sceneIndex];
				AdNetwork adNetworkObj =   null;
				
				adNetworkObj =(AdNetwork) this.adNetworksObjHashTable[(AdNetworkName)scene.nativeDetails.adType];
				if(adNetworkObj != null) {
					adNetworkObj.onGUIForNativeAd();
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the destroy for native ad event.
	/// </summary>
	public void onDestroyForNativeAd (int sceneIndex) {
		// Runs whether or not isHideAds is set, so native cleanup is not blocked by hidden ads.
		if(sceneIndex < scenesArray.Length && scenesArray[sceneIndex].nativeDetails.enabled) {
			
			CAScene scene = scenesArray[sceneIndex];
			AdNetwork adNetworkObj =   null;
			
			adNetworkObj =(AdNetwork) this.adNetworksObjHashTable[(AdNetworkName)scene.nativeDetails.adType];
			if(adNetworkObj != null) {
				adNetworkObj.onDestroyForNativeAd();
			} else {
				CALogManager.Instance.Log(CALogManager.LogType.INFO, this.GetType().Name, "onDestroyForNativeAd",
					"Native Ad not configured", string.Empty);
				
				return;
			}
		}
	}
	
	/// <summary>
	/// Shows the native ad.
	/// </summary>
	/// <param name="index">Index.</param>
	public void showNativeAd (int index) {
		// Sets the shown-for fields so onAdShowSuccess can find the scene. The return value of
		// showAd is ignored here, so no failure is reported.
		if (this.isHideAds == false)
		{
			if(index < scenesArray.Length && scenesArray[index].nativeDetails.enabled) {
				
				CAScene scene = scenesArray[index];
				AdNetwork adNetworkObj =   null;
				
				adNetworkObj =(AdNetwork) this.adNetworksObjHashTable[(AdNetworkName)scene.nativeDetails.adType];
				if(adNetworkObj != null) {
					adNetworkObj.shownForPlaceholder = scene.placeholderName;
					adNetworkObj.shownForSceneIndex = index;
					
					adNetworkObj.showAd();
				}
			}
		}
	}
	
	/// <summary>
	/// Ons the ad network initialized.
	/// </summary>
	/// <param name="networkName">Network name.</param>
	/// <param name="status">Status.</param>
	/// <param name="requestAd">If set to <c>true</c> request ad.</param>
	public void onAdNetworkInitialized(AdNetworkName networkName, bool status, bool requestAd) {
		// Names not in the table are ignored. The status is stored as given, and a load with no
		// placeholder follows only when requestAd is true.
		AdNetwork adNetworkObj = this.getAdNetworkFromHashTable(networkName);
		if(adNetworkObj != null) {
			adNetworkObj.isInitialized = status;
			adNetworkObj.myProfiler.Stop (this.GetType ().Name, MethodBase.GetCurrentMethod().Name, adNetworkObj.networkName.ToString());
			if(requestAd) {
				adNetworkObj.requestAd(PlaceholderName.None);
			}
		}
	}

	/// <summary>
	/// Unlike a direct indexer lookup, this method makes plain that null means the name is not in
	/// the table.
	/// </summary>
	public AdNetwork getAdNetworkFromHashTable(AdNetworkName type) {
		if(this.adNetworksObjHashTable.ContainsKey(type)) {
			return (AdNetwork)this.adNetworksObjHashTable[type];
		}
		return null;
	}
	
	/// <summary>
	/// Saves the ad network impression.
	/// </summary>
	/// <param name="adNetwork">Ad network.</param>
	/// <param name="isSceneSession">If set to <c>true</c> is scene session.</param>
	void saveAdNetworkImpression(AdNetwork adNetwork, bool isSceneSession) {
		CAAdnetworkUtils.saveAdNetworkImpression(adNetwork, isSceneSession);
	}
	
	/// <summary>
	/// Saves the ad network click.
	/// </summary>
	/// <param name="type">Type.</param>
	void saveAdNetworkClick(AdNetworkName type, AdFormat format) {
		// The name must be in the table, since the next line reads a field without a null test.
		AdNetwork adNetworkObj = (AdNetwork)this.adNetworksObjHashTable[type];
		// A further click on an ad whose first click already ended its showing counts no more.
		if(adNetworkObj.shownForSceneIndex == -1)
			return;

		CAScene scene = this.scenesArray[adNetworkObj.shownForSceneIndex];

		scene.IsSessionStart = true;

		CAAdnetworkUtils.saveAdNetworkClick(adNetworkObj, scene.IsSessionStart);

		scene.IsSessionStart = false;
		// Non-banner showings end at their first click, while a banner keeps its shown-for fields,
		// so each click on the same banner is saved.
		if(format != AdFormat.BANNER) {
			adNetworkObj.shownForPlaceholder = PlaceholderName.None;
			adNetworkObj.shownForSceneIndex = -1;
			adNetworkObj.isFailOver = false;
		}
	}
	
	/// <summary>
	/// Gets the scene ID from scene.
	/// </summary>
	/// <returns>The scene ID from scene.</returns>
	/// <param name="sceneIndex">Scene index.</param>
	int getSceneIDFromScene(int sceneIndex) {
		// Returns the numeric value of the scene's placeholder enum.
		CAScene scene = this.scenesArray[sceneIndex];
		
		return (int)(scene.placeholderName);
	}
	
	/// <summary>
	/// Changes the state of the ad network load.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="state">State.</param>
	public void changeAdNetworkLoadState(AdNetworkName name, RequestState state) {
		// Sets the load state that showAd and loadRewardAdForRTB check; unknown names are ignored.
		AdNetwork adNetworkObj = this.getAdNetworkFromHashTable(name);
		if(adNetworkObj != null) {
			adNetworkObj.isAdLoaded = state;
		}
	}
}

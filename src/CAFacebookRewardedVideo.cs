using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Same flow as the Facebook interstitial, but events are reported as FACEBOOKREWARDEDVIDEO with
/// the REWARDED format.
/// </summary>
public class CAFacebookRewardedVideo : AdNetwork
{	
	private AudienceNetwork.RewardedVideoAd rewardedVideoAd;

	public CAFacebookRewardedVideo () {

	}

	#region SDK specific methods
    /// <summary>
    /// This only creates the profiler and flags the network as initialized; consent and device ID
    /// are not used.
    /// </summary>
    public override IEnumerator initialize(string gameObjectName,string uniqueDeviceID , bool userConsent){
		myProfiler = new CodeProfiler();
		isInitialized = true;
		yield return "success";
	}

	/// <summary>
	/// Every call disposes rewardedVideoAd, replaces it with a new unit and registers the callbacks
	/// on that unit.
	/// </summary>
	public override void requestAd(PlaceholderName placeholder=PlaceholderName.None)
	{
		// Create the rewarded video unit with a placement ID (generate your own on the Facebook app settings).
		// Use different ID for each ad placement in your app.
		if (rewardedVideoAd != null)
			rewardedVideoAd.Dispose();
		rewardedVideoAd = new AudienceNetwork.RewardedVideoAd(adIDs[CAConstants.ADUNIT_ID]);

		// Register the ad with the ConsoliAds game object.
		rewardedVideoAd.Register(ConsoliAds.Instance.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		rewardedVideoAd.RewardedVideoAdDidLoad += HandleRewardedVideoAdDidLoad;
		rewardedVideoAd.RewardedVideoAdDidFailWithError += HandleRewardedVideoAdDidFailWithError;
		rewardedVideoAd.RewardedVideoAdWillLogImpression += HandleRewardedVideoAdWillLogImpression;
		rewardedVideoAd.RewardedVideoAdDidClick += HandleRewardedVideoAdDidClick;
		rewardedVideoAd.RewardedVideoAdDidClose += HandlerewardedVideoAdDidClose;

		// Initiate the request to load the ad.
		rewardedVideoAd.LoadAd();
		// The state stays Requested until the load or failure callback sets Completed or Failed.
		isAdLoaded = RequestState.Requested;
	}

	public override bool showAd()
	{
		return rewardedVideoAd.Show();
	}

	/// <summary>
	/// This is true only after HandleRewardedVideoAdDidLoad has run for the latest request, because
	/// each request resets the state to Requested.
	/// </summary>
	public override bool isAdAvailable(PlaceholderName placeholder=PlaceholderName.None)
	{
		return isAdLoaded == RequestState.Completed ? true : false;
	}

	#region RewardedVideoCallBacks
	public void HandleRewardedVideoAdDidLoad(){
		isAdLoaded = RequestState.Completed;
		ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandleRewardedVideoAdDidFailWithError(string error){
		isAdLoaded = RequestState.Failed;
		ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);
	}

	/// <summary>
	/// The impression callback is what reports a successful show to ConsoliAds.
	/// </summary>
	public void HandleRewardedVideoAdWillLogImpression(){
		ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandlerewardedVideoAdDidClose(){
		ConsoliAds.Instance.onAdClosed(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);
	}

	public void HandleRewardedVideoAdDidClick(){
		ConsoliAds.Instance.onAdClick(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);
	}

	#endregion
}
#endregion	

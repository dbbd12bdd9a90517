using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Each requestAd builds a fresh InterstitialAd. Load state moves through Requested, Completed or
/// Failed in isAdLoaded.
/// </summary>
public class CAFacebookInterstitial : AdNetwork
{	
	private AudienceNetwork.InterstitialAd interstitialAd;

	public CAFacebookInterstitial () {

	}

	#region SDK specific methods
    /// <summary>
    /// Consent and device ID are not used here. The profiler created here is needed by requestAd
    /// and showAd, so this must run before they do.
    /// </summary>
    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID ,bool userConsent){
		myProfiler = new CodeProfiler();
		myProfiler.Start(this.GetType().Name, "initialize", string.Empty);

		isInitialized = true;
		myProfiler.Stop(this.GetType().Name, "initialize", string.Empty);
		yield return "success";
	}
			
	public override void requestAd(PlaceholderName placeholder=PlaceholderName.None)
	{
		myProfiler.Start(this.GetType().Name, "requestAd", string.Empty);
		// Release the previous unit before the field is overwritten by the new one.
		if (interstitialAd != null)
		{
			interstitialAd.Dispose();
		}

		// Create the interstitial unit with a placement ID (generate your own on the Facebook app settings).
		// Use different ID for each ad placement in your app.
		interstitialAd = new AudienceNetwork.InterstitialAd(adIDs[CAConstants.ADUNIT_ID]);

		// Register the ad with the ConsoliAds game object.
		interstitialAd.Register(ConsoliAds.Instance.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		interstitialAd.InterstitialAdDidLoad += HandleInterstitialAdDidLoad;
		interstitialAd.InterstitialAdDidFailWithError += HandleInterstitialAdDidFailWithError;
		interstitialAd.InterstitialAdWillLogImpression += HandleInterstitialAdWillLogImpression;
		interstitialAd.InterstitialAdDidClick += HandleInterstitialAdDidClick;
		interstitialAd.InterstitialAdDidClose += HandleinterstitialAdDidClose;

		// Initiate the request to load the ad.
		interstitialAd.LoadAd();
		// The state stays Requested until the load or failure callback sets Completed or Failed.
		isAdLoaded = RequestState.Requested;
	}

	public override bool showAd()
	{
		myProfiler.Start(this.GetType().Name, "showAd", string.Empty);
		return interstitialAd.Show();
	}

	/// <summary>
	/// Only a completed load counts as available; Requested and Failed both give false.
	/// </summary>
	public override bool isAdAvailable(PlaceholderName placeholder=PlaceholderName.None)
	{
		return isAdLoaded == RequestState.Completed ? true : false;
	}

	#region InterstitialCallBacks
	public void HandleInterstitialAdDidLoad(){
		isAdLoaded = RequestState.Completed;
		ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	public void HandleInterstitialAdDidFailWithError(string error){
		isAdLoaded = RequestState.Failed;
		ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	/// <summary>
	/// A successful show is reported to ConsoliAds from the impression callback, not from the value
	/// returned by Show.
	/// </summary>
	public void HandleInterstitialAdWillLogImpression(){
		ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	public void HandleinterstitialAdDidClose(){
		ConsoliAds.Instance.onAdClosed(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	public void HandleInterstitialAdDidClick(){
		ConsoliAds.Instance.onAdClick(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);
	}

	#endregion
}
#endregion	

/*
 * Interstitial adapter that hands every operation to the static CAWrapper, passing the placeholder
 * as its int enum value. initialize must run first, since it creates the profiler that showAd
 * uses.
 */
using System.Collections;
using System.Collections.Generic;

internal class CAInterstitial : AdNetwork {

	#region SDK specific methods
    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID,bool userConsent){
		myProfiler = new CodeProfiler();
		myProfiler.Start(this.GetType().Name, "initialize", string.Empty);


		// The shared sdkInitialized flag lets this adapter and the rewarded one both call
		// initialize, skipping init once the wrapper reports it is already initialized.
		if(!CAWrapper.sdkInitialized){
			CAWrapper.init(adIDs[CAConstants.ADAPP_ID], gameObjectName, uniqueDeviceID, userConsent);
		}
		yield return "success";
	}

	

	public override bool showAd() {
		myProfiler.Start(this.GetType().Name, "showAd", string.Empty);
		return CAWrapper.showInterstitial((int)shownForPlaceholder);
	}
	
	public override bool isAdAvailable(PlaceholderName placeholder=PlaceholderName.None) {
		return CAWrapper.hasInterstitialForScene((int)placeholder);
	}

	public override void loadAdForScene(PlaceholderName placeholder=PlaceholderName.None) {
		CAWrapper.loadInterstitialForScene((int)placeholder);
	}

	public override void setUserConsent(bool userConsent)
	{
				
	}
}
#endregion

/*
 * Rewarded video adapter that hands every operation to the static CAWrapper with the placeholder
 * as its int value; initialize must run first because it creates the profiler that showAd and
 * requestAd use.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CARewardedVideo : AdNetwork
{	

	#region SDK specific methods
    public override IEnumerator initialize(string gameObjectName,string uniqueDeviceID , bool userConsent){
		myProfiler = new CodeProfiler();
		myProfiler.Start(this.GetType().Name, "initialize", string.Empty);

		if(!CAWrapper.sdkInitialized){
			CAWrapper.init(adIDs[CAConstants.ADAPP_ID], gameObjectName,uniqueDeviceID , userConsent);
		}
		yield return "success";
	}

	public override bool showAd()
	{
		myProfiler.Start(this.GetType().Name, "showAd", string.Empty);
		// Shows for the shownForPlaceholder field rather than a parameter, so that field must
		// already name the placeholder wanted.
		return CAWrapper.showRewardedVideo((int)shownForPlaceholder);
	}
	
	public override bool isAdAvailable(PlaceholderName placeholder=PlaceholderName.None)
	{
		return CAWrapper.isRewardedVideoAvailable((int)placeholder);
	}

	public override void requestAd(PlaceholderName placeholder=PlaceholderName.None)
	{
		// The running check keeps repeated requests from restarting a timing already in progress.
		if (!myProfiler.IsRunning()){
			myProfiler.Start(this.GetType().Name, "requestAd", string.Empty);
		}
		CAWrapper.requestRewardedVideo((int)placeholder);
		isAdLoaded = RequestState.Requested;
	}

	public override void setUserConsent(bool userConsent)
	{
			
	}
}
#endregion

/*
 * Holds the lookup request state for one placement, with a separate state for interstitial and
 * rewarded requests; both start as Idle.
 */
using UnityEngine;

public class RTBScene
{
    public PlaceholderName placeholderName;

    public RequestState interstitialLoadState = RequestState.Idle;
    public RequestState rewardedLoadState = RequestState.Idle;  

	public RTBScene (PlaceholderName placeholderName) {
		this.placeholderName = placeholderName;
	}

	/// <summary>
	/// Any format other than INTERSTITIAL reads the rewarded state.
	/// </summary>
	public RequestState getSceneState(AdFormat requestedAdType) {
		if (requestedAdType == AdFormat.INTERSTITIAL) {
			return this.interstitialLoadState;
		} else {
			return this.rewardedLoadState;
		}

	}
}

/*
 * One scene's ad setup: its placeholder name plus mediation settings for interstitials, rewarded
 * video, native ads and banners.
 */
using System;
using UnityEngine;

[Serializable]
public class CAScene{
	public PlaceholderName placeholderName;
	/// <summary>
	/// Private without SerializeField, so Unity neither saves nor shows it; it exists only at
	/// runtime.
	/// </summary>
	private bool isSessionStart;

	public CAInterstitialMediationDetails interstitialAndVideoDetails;

	public CARewardedVideoMediationDetails rewardedVideoDetails;
	
	public CANativeMediationDetails nativeDetails;

	public CABannerMediationDetails bannerDetails;

	public bool IsSessionStart{
		get {
			return isSessionStart;
		}
		set {
			isSessionStart = value;
		}
	}
}

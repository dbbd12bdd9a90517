/*
 * Enums giving banner ad networks and ad formats fixed integer codes, NONE being -1.
 */
using UnityEngine;

public enum AdNetworkNameBanner
{
		NONE = -1,
		ADMOBBANNER = 28,
		APPLOVINBANNER = 42,
		FACEBOOKBANNER = 43,
}

public enum AdFormat
{
		INTERSTITIAL = 1,
		VIDEO = 2,
		REWARDED = 3,
		BANNER = 4,
		POPUP = 5,
		OFFERWALL = 6,
		NATIVE = 7,
}

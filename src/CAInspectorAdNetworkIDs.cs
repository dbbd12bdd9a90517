/*
 * Holds app keys and unit IDs as plain public strings in three parallel blocks, the gp, am and as
 * blocks, each naming the same networks in the same order. Nothing in the class reads or checks
 * the values; it only carries them, and Unity stores and edits them through the inspector of
 * whatever serialized object owns a field of this type.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these public strings with an owning object and show them as a
/// nested group; saved values are matched by field name, so renaming a field drops the value
/// already entered under the old name.
/// </summary>
[Serializable]
public class CAInspectorAdNetworkIDs {
	/// <summary>
	/// Header only draws a caption above the next field in the inspector; it has no effect on the
	/// data or on code that reads it.
	/// </summary>
	[Header("Google Play: Ad Keys")]
	public string	gpConsoliadsAppKey;

	public string	gpChartboostAppID;
	public string	gpChartboostAppSignature;

	public string	gpAdmobAppID;
	public string	gpAdmobBannerAdUnitID;
	public string	gpAdmobInterstitialAdUnitID;
	public string	gpAdmobRewardedVideoAdUnitID;
	public string	gpAdmobNativeAdUnitID;

	public string	gpLeadboltAppKey;

	public string	gpHeyzapID;

	public string	gpRevmobMediaID;

	public string	gpUnityadsAppID;

	public string	gpAdcolonyAppID;
	public string	gpAdcolonyInterstitialZoneID;
	public string	gpAdcolonyRewardedZoneID;

	public string	gpSupersonicAppKey;

	public string	gpApplovinID;

	public string	gpVungleID;

	public string	gpTapJoyID;
	public string 	gpTapJoyPlacement;

	public string	gpMobVistaAppID;
	public string	gpMobVistaAppKey;
	public string	gpMobVistaInterstitialID;
	public string	gpMobVistaVideoID;

	public string	gpFacebookBannerId;
	public string	gpFacebookInterstitialUnitId;
	public string	gpFacebookRewardedUnitId;
	public string	gpFacebookNativeId;

	public string	gpStartappDeveloperId;
	public string	gpStartappApplicationId;

	public string	gpKidozPubId;
	public string	gpKidozSecToken;

	public string	gpMopubIntesrstialAdUnit;
	public string	gpMopubRewardedAdUnit;

	public string	gpVunglePlacementName;

	/// <summary>
	/// Second block, with the same fields in the same order as the gp block under the am prefix; a
	/// key added to one block needs a matching field in the other two for the blocks to stay
	/// parallel.
	/// </summary>
	[Header("Amazon Ad Keys")]
	public string	amConsoliadsAppKey;
	
	public string	amChartboostAppID;
	public string	amChartboostAppSignature;

	public string	amAdmobAppID;
	public string	amAdmobBannerAdUnitID;
	public string	amAdmobInterstitialAdUnitID;
	public string	amAdmobRewardedVideoAdUnitID;
	public string	amAdmobNativeAdUnitID;

	public string	amLeadboltAppKey;

	public string	amHeyzapID;

	public string	amRevmobMediaID;

	public string	amUnityadsAppID;

	public string	amAdcolonyAppID;
	public string	amAdcolonyInterstitialZoneID;
	public string	amAdcolonyRewardedZoneID;

	public string	amSupersonicAppKey;

	public string	amApplovinID;

	public string	amVungleID;

	public string	amTapJoyID;
	public string	amTapJoyPlacement;

	public string	amMobVistaAppID;
	public string	amMobVistaAppKey;
	public string	amMobVistaInterstitialID;
	public string	amMobVistaVideoID;

	public string	amFacebookBannerId;
	public string	amFacebookInterstitialUnitId;
	public string	amFacebookRewardedUnitId;
	public string	amFacebookNativeId;

	public string	amStartappDeveloperId;
	public string	amStartappApplicationId;

	public string	amKidozPubId;
	public string	amKidozSecToken;

	public string	amMopubIntesrstialAdUnit;
	public string	amMopubRewardedAdUnit;

	public string	amVunglePlacementName;

	/// <summary>
	/// Third block, again the same field list, under the as prefix and its own inspector caption.
	/// </summary>
	[Header("App Store: Ad Keys")]
	public string	asConsoliadsAppKey;
	
	public string	asChartboostAppID;
	public string	asChartboostAppSignature;

	public string	asAdmobAppID;
	public string	asAdmobBannerAdUnitID;
	public string	asAdmobInterstitialAdUnitID;
	public string	asAdmobRewardedVideoAdUnitID;
	public string	asAdmobNativeAdUnitID;

	public string	asLeadboltAppKey;

	public string	asHeyzapID;

	public string	asRevmobMediaID;

	public string	asUnityadsAppID;

	public string	asAdcolonyAppID;
	public string	asAdcolonyInterstitialZoneID;
	public string	asAdcolonyRewardedZoneID;

	public string	asSupersonicAppKey;

	public string	asApplovinID;

	public string	asVungleID;

	public string	asTapJoyID;
	public string	asTapJoyPlacement;

	public string	asMobVistaAppID;
	public string	asMobVistaAppKey;
	public string	asMobVistaInterstitialID;
	public string	asMobVistaVideoID;

	public string	asFacebookBannerId;
	public string	asFacebookInterstitialUnitId;
	public string	asFacebookRewardedUnitId;
	public string	asFacebookNativeId;

	public string	asStartappDeveloperId;
	public string	asStartappApplicationId;

	public string	asKidozPubId;
	public string	asKidozSecToken;

	public string	asMopubIntesrstialAdUnit;
	public string	asMopubRewardedAdUnit;

	public string	asVunglePlacementName;

}

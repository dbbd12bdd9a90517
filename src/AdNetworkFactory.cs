using System.Collections.Generic;

/// <summary>
/// Builds the adapters with their ids. setupAdNetworkIDs must run before any instance is made.
/// </summary>
public class AdNetworkFactory {

	// For each network with an adapter class, its CAInspectorAdNetworkIDs field names without their
	// store prefix, for appID, adUnitID, appKey and extraID_1 in that order; "" leaves the id empty.
	private Dictionary<AdNetworkName, string[]> idFields = new Dictionary<AdNetworkName, string[]> {
		{ AdNetworkName.CONSOLIADS, new string[] { "ConsoliadsAppKey", "", "ConsoliadsAppKey", "" } },
		{ AdNetworkName.CONSOLIADSREWARDEDVIDEO, new string[] { "ConsoliadsAppKey", "", "ConsoliadsAppKey", "" } },
		{ AdNetworkName.ADMOBINTERSTITIAL, new string[] { "AdmobAppID", "AdmobInterstitialAdUnitID", "", "" } },
		{ AdNetworkName.ADMOBREWARDEDVIDEO, new string[] { "AdmobAppID", "AdmobRewardedVideoAdUnitID", "", "" } },
		{ AdNetworkName.ADMOBBANNER, new string[] { "AdmobAppID", "AdmobBannerAdUnitID", "", "" } },
		{ AdNetworkName.ADMOBNATIVEAD, new string[] { "AdmobAppID", "AdmobNativeAdUnitID", "", "" } },
		{ AdNetworkName.FACEBOOKINTERSTITIAL, new string[] { "", "FacebookInterstitialUnitId", "", "" } },
		{ AdNetworkName.FACEBOOKREWARDEDVIDEO, new string[] { "", "FacebookRewardedUnitId", "", "" } },
		{ AdNetworkName.FACEBOOKBANNER, new string[] { "", "FacebookBannerId", "", "" } },
		{ AdNetworkName.FACEBOOKNATIVE, new string[] { "", "FacebookNativeId", "", "" } },
	};

	private static readonly string[] storePrefixes = { "gp", "am", "as" };

	private Dictionary<AdNetworkName, Dictionary<string, string>> adNetworkIDs = new Dictionary<AdNetworkName, Dictionary<string, string>> ();

	/// <summary>
	/// Reads each network's ids from ConsoliAds' inspector ids, in the block of its store platform.
	/// </summary>
	public void setupAdNetworkIDs () {
		CAInspectorAdNetworkIDs inspectorIDs = ConsoliAds.Instance.adNetworkIDs;
		string prefix = storePrefixes[(int)ConsoliAds.Instance.platform];
		string[] keys = { CAConstants.ADAPP_ID, CAConstants.ADUNIT_ID, CAConstants.ADAPP_KEY, CAConstants.EXTRA_ID_1 };

		foreach (KeyValuePair<AdNetworkName, string[]> entry in idFields) {
			Dictionary<string, string> ids = new Dictionary<string, string> ();
			for (int i = 0; i < keys.Length; i++) {
				ids[keys[i]] = entry.Value[i] == "" ? "" : (string)typeof(CAInspectorAdNetworkIDs).GetField (prefix + entry.Value[i]).GetValue (inspectorIDs);
			}
			adNetworkIDs[entry.Key] = ids;
		}
	}

	/// <summary>
	/// Interstitial and rewarded adapters; null for a network with no adapter class.
	/// </summary>
	public AdNetwork getAdNetworkInstance (AdNetworkName networkName) {
		switch (networkName) {
		case AdNetworkName.ADMOBINTERSTITIAL:
			return setup (new CAAdmobInterstitial (), networkName, AdFormat.INTERSTITIAL, true);
		case AdNetworkName.ADMOBREWARDEDVIDEO:
			return setup (new CAAdmobRewardedVideo (), networkName, AdFormat.REWARDED, true);
		case AdNetworkName.FACEBOOKINTERSTITIAL:
			return setup (new CAFacebookInterstitial (), networkName, AdFormat.INTERSTITIAL, true);
		case AdNetworkName.FACEBOOKREWARDEDVIDEO:
			return setup (new CAFacebookRewardedVideo (), networkName, AdFormat.REWARDED, true);
		case AdNetworkName.CONSOLIADS:
			return setup (new CAInterstitial (), networkName, AdFormat.INTERSTITIAL, false, true);
		case AdNetworkName.CONSOLIADSREWARDEDVIDEO:
			return setup (new CARewardedVideo (), networkName, AdFormat.REWARDED, false, true);
		}
		return null;
	}

	public AdNetwork getBannerInstance (AdNetworkName networkName) {
		switch (networkName) {
		case AdNetworkName.ADMOBBANNER:
			return setup (new CAAdmobBannerAd (), networkName, AdFormat.BANNER, false);
		case AdNetworkName.FACEBOOKBANNER:
			return setup (new CAFacebookBannerAd (), networkName, AdFormat.BANNER, false);
		}
		return null;
	}

	public AdNetwork getNativeAdInstance (AdNetworkName networkName) {
		switch (networkName) {
		case AdNetworkName.ADMOBNATIVEAD:
			return setup (new CAAdmobNative (), networkName, AdFormat.NATIVE, false);
		}
		return null;
	}

	/// <summary>
	/// hasRequestCallback is set for adapters that report their loads, so a show waits for one;
	/// hasInitializeCallback for those that ask for their first ad when their SDK answers init.
	/// </summary>
	private AdNetwork setup (AdNetwork adNetwork, AdNetworkName networkName, AdFormat format, bool hasRequestCallback, bool hasInitializeCallback = false) {
		adNetwork.networkName = networkName;
		adNetwork.format = format;
		adNetwork.adIDs = adNetworkIDs[networkName];
		adNetwork.hasRequestCallback = hasRequestCallback;
		adNetwork.hasInitializeCallback = hasInitializeCallback;
		return adNetwork;
	}
}

// Scene "GamePlay", its services: the ad layer with its placeholders and networks, consent, billing, sign-in, the
// ad server's network layer and the ad test panel.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public static partial class Scenes
{
	/// <summary>The ad server's address: the one that the proxy setting names, as README's start command gives it.</summary>
	static string ServerUrl ()
	{
		string proxy = Environment.GetEnvironmentVariable ("http_proxy");
		return (string.IsNullOrEmpty (proxy) ? "http://127.0.0.1:8085" : proxy.TrimEnd ('/')) + "/";
	}

	/// <summary>The ad layer, consent, billing, sign-in and the ad server's network layer, kept across loads; the ad test panel.</summary>
	static GameObject BuildServices ()
	{
		// ConsoliAds.initialize passes this object's name to the mediation manager as
		// gameObject.name, and the object is what BuildServices returns.
		GameObject ads = Obj ("ConsoliAds", null, false);
		var ca = ads.AddComponent<ConsoliAds> ();
		ca.bundleIdentifier = Program.PackageId;
		// GooglePlay is 0, so AdNetworkFactory reads the ids from the fields starting with gp,
		// which are the only ones filled below.
		ca.platform = StorePlatform.GooglePlay;
		// With Priority, ConsoliAds.initialize builds a PriorityMediationManager.
		ca.showAdMechanism = ConsoliAdsShowAdMechanism.Priority;
		ca.rateUsURL = "https://play.google.com/store/apps/details?id=" + Program.PackageId;
		ca.supportEmail = "support@exampledevhouse.example";
		ca.moreFunURL = "https://play.google.com/store/apps/developer?id=ExampleDevHouse";
		ca.adNetworkIDs = new CAInspectorAdNetworkIDs {
			gpAdmobAppID = "admob-app", gpAdmobBannerAdUnitID = "admob-banner", gpAdmobInterstitialAdUnitID = "admob-interstitial",
			gpAdmobRewardedVideoAdUnitID = "admob-rewarded", gpAdmobNativeAdUnitID = "admob-native",
			gpFacebookBannerId = "fb-banner", gpFacebookInterstitialUnitId = "fb-interstitial", gpFacebookRewardedUnitId = "fb-rewarded",
			gpFacebookNativeId = "fb-native", gpConsoliadsAppKey = "consoli-app",
		};
		// The interstitial list for every placeholder except Pause.
		var both = new[] { AdNetworkNameInterstitial.ADMOBINTERSTITIAL, AdNetworkNameInterstitial.FACEBOOKINTERSTITIAL };
		// Pause's interstitial list, the only one that also holds CONSOLIADS, and holds it first.
		var own = new[] { AdNetworkNameInterstitial.CONSOLIADS, AdNetworkNameInterstitial.ADMOBINTERSTITIAL, AdNetworkNameInterstitial.FACEBOOKINTERSTITIAL };
		var videos = new[] { AdNetworkNameRewardedVideo.CONSOLIADSREWARDEDVIDEO, AdNetworkNameRewardedVideo.ADMOBREWARDEDVIDEO, AdNetworkNameRewardedVideo.FACEBOOKREWARDEDVIDEO };
		// Enum.GetValues sorts by unsigned value, so None (-1) comes last, and the filter drops
		// it; that leaves Default to LevelSelection in order, so each scene's array index equals
		// its placeholder value, for example scenes[3] is Pause.
		ca.scenes = Enum.GetValues (typeof (PlaceholderName)).Cast<PlaceholderName> ().Where (p => p >= 0).Select (p => new CAScene {
			placeholderName = p,
			interstitialAndVideoDetails = new CAInterstitialMediationDetails { networkList = p == PlaceholderName.Pause ? own : both },
			rewardedVideoDetails = new CARewardedVideoMediationDetails { networkList = videos },
			nativeDetails = new CANativeMediationDetails (),
			bannerDetails = new CABannerMediationDetails { enabled = true, adType = AdNetworkNameBanner.ADMOBBANNER, position = BannerPosition.Top },
		}).ToArray ();

		Obj ("Consent").AddComponent<GDPRConsent> ();
		var iap = Obj ("InAppPurchases").AddComponent<PELDERIXInAppPurchases> ();
		// Each short id gets the shared package prefix, so "remove_ads" becomes the prefix
		// followed by ".remove_ads"; all seven are non-consumable.
		iap.SKUS = new[] { "remove_ads", "double_time", "double_stamina", "double_health", "unlock_everything", "unlock_all_levels", "unlock_all_robots" }
			.Select (id => new SKU { ID = "com.pelderix.grand.city.rescue.flyingrobot." + id, productType = ProductType.NonConsumable }).ToList ();
		Obj ("GameCenter").AddComponent<GoogleGameCenter> ();
		// ServerConfig.sendMediationStats finds this object with FindObjectOfType and sends
		// nothing without it.
		Obj ("NetworkLayer").AddComponent<NetworkLayer> ().serverUrl = ServerUrl ();
		var adTest = Obj ("AdTest").AddComponent<exampleScript> ();
		// The native ad panel is a child of the ad test object, built inactive.
		adTest.facebookNativeAdPanel = Obj ("NativeAd", adTest.gameObject, false);
		return ads;
	}
}

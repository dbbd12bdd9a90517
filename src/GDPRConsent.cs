/*
 * Runs the ad-consent flow once per app session. The first Start picks a publisher ID and
 * privacy-policy link by matching substrings of the application identifier, then hands them, with
 * the test flag and device hash, to a native Android consent class and asks it to check the user's
 * consent. callbackFromConsent turns the answer into an ads initialization with or without
 * consent, and starts GameAnalytics only on consent. When ConsoliAds reports successful
 * initialization, onConsoliAdsInitialization preloads rewarded slot 4.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GDPRConsent : MonoBehaviour {

	string publisherID;
	string privalyLink;
	public bool testMode = false;
	public string deviceHash;

	string appPackage;
	/// <summary>
	/// Static so that copies of this component in later scenes skip configuration. It is set false
	/// only after configureConsent returns, so an exception thrown there leaves it true.
	/// </summary>
	static bool firstRunOnly = true;

	string fullClassName = "nativ.com.nativeconsentlibrary.NativeConsent";

	// Use this for initialization
	public void Start () {
		if (firstRunOnly) {
			configureConsent ();
			firstRunOnly = false;
			// The handler is attached only when the event has no subscribers, which keeps repeated
			// setup from adding it twice.
			if(ConsoliAds.isonConsoliAdsInitializationSuccessNull())
				ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliAdsInitialization;

			DontDestroyOnLoad(this);
		}
	}

	void OnDestroy(){
		ConsoliAds.onConsoliAdsInitializationSuccess -= onConsoliAdsInitialization;
	}


	public void onConsoliAdsInitialization(){

		ConsoliAds.Instance.LoadRewarded (4);//4 is the index of xtra Rewarded

		Debug.Log("RewardedVideo:: Call sent to load in Utills");
	}

	private void configureConsent(){
		appPackage = Application.identifier;

		// Branches are tested top to bottom and the first matching identifier substring wins. An
		// identifier that matches none leaves both fields null.
		if (appPackage.Contains ("com.pelderix") || appPackage.Contains ("com.selrobex") || appPackage.Contains("com.sniper.deer")) {
			privalyLink = "http://studio-a.example/privacy";
			publisherID = "pub-PUBLISHER_ID_1";
		} else if (appPackage.Contains ("com.tgp")) {
			privalyLink = "http://studio-b.example/privacy/";
			publisherID = "pub-PUBLISHER_ID_2";
		} else if (appPackage.Contains ("com.ids")) {
			privalyLink = "http://studio-c.example/privacy/";
			publisherID = "pub-PUBLISHER_ID_2";
		} else if (appPackage.Contains ("com.tls") || appPackage.Contains ("com.melrovik")) {
			privalyLink = "http://studio-d.example/privacy/";
			publisherID = "pub-PUBLISHER_ID_2";
		} else if (appPackage.Contains ("com.bag")) {
			privalyLink = "http://studio-e.example/privacy-policy.html";
			publisherID = "pub";
		} else if (appPackage.Contains ("com.vg") || appPackage.Contains ("com.lannezo") || appPackage.Contains ("com.vital")) {
			privalyLink = "http://studio-f.example/privacy-policy/";
			publisherID = "pub-PUBLISHER_ID_2";
		} else if (appPackage.Contains ("com.nag")) {
			privalyLink = "http://studio-g.example/privacy-policy/";
			publisherID = "pub-PUBLISHER_ID_3";
		} else if(appPackage.Contains("com.ixvorio")){
			privalyLink = "http://studio-h.example/privacy/";
			publisherID = "pub-PUBLISHER_ID_4";
		} else if(appPackage.Contains("com.play.io")){
			privalyLink = "http://studio-i.example/privacy-policy/";
			publisherID = "pub-PUBLISHER_ID_5";
		} else if(appPackage.Contains("com.wpl")){
			privalyLink = "http://www.studio-j.example/privacypolicy.html";
			publisherID = "pub-PUBLISHER_ID_6";
		}

		// Throwing here ends Start before the native consent check is started, so no consent
		// callback and no ads initialization follow.
		if (publisherID == null  || privalyLink==null) {
			throw new System.Exception ("Privacy Policy or Publisher ID is NULL. No Ads will be Served. Please Fix.");
		}

		log ("Privacy Policy Link: " + privalyLink);

		// Any exception raised while reaching the native class is logged rather than rethrown, so
		// Start still finishes.
		try {
			AndroidJavaClass NativeClass = new AndroidJavaClass(fullClassName);
			if (NativeClass != null)
			{

				NativeClass.CallStatic("setPubID_policyLink", publisherID,privalyLink,testMode,deviceHash);//Calling Static Method
				NativeClass.CallStatic("CheckUserConsent");
			}
		}catch (System.Exception e) {
			log ("Error in Unity: " + e.ToString ());
		}
	}
		

	/// <summary>
	/// Only the exact, case-sensitive string "true" counts as consent. "True", "false" or any other
	/// text initializes ads without consent and skips analytics, and a null value throws on Equals.
	/// </summary>
	void callbackFromConsent(string consentStatus){
		log ("Consent Callback is Here with Value " + consentStatus);
		if (consentStatus.Equals ("true")) {
			ConsoliAds.Instance.initialize (true);
			GameAnalytics.Initialize ();
			log ("Status is True");
		} else {
			ConsoliAds.Instance.initialize (false);
			log ("Status is False");
		}
	}

	void log(string msg){
		Debug.Log ("NativeConsentMSG: " + msg);
	}
}

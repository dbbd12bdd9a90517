/*
 * Wraps ad, rating and feedback actions behind static calls. These go to the ConsoliAds singleton,
 * and for the exit dialog and toasts to a native Android class through AndroidJavaClass. Every
 * interstitial and banner path first asks areAdsRemoved, which combines a PlayerPrefs flag written
 * by removeAds with the SDK's own hide state, so later show calls are suppressed only after
 * removeAds has run. The class keeps no state of its own beyond its two class-name strings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConsoliPELDERIXUtills{

	static string fullClassName = "com.pelderix.consoligssutils.Utills";
	static string mainActivityClassName = "com.unity3d.player.UnityPlayerNativeActivity";

	public static void showExitAd(){
		AndroidJavaClass NativeClass = new AndroidJavaClass(fullClassName);
		if (NativeClass != null)
		{
			NativeClass.CallStatic("showExitDialog");//Calling Static Method
			NativeClass.Dispose();
		}
		// After the native exit dialog is requested, the interstitial at index 0 still goes
		// through showAd, so the ad-removal check applies to it too.
		showAd (0);
	}


	public static void removeAds(){
		PlayerPrefs.SetInt (MyPlayerPrefs.removeAds, 1);
		ConsoliAds.Instance.hideAllAds ();
		ConsoliAds.Instance.HideBanner ();
	}


	/// <summary>
	/// Returns false whenever the ConsoliAds instance is missing, even if the stored flag is 1,
	/// because the null check returns before the flag is used.
	/// </summary>
	public static bool areAdsRemoved(){
		int purchased = PlayerPrefs.GetInt (MyPlayerPrefs.removeAds, 0);

		if(ConsoliAds.Instance == null){
			Debug.Log ("Consoli Instance is Null in RemoveAds Check.");
			return false;
		}

		if (purchased == 1 || ConsoliAds.Instance.isHideAd () ) {
			Debug.Log ("Ads are Hidden");
			return true;
		} else {
			Debug.Log ("Ads are NOT Hidden");
			return false;
		}

	}

	/// <summary>
	/// Index 1 is refused before the removal check: showAd(1) only logs, while showAd(2) reaches
	/// ShowInterstitial(2) when ads are not removed.
	/// </summary>
	public static void showAd(int index){
		
		if (index == 1) {
			Debug.Log ("Interestitial Cannot be Shown on MainMenu.");
			return;
		}
		if (!areAdsRemoved ()) {
			ConsoliAds.Instance.ShowInterstitial (index);
		} else {
			Debug.Log ("Ads Are Removed. No Ads will be Shown.");
		}
	}

	public static void showBanner(){
		if (!areAdsRemoved ()) {
			ConsoliAds.Instance.ShowBanner (0);
		} else {
			Debug.Log ("Ads Are Removed. Banner Ad will be Shown.");
		}
	} 

	public static void hideBanner(){
		Debug.Log ("Hiding Banner in Utils.");
		ConsoliAds.Instance.HideBanner ();
	}	

	/// <summary>
	/// Uses rewarded placement 4. When none is ready, it asks the SDK to load one for the next
	/// attempt and shows a native toast instead of waiting.
	/// </summary>
	public static void showRewardedVideo(){
		Debug.Log ("Rewarded Button Clicked... showRewardedVideo");
		if (ConsoliAds.Instance.IsRewardedVideoAvailable (4)) {
			Debug.Log ("Rewarded Button Clicked... IsRewardedVideoAvailable 4");
			ConsoliAds.Instance.ShowRewardedVideo (4);
		} else {
			ConsoliAds.Instance.LoadRewarded (4);
			Debug.Log ("Rewarded Button Clicked... NotRewardedVideoAvailable 4");

			AndroidJavaClass NativeClass = new AndroidJavaClass(fullClassName);
			if (NativeClass != null)
			{
				NativeClass.CallStatic("showToast","No Video is Availble, Please Try Later.");//Calling Static Method
				NativeClass.Dispose();
			}
		}
	}

	public static void openRateApp(){
		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
	}

	public static void sendFeedbackEmail(){
		string email = ConsoliAds.Instance.SupportEmail ();
		string subject = "Please Type Your Feedback Below";
		string body = "Issues With: " + Application.productName + " Platform: " + Application.platform;
		subject = MyEscapeURL (subject);
		body = MyEscapeURL (body);
		Application.OpenURL ("mailto:" + email + "?subject=" + subject +"&body=" + body);
	}

	public static string MyEscapeURL (string url)
	{
		return WWW.EscapeURL (url).Replace ("+", "%20");
	}

	public static void log(string msg){
		Debug.Log (msg);
	}
		
}

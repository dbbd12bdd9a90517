/*
 * Sample scene component whose public methods forward UI actions to ConsoliPELDERIXUtills,
 * PELDERIXInAppPurchases, CustomAnalytics and scene loading. Because it implements
 * IGSSInAppPurchases and passes itself to PurchaseItem, it receives the purchase result. It
 * listens for ConsoliAds rewarded-video completion from Start until OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases {

	bool purchaseSuccess = false;
	public GameObject facebookNativeAdPanel;

	// Use this for initialization
	void Start () {
		// Subscribing here and unsubscribing in OnDestroy stops the static event from calling a
		// destroyed component.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
	}

	void OnDestroy () {
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
	}

	public void purchaseIAppItem(){
		PELDERIXInAppPurchases.PurchaseItem("com.pelderix.fighter.captain.flyingrobot.games.double_health", this);
	}

	public void showBanner(){
		Debug.Log ("Showing Banner.");
		ConsoliPELDERIXUtills.showBanner ();
	}

	public void hideBanner(){
		Debug.Log ("Hiding Banner.");
		ConsoliPELDERIXUtills.hideBanner ();
	}

	public void showExitAd(){
		ConsoliPELDERIXUtills.showExitAd ();
	}
		
	public void showRewardedVideo(){
		ConsoliPELDERIXUtills.showRewardedVideo ();
		Debug.Log ("Rewarded Button Clicked...");
	}

	public void showPauseAd(){
		ConsoliPELDERIXUtills.showAd (3);
	}

	public void showGamePlayAd(){
		ConsoliPELDERIXUtills.showAd (2);
	}

	/// <summary>
	/// showAd refuses index 1, so this only logs and no main-menu interstitial appears.
	/// </summary>
	public void showMainMenu(){
		ConsoliPELDERIXUtills.showAd (1);
	}

	public void logEvent(){
		CustomAnalytics.logLevelCompleted ("Level", "1");
		CustomAnalytics.logLevelFailed ("Level", "1");
		CustomAnalytics.logLevelStarted ("Level", "1");
		CustomAnalytics.logDesignEvent ("UserOpenedStore");
		CustomAnalytics.logLevelStarted ("Mode1", "Level", "1");
	}

	public void sendFeedbackEmail(){
		ConsoliPELDERIXUtills.sendFeedbackEmail ();
	}

	public void rateApp(){
		ConsoliPELDERIXUtills.openRateApp ();
	}

	public void showLevelSelectionAd(){
		ConsoliPELDERIXUtills.showAd (5);
	}

	public void PurchaseSuccessful(string sku){
		purchaseSuccess = true;
		Debug.Log ("Purchase Success with SKU::"+sku);
	}

	public void PurchaseFailed(string sku){
		Debug.Log ("Purchase Cancelled with SKU::"+sku);
	}

	public void onRewardedVideoAdCompleted(){
		Debug.Log ("Rewarded Video Ad Shown...User shall be reawarded Here.");
	}

	public void signinSuccess(){
		Debug.Log ("Google Game Center SIgned in Success Client.");
	}

	public void signinFail(){
		Debug.Log ("Google Game Center SIgned in FAIL Client.");
	}
		

	public void LoadNativeScene(){
		SceneManager.LoadScene (1);//Native Scene will be loaded up..
	}

	public void backToMenu(){
		SceneManager.LoadScene (0);//MainMenu Scene Index is 0
	}
		
	public void showNativeAd(){

		// The panel is assigned in the inspector; when it is missing, this only logs instead of
		// throwing.
		if (facebookNativeAdPanel != null) {
			facebookNativeAdPanel.SetActive (true);
		} else {
			Debug.Log ("Facebook Native : Panel is Null.");
		}

	}

}

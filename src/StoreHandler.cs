/*
 * Runs the in-app purchase screen. A button passes a product suffix, which is joined to a fixed
 * prefix and sent to the purchase system with this object as the callback receiver. When a success
 * comes back with a full product ID, the matching branch hides that item's buttons, writes its
 * flag to PlayerPrefs and logs an analytics event. OnEnable hides the buttons of items whose flags
 * are already stored, so the screen reflects earlier purchases each time it is shown. The
 * unlock-everything branch also updates level and robot state through two static handler
 * instances.
 */
using UnityEngine;

public class StoreHandler : MonoBehaviour , IGSSInAppPurchases {
		public GameObject removeAdsButton;
		public GameObject doubleTimeButton;
		public GameObject doubleStaminaButton;
		public GameObject doubleHealthButton;
		public GameObject unlockallrobots;
		public GameObject unlockallrobots2;
		public GameObject unlocklevels;
		public GameObject unlocklevels2;
		public GameObject unlockeverything;
		public GameObject doubleTimeButtonLevelFail;
		public GameObject doubleHealthButtonLevelFail;


		/// <summary>
		/// Each full product ID is prefix plus a suffix. PurchaseSuccessful matches these exact
		/// strings, so they must stay in step with the suffixes the buttons pass to InAppClicked.
		/// </summary>
		string removeAds = "com.pelderix.grand.city.rescue.flyingrobot.remove_ads";
		string doubleTime = "com.pelderix.grand.city.rescue.flyingrobot.double_time";	
		string doubleStamina = "com.pelderix.grand.city.rescue.flyingrobot.double_stamina";	
		string doubleHealth = "com.pelderix.grand.city.rescue.flyingrobot.double_health";	
		string Unlockeverything="com.pelderix.grand.city.rescue.flyingrobot.unlock_everything";    
		string unlockAllLevels = "com.pelderix.grand.city.rescue.flyingrobot.unlock_all_levels";



		string prefix ="com.pelderix.grand.city.rescue.flyingrobot.";



		void OnEnable () {
				HideButtons();


	   }

	/// <summary>
	/// Builds the product ID by concatenation; for example, postfix "double_time" gives the same
	/// string as doubleTime, so a success for it reaches that branch. The handler passes itself as
	/// the IGSSInAppPurchases receiver for the result.
	/// </summary>
	public void InAppClicked(string postfix)
	{
		SoundManager.instance.PlayButtonClickSound ();
		string productID = prefix + postfix;
		Debug.Log("Going to Purchase " + productID);
		PELDERIXInAppPurchases.PurchaseItem (productID, this);

	}

	/// <summary>
	/// Receives the full product ID. Comparison is exact and case-sensitive, an ID that matches no
	/// branch does nothing, and a null id throws at the first Equals.
	/// </summary>
	public void PurchaseSuccessful(string id)
	{
	    if(id.Equals(removeAds))
		{
			
			removeAdsButton.SetActive (false);
						ConsoliPELDERIXUtills.removeAds();
						CustomAnalytics.logDesignEvent ("RemoveAds Purchased");
						Debug.Log("Remove Ads Purchased");
		}
		else if (id.Equals(doubleTime))
		{
			doubleTimeButton.SetActive (false);
			doubleTimeButtonLevelFail.SetActive(false);
			// Writing 1 makes HideButtons hide this button the next time the screen is enabled.
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleTime, 1);
			CustomAnalytics.logDesignEvent ("Double Time Purchased");
			Debug.Log("Double Time Purchased");
		}
		else if (id.Equals(doubleStamina))
		{
			doubleStaminaButton.SetActive (false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleStamina, 1);
			CustomAnalytics.logDesignEvent ("Double Stamina Purchased");
			Debug.Log("Double Stamina Purchased");
		}
		else if (id.Equals(doubleHealth))
		{
						doubleHealthButton.SetActive (false);
			doubleHealthButtonLevelFail.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleHealth, 1);
						CustomAnalytics.logDesignEvent ("Double Health Purchased");
						Debug.Log("Double Health Purchased");
		}
		else if (id.Equals(Unlockeverything))
		{

			// Bundles the single purchases: it repeats the remove-ads, double-time and
			// double-health steps, then unlocks the levels and the four robots and hides the
			// unlock buttons.
			unlockeverything.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.unlockeverything, 1);
			removeAdsButton.SetActive (false);
			ConsoliPELDERIXUtills.removeAds();
			CustomAnalytics.logDesignEvent ("Remove Ads Purchased");
			doubleTimeButton.SetActive (false);
			doubleTimeButtonLevelFail.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleTime, 1);
			CustomAnalytics.logDesignEvent ("Double Time Purchased");
			doubleHealthButton.SetActive (false);
			doubleHealthButtonLevelFail.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleHealth, 1);
			CustomAnalytics.logDesignEvent ("Double Health Purchased");
			doubleHealthButton.SetActive (false);
			doubleHealthButtonLevelFail.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleHealth, 1);
			CustomAnalytics.logDesignEvent ("Double Health Purchased");
						// Setting the count to TotalLevels marks every level unlocked.
						// LevelSelectionScript.instance must be set here, or this throws.
						PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
						LevelSelectionScript.instance.unlockLevels ();
						CustomAnalytics.logDesignEvent ("Unlock All Levels Purchased");
						// The four robot flags are written before SwitchButtons runs. Like the
						// level call above, that line needs its static instance to be set, or it
						// throws.
						PlayerPrefs.SetInt (MyPlayerPrefs.robot1, 1);
						PlayerPrefs.SetInt (MyPlayerPrefs.robot2, 1);
						PlayerPrefs.SetInt (MyPlayerPrefs.robot3, 1);
						PlayerPrefs.SetInt (MyPlayerPrefs.robot4, 1);
						RobotSelectionHandler.instance.SwitchButtons(RobotSelectionHandler.instance.currentRobot);
						CustomAnalytics.logDesignEvent ("Unlock All Levels Purchased");          
						unlockallrobots.SetActive(false);
						unlockallrobots2.SetActive(false);
						unlocklevels.SetActive(false);
						unlocklevels2.SetActive(false);

		}

	}

	public void PurchaseFailed(string id)
	{

	}



	/// <summary>
	/// A key that was never saved reads as the default 0, so on a fresh install these buttons stay
	/// visible; only a stored 1 hides one.
	/// </summary>
	void HideButtons()
	{
		if (PlayerPrefs.GetInt (MyPlayerPrefs.removeAds, 0) == 1) {
			removeAdsButton.SetActive (false);
		} 
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleTime, 0) == 1) {
			doubleTimeButton.SetActive (false);
		} 
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleStamina, 0) == 1) {
			doubleStaminaButton.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleHealth, 0) == 1) 
		{
			doubleHealthButton.SetActive (false);
		} 
		if (PlayerPrefs.GetInt (MyPlayerPrefs.unlockeverything, 0) == 1) 
		{
			unlockeverything.SetActive(false);
		} 

	}

	/// <summary>
	/// Plays the click sound, then loads the scene by the name GamePlay, so a scene with that name
	/// must be in the build's scene list.
	/// </summary>
	public void BackButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.LoadLevel ("GamePlay");
	}
				        

	




}

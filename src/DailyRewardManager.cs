/*
 * Grants a daily reward by adding up real elapsed time across sessions in PlayerPrefs. Awake loads
 * the saved timestamp and running TimeSpan and adds the time since that timestamp. Once the total
 * reaches a whole day, it resets the total, raises OnClaimReward a second later and saves.
 * SetDetails, which also runs on quit, adds the time since gameStartTime and stores both values. A
 * first launch also raises the reward.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DailyRewardManager : MonoBehaviour {

	DateTime currentDate;
	DateTime oldDate;
	#region delegate
	public delegate void ClaimReward();
	public static event ClaimReward OnClaimReward;
	#endregion

	void Awake () 
	{
		if(PlayerPrefs.GetInt (MyPlayerPrefs.playingForTheFirstTime, 0) == 0)
		{
			PlayerPrefs.SetInt (MyPlayerPrefs.playingForTheFirstTime, 1);
			StartCoroutine (ShowDailyAward());
		}

		// Static fields outlive scene reloads, so gameStartTime is first recorded once per app run; below, each
		// Awake moves it up to the time counted so far.
		if (!GameConstants.adjustTimer)
		{
			GameConstants.adjustTimer = true;
			GameConstants.gameStartTime = DateTime.Now.ToBinary();
		}

		currentDate = System.DateTime.Now;
		// With no saved timestamp the default is now, so the difference on a first run is about
		// zero.
		oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString", DateTime.Now.ToBinary().ToString())));
		TimeSpan differenceInDate = currentDate.Subtract(oldDate);
		GameConstants.difference = TimeSpan.Parse(PlayerPrefs.GetString("differnce",differenceInDate.ToString()));
		GameConstants.difference +=differenceInDate;
		GameConstants.gameStartTime = currentDate.ToBinary();
		Debug.Log ("Difference of Days: " + GameConstants.difference.Days);
		if(GameConstants.difference.Days > 0)
		{
			Debug.Log ("Claim Reward");
			CustomAnalytics.logDesignEvent (" Daily Reward Claimed ");
			// Subtracting the total from itself zeroes it, so the next reward needs another full
			// day.
			GameConstants.difference -= GameConstants.difference;
			StartCoroutine (ShowDailyAward());
			SetDetails();
		}
	}

	void SetDetails()
	{
		currentDate = System.DateTime.Now;
		oldDate = DateTime.FromBinary(GameConstants.gameStartTime);
		// gameStartTime was set to now in Awake, so this adds only the time spent in the current
		// session.
		GameConstants.difference +=currentDate.Subtract(oldDate);

		Debug.Log (GameConstants.difference.Days);

		PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetString("differnce",GameConstants.difference.ToString());
	}

	void OnApplicationQuit()
	{
		SetDetails ();
	}

	IEnumerator ShowDailyAward()
	{
		yield return new WaitForSeconds (1f);
		if (OnClaimReward != null) {
			OnClaimReward ();
		}
	}
}

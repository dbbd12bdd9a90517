/*
 * Callbacks for the daily award dialog. Claiming adds 50 to both the spendable coin count and the
 * lifetime total in PlayerPrefs, then hides the dialog; the other two play animation sounds.
 */
using UnityEngine;

public class DailyAwardHandler : MonoBehaviour {

	public void ClaimAwardClicked()
	{
		SoundManager.instance.PlayClaimRewardSound ();
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0) + 50);
		PlayerPrefs.SetInt (MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt
			(MyPlayerPrefs.totalCoinsEarned, 0) + 50);
		gameObject.SetActive (false);
	}

	public void playStampSound()
	{
		SoundManager.instance.PlayStampSound ();
	}

	public void playScrollSound()
	{
		SoundManager.instance.PlayScrollSound ();
	}
}

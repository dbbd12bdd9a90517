/*
 * Handles the three buttons of a rating prompt. Each one plays the click sound and hides the
 * prompt. Rating or declining for good stores 1 under the "RateUs" preference, and "not now"
 * stores nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsHandler : MonoBehaviour {

    public void RateUsClicked()
    {
		SoundManager.instance.PlayButtonClickSound ();
		PlayerPrefs.SetInt ("RateUs", 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.pelderix.grand.city.rescue.flyingrobot&hl=en");
        gameObject.SetActive(false);
    }

    public void NotNowClicked()
    {
		SoundManager.instance.PlayButtonClickSound ();
		gameObject.SetActive (false);
    }

    public void NeverClicked()
    {
		PlayerPrefs.SetInt ("RateUs", 1);
		SoundManager.instance.PlayButtonClickSound ();
		gameObject.SetActive (false);
    }
}

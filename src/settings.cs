/*
 * Settings screen that loads the stored music and sound levels into two sliders, passes slider
 * changes to the sound manager, and handles the rate-us and back buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class settings : MonoBehaviour {

		public Slider musicSlider;
		public Slider soundSlider;

		// Use this for initialization
		void Start () {
				musicSlider.value = SoundManager.instance.musicValue;
				soundSlider.value = SoundManager.instance.soundValue;
		}

		public void MusicSliderValueChanged()
		{
				SoundManager.instance.musicValueChanged (musicSlider.value);

		}

		public void SoundSliderValueChanged()
		{
				SoundManager.instance.soundValueChanged (soundSlider.value);
		}

		public void RateUsClicked()
		{
			SoundManager.instance.PlayButtonClickSound ();
			// The flag is saved before the store page opens, so it records the tap, not a finished
			// rating.
			PlayerPrefs.SetInt ("RateUs", 1);
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pelderix.grand.city.rescue.flyingrobot&hl=en");

		}
		public void BackButtonClicked()
		{
				SoundManager.instance.PlayButtonClickSound ();
						Application.LoadLevel ("GamePlay");
		}


}

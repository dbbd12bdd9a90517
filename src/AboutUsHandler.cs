/*
 * Button callbacks for an about screen. Each one first plays the shared click sound through
 * SoundManager's singleton. Then it either opens an external page with Application.OpenURL or, for
 * the back button, loads the GamePlay scene.
 */
using UnityEngine;

public class AboutUsHandler : MonoBehaviour {

	public void Fb ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.OpenURL("https://www.facebook.com/exampledevhouse");
	}

	public void Yt ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.OpenURL("https://www.youtube.com/user/exampledevhouse");
	}

	public void Gplus()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.OpenURL("https://plus.google.com/+ExampleDevHouseChannel");
	}
	
	public void Tw ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.OpenURL("https://twitter.com/ExampleDevHouse/");
	}

	public void BackButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.LoadLevel("GamePlay");
	}

	public void MoreAppsButton()
	{
		SoundManager.instance.PlayButtonClickSound ();
		// The more-apps address is asked of the ad SDK at click time rather than being fixed in
		// this class.
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}

	public void PrivacyPolicy()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Application.OpenURL("http://exampledevhouse.example/privacy-policy/");
	}
}

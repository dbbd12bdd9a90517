using UnityEngine;
using DG.Tweening;
public class PauseHandler : MonoBehaviour {
	public delegate void RestartButtonPressed();
	public static event RestartButtonPressed OnRestartPressed;
	public delegate void ShowControls(GameObject dialogueReference);
	public static event ShowControls ShowGameControls;
	public void ResumeClicked(){
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound();
		this.gameObject.SetActive(false);
		if (ShowGameControls != null) {
			ShowGameControls(this.gameObject);
		}

	}
	public void HomeClicked(){
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound();
		if (OnRestartPressed != null)
			OnRestartPressed ();
	}
	public void RestartClicked(){
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound();
		if (OnRestartPressed != null) {//events can only be called when someone is listening to it, so check whether an event has any object subscribed to it or not
			OnRestartPressed ();
		}
        
    }
}

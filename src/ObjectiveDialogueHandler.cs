/*
 * Shows the level objective text in a dialog. OK restores normal time scale and raises
 * ShowControls with this dialog, so listeners can hide it and bring back the controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogueHandler : MonoBehaviour {
	string objectiveText;
	public Text objectiveTextField;
	public delegate void ShowGamePlayControls(GameObject dialogueReference);
	public static event ShowGamePlayControls ShowControls;
	// Use this for initialization
	void Start () {
		SoundManager.instance.PlayDialogueBoxSound();
	}
	public void SetObjectiveText(string text){
		objectiveText = text;
		objectiveTextField.text = objectiveText;
	}
	public void OkButtonClicked(){
		SoundManager.instance.PlayButtonClickSound();
		// Sets the time scale back to 1 before the controls are shown again.
		Time.timeScale = 1;
		if (ShowControls != null) {
			ShowControls(this.gameObject);
		}

	}
}

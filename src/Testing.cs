/*
 * A button handler that does nothing but play the click sound.
 */
using UnityEngine;

public class Testing : MonoBehaviour {
				    
		public void ButtonClicked()
		{
				
			SoundManager.instance.PlayButtonClickSound ();
		}
}

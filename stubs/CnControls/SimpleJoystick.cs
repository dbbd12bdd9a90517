// Stands in for the CN Controls asset's SimpleJoystick: releasing it centres the "Horizontal" and "Vertical" axes.
using UnityEngine;

namespace CnControls {
	public class SimpleJoystick : MonoBehaviour {
		public void OnPointerUp ()
		{
			CnInputManager.SetAxis ("Horizontal", 0f);
			CnInputManager.SetAxis ("Vertical", 0f);
		}
	}
}

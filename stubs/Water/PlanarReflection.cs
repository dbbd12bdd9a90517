// Stands in for the water asset's PlanarReflection: the reflection a water tile asks for when drawn (nothing is drawn here).
using UnityEngine;

public class PlanarReflection : MonoBehaviour {
	public void WaterTileBeingRendered (Transform tr, Camera currentCam)
	{
	}
}

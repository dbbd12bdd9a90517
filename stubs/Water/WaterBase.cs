// Stands in for the water asset's WaterBase: the water material that tiles and the specular light use.
using UnityEngine;

public class WaterBase : MonoBehaviour {
	public Material sharedMaterial;

	public void WaterTileBeingRendered (Transform tr, Camera currentCam)
	{
	}
}

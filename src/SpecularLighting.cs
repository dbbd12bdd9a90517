/*
 * Runs in edit mode too. Each frame it copies the light's forward direction into the water
 * material's _WorldLightDir. It fetches the required WaterBase again whenever the cached reference
 * is missing, and does nothing without a light or material.
 */
using UnityEngine;

// This script drives the specular highlight for the water.

[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class SpecularLighting : MonoBehaviour {
	public Transform specularLight;
	private WaterBase waterBase;

	public void Start() {
		waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
	}

	public void Update() {
		if (!waterBase) {
			waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
		}
		
		if (specularLight && waterBase.sharedMaterial)
			waterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
	}
}

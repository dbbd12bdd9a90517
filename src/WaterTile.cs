/*
 * Links a water tile to the PlanarReflection and WaterBase on its parent, or on itself when it has
 * no parent, and keeps any references already assigned. Just before a camera renders the tile,
 * each component that was found is told which tile and camera are drawing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
	public WaterBase waterBase;
	
	public void Start() {
		
		AcquireComponents();
		
	}
	
	private void AcquireComponents() {
		
		if (!reflection) {
			
			if (transform.parent) {
				reflection = transform.parent.GetComponent<PlanarReflection>();
			}
			else {
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
		
		if (!waterBase) {
			
			if (transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			}
			else {
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}
	
	public void OnWillRenderObject() {
		
		if (reflection) {
			reflection.WaterTileBeingRendered(this.transform, Camera.current);
		}
		
		if (waterBase) {
			waterBase.WaterTileBeingRendered(this.transform, Camera.current);
		}		
	}
}

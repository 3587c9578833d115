/*
 * Forwards each render of one water tile to its PlanarReflection and WaterBase components. These
 * are looked up on the parent when there is one, otherwise on the tile itself. The tile also runs
 * in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
		public WaterBase waterBase;
	
	public void Start () {
		AcquireComponents();
	}

	void AcquireComponents() {	
		// Only unassigned references are looked up. When a parent exists, the tile's own object is
		// not searched.
		if(!reflection) {
			if(transform.parent) {
				reflection= transform.parent.GetComponent<PlanarReflection>();
			} else {
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}		

			if(!waterBase) {
			if(transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			} else {
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}

	/// <summary>
	/// Unity calls this for each camera about to render the tile, so both components get the camera
	/// currently rendering it.
	/// </summary>
	public void OnWillRenderObject () {
		if(reflection) {
			reflection.WaterTileBeingRendered (transform, Camera.current);
		}

			if(waterBase) {
			waterBase.WaterTileBeingRendered (transform, Camera.current);
		}
	}
}

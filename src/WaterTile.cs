/*
 * Passes each render of this tile, with the camera drawing it, on to the PlanarReflection and
 * WaterBase found for it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
	public WaterBase waterBase;

	public void Start () {
		AcquireComponents();
	}

	/// <summary>
	/// Inspector-assigned fields are kept; otherwise each component is looked up on the parent when
	/// there is one, else on this object.
	/// </summary>
	void AcquireComponents() {
		if (!reflection) {
			if (transform.parent) {
				reflection = transform.parent.GetComponent<PlanarReflection>();
			} else {
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}

		if (!waterBase) {
			if (transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			} else {
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}

	public void OnWillRenderObject() {
		if (reflection) {
			reflection.WaterTileBeingRendered (transform, Camera.current);
		}
		if (waterBase) {
			waterBase.WaterTileBeingRendered (transform, Camera.current);
		}
	}
}

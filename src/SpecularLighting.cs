/*
 * Each frame, also in edit mode, copies specularLight's forward direction into the WaterBase
 * shared material's _WorldLightDir, fetching WaterBase again when it is missing.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(WaterBase))]
public class SpecularLighting : MonoBehaviour {
	public Transform specularLight;
	private WaterBase waterBase;

	public void Start () {
		waterBase  = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
	}

	public void Update () {
		if (!waterBase) {
			waterBase  = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
		}
		if (specularLight && waterBase.sharedMaterial) {
			waterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
		}
	}
}

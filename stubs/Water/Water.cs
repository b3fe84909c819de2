// Stand-ins for Unity's standard water (WaterBase, PlanarReflection): they keep the material and
// the last tile and camera handed to them; the water renderer is not rebuilt.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public Material sharedMaterial;
	public Transform lastTile;
	public Camera lastCamera;

	public void WaterTileBeingRendered (Transform tr, Camera currentCam)
	{
		lastTile = tr;
		lastCamera = currentCam;
	}
}

public class PlanarReflection : MonoBehaviour
{
	public Transform lastTile;
	public Camera lastCamera;

	public void WaterTileBeingRendered (Transform tr, Camera currentCam)
	{
		lastTile = tr;
		lastCamera = currentCam;
	}
}

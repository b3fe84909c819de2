using UnityEngine;

/// <summary>
/// Orbits the bullet camera around the parent's first child, starting at a random angle.
/// </summary>
public class bulletcamrotate : MonoBehaviour {

	public GameObject obj;
	
	// Use this for initialization
	void Start () {
		obj=transform.parent.GetChild(0).gameObject;
		transform.RotateAround(obj.transform.position,Vector3.up,Random.Range(0,360));
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.GetComponent<Camera>().enabled==true && transform.parent!=null)
		{
			transform.LookAt(obj.transform);
			// Turns 0.4 degrees per frame, so orbit speed follows frame rate.
			transform.RotateAround(obj.transform.position,Vector3.up,-0.4f);
		}
	}
}

using UnityEngine;

public class ag : MonoBehaviour {
	public GameObject mapcam;
	// Use this for initialization
	void Start () {
	// Integer Range excludes the upper bound, so X and Z fall in -150..149.
	transform.position=new Vector3(Random.Range(-150,150),0,Random.Range(-150,150));
	
	}
	
	// Update is called once per frame
	void Update () {
		// Map clicks are only logged while the map camera is active.
		if(mapcam.activeSelf)
		{
			RaycastHit hit;
			Ray ray = mapcam.camera.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				Debug.Log("NAME : "+hit.transform.name +" ::  Position : "+hit.transform.position);
			}
		}
	}
}

using UnityEngine;

public class actioncamera : MonoBehaviour {
	public GameObject looktarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Acts once detached from its parent: turns toward looktarget and is destroyed after 3
		// seconds.
		if(transform.parent==null)
		{
		Quaternion rotation= Quaternion.LookRotation(looktarget.transform.position-transform.position);
		transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*1);
		Destroy(gameObject,3f);
		}
	}
}

using UnityEngine;

public class Bullet : MonoBehaviour {
public float force;
	public float targettime;
	public GameObject camera;
	// Use this for initialization
	
	void Start () {
	rigidbody.AddForce(transform.forward*force);
		// Places the camera within 100 units of the bullet on X and Y and keeps its Z.
		camera.transform.position=new Vector3(Random.Range(transform.position.x-100,transform.position.x+100),Random.Range(transform.position.y-100,transform.position.y+100),camera.transform.position.z);
	
	
	targettime=0.3f;
	Destroy(gameObject,5);
	}
	
	// Update is called once per frame
	void Update () {
	// A lerp factor of 1 returns targettime exactly, so time scale is held at 0.3 while the bullet
	// flies.
	Time.timeScale = Mathf.Lerp (Time.timeScale, targettime, 1);
	Debug.Log(Time.timeScale);
	}
	void OnCollisionEnter(Collision obj)
	{
	// Unparents the camera before the bullet is destroyed and restores normal time.
	camera.transform.parent=null;
	camera.GetComponent<actioncamera>().looktarget=obj.gameObject;
	Time.timeScale=1;
	Destroy(gameObject);
	}
	// A bullet that hits nothing is destroyed after 5 seconds; normal time comes back with it.
	void OnDestroy()
	{
	Time.timeScale=1;
	}
}

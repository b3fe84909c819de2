/*
 * When a trigger collider enters and the root Animator's Sword bool is true, routes the hit by the
 * other object's tag to one of four NewBearAi sword-hit methods or to eyedetection.OnSwordHit4.
 */
using UnityEngine;

public class oswordpick : MonoBehaviour
{
	
	

	// Use this for initialization
	void Start ()
	{
	
	
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	
	
	}


	void OnTriggerEnter (Collider obj)
	{
	
	
	 
			// Hits count only while the Sword flag is on; playermove sets it during a sword
			// action.
			if (transform.root.GetComponent<Animator> ().GetBool ("Sword")) {
	
	      
	Debug.Log("Sword hitted : "+obj.transform.name) ;
	
		
			
						if(obj.transform.tag =="Animals")
		{
			
		obj.GetComponent<NewBearAi>().OnSwordHit();
		}
if(obj.transform.tag =="animal2")
		{
			
		obj.GetComponent<NewBearAi>().OnSwordHit1();
		}
		if(obj.transform.tag =="animal3")
		{
			
		obj.GetComponent<NewBearAi>().OnSwordHit2();
		}
	if(obj.transform.tag =="animal4")
		{
			
		obj.GetComponent<NewBearAi>().OnSwordHit3();
		}
		
		
		if(obj.transform.tag =="Enemy")
		{
			
		obj.GetComponent<eyedetection>().OnSwordHit4();
		}
		}
		}
}

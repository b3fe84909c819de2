/*
 * Shows the level's end panels. An object named commander entering the trigger, or a call to
 * missionfailshow, fails the mission, and missioncompleteshow passes it. Each path clears
 * guienable1 at once and, two seconds later, swaps mainpanel for the matching panel.
 */
using UnityEngine;
using System.Collections;

public class level3ending : MonoBehaviour {
	
	public dfPanel mainpanel;
	public dfPanel missionfailpanel;
	public dfPanel missionpasspanel;
	IEnumerator missionfaildelay(float delaytime){
		
		yield return new WaitForSeconds(delaytime);
		 
	 	 	 missionfailpanel.gameObject.SetActive(true);
	mainpanel.gameObject.SetActive(false);	
		
	}
	
	IEnumerator missionpassdelay(float delaytime){
		
		yield return new WaitForSeconds(delaytime);
		 
	 	 	 missionpasspanel.gameObject.SetActive(true);
	mainpanel.gameObject.SetActive(false);	
		
	}
	void OnTriggerEnter(Collider obj){
			
			if(obj.name=="commander"){
				Debug.Log("mission 3 fail");
				Gamemanager.guienable1=false;
		StartCoroutine(missionfaildelay(2));
		Destroy(obj.gameObject);
			}
	}
	
	public void missioncompleteshow(){
		
		
		Debug.Log("Mission 3 pass");
		Gamemanager.guienable1=false;
		StartCoroutine(missionpassdelay(2));
	}
	
	public void missionfailshow(){
		
		Gamemanager.guienable1=false;
		
		StartCoroutine(missionfaildelay(2));
	}
	
}

/*
 * Sets up and judges a numbered mission. Start places the player at a spawn point and destroys the
 * enemy groups of the other missions. Update then checks static counters each frame against that
 * mission's pass or fail rule. The kill, shot and headshot values are public statics that this
 * class only reads, and they keep their values across scene loads. A result clears
 * Gamemanager.guienable1 and starts a coroutine that, after two seconds, swaps the main panel for
 * the pass or fail panel.
 */
using UnityEngine;
using System.Collections;

public class MISSITIONMANAGER : MonoBehaviour {
	
	public static bool headshot;
	public bool flag = false;
	/// <summary>
	/// Selects the branch that both Start and Update take; being static, it keeps its value across
	/// scene reloads and starts at 9.
	/// </summary>
	public static int missionnumber = 9;
	public static int enemykilled = 0;
	public static int bulletfired = 0;
	/// <summary>
	/// Spawn points are indexed by mission number minus one for missions 1 to 8; mission 9 reuses
	/// index 7.
	/// </summary>
	public GameObject[]playerpositions;
	/// <summary>
	/// The removal unit for each listed enemy is its parent object, which is destroyed whole when
	/// its mission is not the active one.
	/// </summary>
	public GameObject[] enemieslevel1;
	public GameObject[] enemieslevel2;
	public GameObject[] enemieslevel3;
	public GameObject[] enemieslevel4;
	public GameObject[] enemieslevel5;
	public GameObject[] enemieslevel6;
	public GameObject[] enemieslevel7;
	public GameObject[] enemieslevel8;
	public GameObject player;
	public dfPanel mainpanel;
	public dfPanel missionpasspanel;
	public dfPanel missionfailpanel;
	public GameObject level9helicopter;
	// Use this for initialization
	void Start () 
	{
		// Each mission block keeps one enemy list and destroys the parents of the others; for
		// example, mission 1 keeps enemieslevel1 and removes the groups of levels 2 to 8.
		if(missionnumber == 1)
		{
			player.transform.position = playerpositions[0].transform.position;
			player.transform.rotation = playerpositions[0].transform.rotation;
			foreach (GameObject enemy in enemieslevel8) {
				
				Destroy (enemy.transform.parent.gameObject);
			}
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}

			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}

			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}

			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}

			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}	
		}
		if(missionnumber == 2)
		{
			player.transform.position = playerpositions[1].transform.position;
			player.transform.rotation = playerpositions[1].transform.rotation;
			foreach (GameObject enemy in enemieslevel2) {
			// Mission 2 also sets each kept enemy to hiding and moves it to its parent's child
			// named hidingpoint; FindChild returns null when no such child exists, and the
			// position read would then throw.
			enemy.GetComponent<NWEEMENYAI> ().cruttentStatus = NWEEMENYAI.Status.hiding;
			enemy.transform.position=enemy.transform.parent.FindChild("hidingpoint").position;

			}
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
		
			foreach (GameObject enemy3 in enemieslevel8) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}	
		}

		if(missionnumber == 3)
		{
			player.transform.position = playerpositions[2].transform.position;
			player.transform.rotation = playerpositions[2].transform.rotation;
			
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}	
			foreach (GameObject enemy9 in enemieslevel8) {
				
				Destroy (enemy9.transform.parent.gameObject);
			}	
		}

		if(missionnumber == 4)
		{
			player.transform.position = playerpositions[3].transform.position;
			player.transform.rotation = playerpositions[3].transform.rotation;
			
			foreach (GameObject enemy2 in enemieslevel1) {
															
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}	
			foreach (GameObject enemy9 in enemieslevel8) {
				
				Destroy (enemy9.transform.parent.gameObject);
			}	
		}

		if(missionnumber == 5)
		{
			player.transform.position = playerpositions[4].transform.position;
			player.transform.rotation = playerpositions[4].transform.rotation;
			
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}	
			foreach (GameObject enemy9 in enemieslevel8) {
				
				Destroy (enemy9.transform.parent.gameObject);
			}	
		}
		if(missionnumber == 6)
		{
			player.transform.position = playerpositions[5].transform.position;
			player.transform.rotation = playerpositions[5].transform.rotation;
			
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}	
			foreach (GameObject enemy9 in enemieslevel8) {
				
				Destroy (enemy9.transform.parent.gameObject);
			}	
		}

		if(missionnumber == 7)
		{

			player.transform.position = playerpositions[6].transform.position;
			player.transform.rotation = playerpositions[6].transform.rotation;
			
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy9 in enemieslevel8) {
				
				Destroy (enemy9.transform.parent.gameObject);
			}	
		}

		if(missionnumber == 8)
		{

			player.transform.position = playerpositions[7].transform.position;
			player.transform.rotation = playerpositions[7].transform.rotation;
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}		
		}

		// Mission 9 destroys all eight enemy lists and reuses the mission 8 spawn point.
		if(missionnumber == 9)
		{
			
			player.transform.position = playerpositions[7].transform.position;
			player.transform.rotation = playerpositions[7].transform.rotation;
			foreach (GameObject enemy2 in enemieslevel1) {
				
				Destroy (enemy2.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy3 in enemieslevel2) {
				
				Destroy (enemy3.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy4 in enemieslevel3) {
				
				Destroy (enemy4.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy5 in enemieslevel4) {
				
				Destroy (enemy5.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy6 in enemieslevel5) {
				
				Destroy (enemy6.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy7 in enemieslevel6) {
				
				Destroy (enemy7.transform.parent.gameObject);
			}
			
			foreach (GameObject enemy8 in enemieslevel7) {
				
				Destroy (enemy8.transform.parent.gameObject);
			}
			foreach (GameObject enemy9 in enemieslevel8) {
				
				Destroy (enemy9.transform.parent.gameObject);
			}
		}
	}

	/// <summary>
	/// Waits delaytime seconds of scaled game time, then shows the pass panel and hides the main
	/// panel.
	/// </summary>
	IEnumerator missionpassdelay(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		missionpasspanel.gameObject.SetActive(true);
		mainpanel.gameObject.SetActive(false);
	}

	IEnumerator missionfaildelay(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		missionfailpanel.gameObject.SetActive(true);
		mainpanel.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 

{

	// Mission 1 is judged only once an object tagged Bullet exists: a headshot with at least one
	// kill passes, and any other outcome fails.
	if(missionnumber == 1 && GameObject.FindGameObjectWithTag("Bullet")!=null)

	{
		if(headshot==true)
		{	
			if(enemykilled >= 1)
			{
				print("Mission 1 pass");
				// guienable1 is cleared at once; only the panel switch waits for the delay.
				Gamemanager.guienable1 = false;
				StartCoroutine(missionpassdelay(2.0f));
			}
			else
			{
				print ("mission 1 fail");
				Gamemanager.guienable1 = false;
				StartCoroutine(missionfaildelay(2.0f));
			}
		}
		if(headshot==false)
			{
			print("mission 1 fail");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionfaildelay(2.0f));
			}
			
	}
	// Mission 2 is judged once two shots have been fired: two or more kills pass and fewer fail,
	// so 1 kill after 2 shots fails.
	if(missionnumber == 2)
	{
		if(bulletfired >= 2)
		{
			if(enemykilled >= 2)
			{	
				print("Mission 2  pass");
				Gamemanager.guienable1 = false;
				StartCoroutine(missionpassdelay(2.0f));
			}
			else
			{
				print ("mission 2 fail");
				Gamemanager.guienable1 = false;
				StartCoroutine(missionfaildelay(2.0f));
			}
		}
	}

	// A pass needs at least 2 kills within 3 shots, and a fail needs fewer than 2 kills after more
	// than 3 shots. For example, 1 kill after 2 shots matches neither, so the check waits for
	// later frames.
	if(missionnumber == 4)
	{
		if(enemykilled >= 2 && bulletfired <= 3)
		{	
			print("Mission 4  pass");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionpassdelay(2.0f));
		}
		if(enemykilled < 2 && bulletfired >3 )
		{
			print ("mission 4 fail");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionfaildelay(2.0f));
		}
	}

	// Same form as mission 4, with a target of 3 kills within 3 shots.
	if(missionnumber == 5)
	{
		if(enemykilled >= 3 && bulletfired <= 3)
		{	
			print("Mission 5  pass");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionpassdelay(2.0f));
		}
		if(enemykilled < 3 && bulletfired >3 )
		{
			print ("mission 5 fail");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionfaildelay(2.0f));
		}
	}

	// Target is 2 kills within 2 shots; for example, 2 kills on the third shot matches neither
	// test.
	if(missionnumber == 6)
	{
		if(enemykilled >= 2 && bulletfired <= 2)
		{	
			print("Mission 6  pass");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionpassdelay(2.0f));
		}
		if(enemykilled < 2 && bulletfired > 2)
		{
			print ("mission 6 fail");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionfaildelay(2.0f));
		}
	}

	// Same rule as mission 5: 3 kills within 3 shots.
	if(missionnumber == 7)
	{
		if(enemykilled >= 3 && bulletfired <= 3)
		{	
			print("Mission 7  pass");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionpassdelay(2.0f));
		}
		if(enemykilled < 3 && bulletfired >3 )
		{
			print ("mission 7 fail");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionfaildelay(2.0f));
		}
	}

	// Mission 8 has only a pass rule, reached at 4 kills with no shot limit.
	if(missionnumber == 8)
	{
		if(enemykilled >= 4 )
		{	
			print("Mission 8  pass");
			Gamemanager.guienable1 = false;
			StartCoroutine(missionpassdelay (2.0f));
		}
	}

	// At 2 kills the level9helicopter object is activated, and the pass panel follows at 6 kills;
	// the helicopter stays active in between.
	if(missionnumber == 9)
	{
		if(enemykilled >= 2)
		{	
			level9helicopter.SetActive(true);
			if(enemykilled >= 6)
			{
				print("Mission 9  pass");
				Gamemanager.guienable1 = false;
				StartCoroutine(missionpassdelay(2.0f));
			}
		}
		
	}
}

}

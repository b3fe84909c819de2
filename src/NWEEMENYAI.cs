/*
 * Drives an enemy soldier through patrol, relaxed patrol with a pause, idle, holding a captive,
 * running to a hiding point, firing and hiding. Start finds the player by tag and starts the
 * NavMeshAgent for the patrol states. Update then tests each Status in sequence, so a transition
 * made in an earlier branch lets a later branch run in the same frame. Shots counted by fireray
 * switch the soldier to hiding after four, and hiding returns it to firing. The first frame an
 * object tagged Bullet exists, a one-shot coroutine switches the soldier to runtohide one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class NWEEMENYAI : MonoBehaviour {

	public GameObject[] petrolpoints;
	public int currentindex;
	public int previousindex;

	/// <summary>
	/// The starting value comes from the Inspector.
	/// </summary>
	public Status cruttentStatus;
	public enum Status
	{
		firing,
		hiding,
		changeingposition,
idel,
		runtohide,
		petrol,
		holdingcaptive,
		relaxedpetrol,

	};
	string currentanimation;

	public string targettag;
	bool dead;
	bool pointchange;
	float timer,timer1,timer2;

	float hidingtimer;

	public GameObject player;

	/// <summary>
	/// True while the soldier stands still at patrol point 1 during relaxedpetrol.
	/// </summary>
	public bool flag2;
	public float ideltimer;
	/// <summary>
	/// Seconds the soldier stands at that point before walking on.
	/// </summary>
	public float standwhilepetroltime;

	/// <summary>
	/// Set once the runtohide coroutine has started, so that it starts only once; nothing here
	/// clears it.
	/// </summary>
	public bool flag;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag (targettag);
		// An object named commander uses its own walk and sprint clips.
		if(transform.name=="commander")
		{
			currentanimation="Move_Walk225";
		}
		else
		{
			currentanimation="CrouchRun";
		}
		// Only the patrol states need a first destination here; changeingposition picks its own in
		// Update.
		if(cruttentStatus==Status.petrol||cruttentStatus==Status.relaxedpetrol)
		{
			gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(!dead)
		{
			animation.Play(currentanimation);


			//changeing position event
			if(cruttentStatus==Status.changeingposition)
			{
				// Re-enabled because the idel and relaxedpetrol states can leave the agent
				// switched off.
				GetComponent<NavMeshAgent>().enabled=true;
				if(!pointchange)
				{
					pointchange=true;
					currentanimation="CrouchRun";
					gameObject.GetComponent<BoxCollider>().center=new Vector3(0f, 0.5f, 0.15f);
					gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f, 1f, 0.79f);
					// Rerolls until the index differs from the last point; with a single entry it
					// keeps to that one.
					while(currentindex==previousindex && petrolpoints.Length>1)
					{
						int i=Random.Range(0,petrolpoints.Length);
						currentindex=i;
					}
					previousindex=currentindex;
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
			
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
				{
					cruttentStatus=Status.firing;
			
				}
			}
			if(cruttentStatus==Status.petrol)
			{
				GetComponent<NavMeshAgent>().enabled=true;
if(transform.name=="commander")
{
	currentanimation="Move_Walk225";
}
else
{
				currentanimation="RelaxedWalk";
}
				// Walking pace for patrol; runtohide sets it to 3 or 5.
				gameObject.GetComponent<NavMeshAgent>().speed=1f;
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
				{
					// Loops through the points: with 3 points the index goes 0, 1, 2, 0.
					currentindex++;
					if(currentindex>=petrolpoints.Length)
					{
						currentindex=0;
					}
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
			}

			if(cruttentStatus==Status.relaxedpetrol)
			{
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
				{
					// The soldier pauses only on reaching index 1. The index still advances first,
					// so after the pause it heads to the next point. For example, on arriving at 1
					// the index becomes 2 and the agent is disabled; after standwhilepetroltime
					// the agent is re-enabled and sent to point 2.
					if(currentindex==1)
					{
currentanimation="Idle";
						GetComponent<NavMeshAgent>().enabled=false;
flag2=true;
					}
					else
					{
					currentanimation="RelaxedWalk";
					}
					currentindex++;
					if(currentindex>=petrolpoints.Length)
					{
						currentindex=0;
					}
					// Skips the call while the agent is off during the pause.
					if(GetComponent<NavMeshAgent>().enabled==true)
					{
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
					}
				}

				// Counts the pause, then re-enables the agent and resumes walking.
				if(flag2)
				{
					ideltimer+=Time.deltaTime;
					if(ideltimer>=standwhilepetroltime)
					{
ideltimer=0f;
GetComponent<NavMeshAgent>().enabled=true;
flag2=false;
						currentanimation="RelaxedWalk";
						if(GetComponent<NavMeshAgent>().enabled==true)
						{
							gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
						}
					}
				}
			}

			if(cruttentStatus==Status.idel)
			{
				currentanimation="Idle";
				// Switching the agent off keeps the soldier in place.
				GetComponent<NavMeshAgent>().enabled=false;
			}


			if(cruttentStatus==Status.holdingcaptive)
			{
				currentanimation="Standing";
			}


			if(cruttentStatus==Status.runtohide)
			{
				GetComponent<NavMeshAgent>().enabled=true;
				if(transform.name=="commander")
				{
					currentanimation="Move_Sprint450";
					gameObject.GetComponent<NavMeshAgent>().speed=5;
				}
				else
				{
				currentanimation="CrouchRun";
					gameObject.GetComponent<NavMeshAgent>().speed=3;
				}
				gameObject.GetComponent<BoxCollider>().center=new Vector3(0f, 0.5f, 0.15f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f, 1f, 0.79f);
				// The destination is set again on every frame of this state.
				gameObject.GetComponent<NavMeshAgent>().SetDestination(hidingpoint.transform.position);
				if(Vector3.Distance(transform.position,hidingpoint.transform.position)<1)
				{
					// Arriving at the hiding point starts firing from there.
					cruttentStatus=Status.firing;
					
				}
			}
			//firing status
			if(cruttentStatus==Status.firing)
			{
				gameObject.GetComponent<BoxCollider>().center=new Vector3(0.11f,0.77f, 0.02f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.52f,1.62f,0.36f);
				currentanimation="StandingFire";
				Vector3 dir=player.transform.position-transform.position;
				dir.y=0;
				transform.rotation=Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(dir),Time.time*2);
				timer+=Time.deltaTime;
				if(timer>firingrate)
				{
					timer=0f;
					fireray();
				}
			}
			//firing status

			//hiding status
			if(cruttentStatus==Status.hiding)
			{
				currentanimation="Crouch";
				gameObject.GetComponent<BoxCollider>().center=new Vector3(0f, 0.5f, 0.15f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f, 1f, 0.79f);
				timer1+=Time.deltaTime;
				// Waits 6 to 9 seconds, with the threshold redrawn each frame, then resumes firing
				// from the same spot.
				if(timer1>Random.Range(6,10))
				{
					timer1=0f;
					cruttentStatus=Status.firing;
					pointchange=false;
				}
			}
			//hiding status
			if(shotfired>3)
			{
				// Runs after the fourth shot and overrides firing in the same frame.
				shotfired=0;
				cruttentStatus=Status.hiding;
				pointchange=false;
			}





// This search runs every frame, but flag lets the coroutine start only once.
if(GameObject.FindGameObjectWithTag("Bullet")!=null)
{
	if(!flag)
	{
		StartCoroutine(delaytochangestate());
		flag=true;
	}
}
		}
	}

	/// <summary>
	/// After one second it overwrites whatever state is current with runtohide.
	/// </summary>
	IEnumerator delaytochangestate()
	{
		yield return new WaitForSeconds(1.0f);
		cruttentStatus=Status.runtohide;

	}



	#region bullet fireing enemy
	public int shotfired;
	public float firingrate;
	public GameObject firingpositionmain,firingposition;
	public GameObject bullet;
	public float accuracy;
	public GameObject hidingpoint;
	/// <summary>
	/// Spreads the shot by up to ±accuracy degrees around the aim at the player, then resets
	/// firingposition so the offsets do not add up.
	/// </summary>
	public void fireray()
	{
		shotfired++;
		firingpositionmain.transform.LookAt(player.transform);
		firingposition.transform.Rotate(Random.Range(-accuracy,accuracy),Random.Range(-accuracy,accuracy),0);
		Instantiate(bullet,firingposition.transform.position,firingposition.transform.rotation);
		firingposition.transform.localEulerAngles=new Vector3(0f,0f,0f);

	}



	#endregion


}

/*
 * Runs an enemy as a state machine over Status, stepped each frame in Update, where each state's
 * branch sets the NavMeshAgent, animation name and BoxCollider shape and may switch state. A sight
 * check from enemyhead leads to followtarget or firing. A nearby BulletSound collider leads to
 * soundinspection, then idel, then suspecious, and an Invoke returns it to petrol. For TowerEnemy,
 * sight and sound go straight to firing, and firing falls back to idel beyond eyesighdistance.
 */
using UnityEngine;
using System.Collections;

public class newenemyai : MonoBehaviour {
	public NavMeshAgent agent;
	public GameObject[] petrolpoints;
	/// <summary>
	/// Index into petrolpoints of the point being walked to; previousindex holds the last one
	/// picked in changeingposition.
	/// </summary>
	int currentindex;
	int previousindex;
	public enum Status{firing,hiding,changeingposition,idel,runtohide,petrol,holdingcaptive,relaxedpetrol,followtarget,soundinspection,suspecious,BulletHit};
	public Status cruttentStatus;
	string currentanimation;
	public string Runanimation="CrouchRun";
	public string relaxedwalkanimation="RelaxedWalk";
	public string idelanimation="Idle";
	public string standinganimation="Standing";
	public string hidinganimation="Crouch";
	public string firinganimation="StandingFire";
	public string Runniniganimation="Run";
	public string targettag;
	bool dead=false;
	/// <summary>
	/// Set once changeingposition has chosen a point, so the point is not rerolled each frame;
	/// hiding clears it when it ends.
	/// </summary>
	bool pointchange;
	float timer=0;
	float timer1=0;
	float timer2;
	float hidingtimer;
	public GameObject hidingpoint;

	/// <summary>
	/// currentindex and previousindex both start at 0, so the first position change picks a new
	/// point when there is more than one.
	/// </summary>
	void Start () {
	agent =gameObject.GetComponent<NavMeshAgent>();
		currentanimation=Runanimation;

		if(cruttentStatus==Status.petrol || cruttentStatus==Status.relaxedpetrol)
		{
		agent.SetDestination(petrolpoints[currentindex].transform.position);
		}
	}
	bool flag2;
	
	public float ideltimer;

	public float standwhilepetroltime;


	public bool TowerEnemy;

	Vector3 soundsourceposition;
	Collider[] soundcollider;
	bool ispointgenerated;
	
	GameObject[] randompoints = new GameObject[5];

	void Update () {
	if(!dead)
	{	
	// Plays the name chosen last frame, so a state change shows in the animation one frame later.
	animation.Play(currentanimation);
	
			if(cruttentStatus==Status.changeingposition)
			{
			agent.enabled=true;
			if(!pointchange)
				{
				pointchange=true;
				currentanimation=Runanimation;
				// Low collider shape shared by running and crouching states; firing swaps in a
				// taller one.
				gameObject.GetComponent<BoxCollider>().center=new Vector3(0,0.5f,0.15f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f,1f,0.79f);
				// Rerolls until the index differs from the last one, so the enemy runs to a
				// different point when there is more than one.
				while(currentindex==previousindex && petrolpoints.Length>1)
					{
					// Integer Random.Range excludes the upper bound, so with three points this
					// yields 0, 1 or 2.
					int random=Random.Range(0,petrolpoints.Length);
					currentindex=random;
					}
					previousindex=currentindex;
					
					agent.SetDestination(petrolpoints[currentindex].transform.position);
					
				}
			if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
				{
				cruttentStatus=Status.firing;
				}
			
		}
	if(cruttentStatus==Status.petrol)
	{
	agent.enabled=true;
	agent.SetDestination(petrolpoints[currentindex].transform.position);
	currentanimation=relaxedwalkanimation;
	agent.speed=1;
	if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
			{
			// Wraps to the first point: with three points, index 2 becomes 3 and is reset to 0.
			currentindex++;
			if(currentindex>=petrolpoints.Length)
			{currentindex=0;}
				
				
			}
	}
	
	if(cruttentStatus==Status.relaxedpetrol)
	{
			agent.speed=1;
			
			if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
			{
			currentanimation=idelanimation;
			// The agent is disabled before the check below, so no destination is set here; it is
			// set when the standing time ends.
			agent.enabled=false;
				flag2=true;
			currentindex++;
			if(currentindex>=petrolpoints.Length)
			{currentindex=0;}
				
				if(agent.enabled)
				agent.SetDestination(petrolpoints[currentindex].transform.position);
				
				
				
			}
			if(flag2)
				{
				ideltimer+=Time.deltaTime;
				if(ideltimer>=standwhilepetroltime)
				{
				ideltimer=0;
				agent.enabled=true;
				flag2=false;
				currentanimation=relaxedwalkanimation;
				if(agent.enabled)
				agent.SetDestination(petrolpoints[currentindex].transform.position);
				
				
				}
				
				}
				
	}
	if(cruttentStatus==Status.idel)
		{
			currentanimation=idelanimation;
			agent.enabled=false;
		
		}
	
	if(cruttentStatus==Status.holdingcaptive)
		{
			currentanimation=standinganimation;
		}
		
		
		
		
		if(cruttentStatus==Status.runtohide)
		{
		agent.enabled=true;
		currentanimation=Runanimation;
		agent.speed=3;
		gameObject.GetComponent<BoxCollider>().center=new Vector3(0,0.5f,0.15f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f,1f,0.79f);
		agent.SetDestination(hidingpoint.transform.position);
		if(Vector3.Distance(transform.position,hidingpoint.transform.position)<1)
		{
		cruttentStatus=Status.firing;
		}
		}
		
		if(cruttentStatus==Status.hiding)
		{
		
		currentanimation=hidinganimation;
				gameObject.GetComponent<BoxCollider>().center=new Vector3(0,0.5f,0.15f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f,1f,0.79f);
				
				
		timer1+=Time.deltaTime;
		// The threshold is redrawn each frame from 6 to 9, so hiding ends after more than 6 and at
		// most about 9 seconds.
		if(timer1>Random.Range(6,10))
		{
		timer1=0;
		cruttentStatus=Status.firing;
		pointchange=false;
		}
		}
		
		if(cruttentStatus==Status.firing)
		{
		 RaycastHit hit;
		 // If the line from enemyhead hits something other than the Player, a non-tower enemy
		 // starts following; if it hits nothing the state stays.
		 if(Physics.Linecast(enemyhead.transform.position,target.transform.position,out hit))
		 {
		 if(hit.transform.tag=="Player")
		 {
		 agent.enabled=false;
		 
		gameObject.GetComponent<BoxCollider>().center=new Vector3(0.11f,0.77f,0.02f);
				gameObject.GetComponent<BoxCollider>().size=new Vector3(0.52f,1.62f,0.36f);
				currentanimation=firinganimation;
				
				Vector3 relativePos1 = target.transform.position - transform.position;
				relativePos1.y=0;
				// The turn step is Time.time times 2 degrees, so it grows with play time: 10
				// seconds in, up to 20 degrees per frame.
				transform.rotation =Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(relativePos1), Time.time * 2);
		
				timer+=Time.deltaTime;
				if(timer>firingrate)
				{
				timer=0;
				fireray();
				}
		 }
		 else
		 {if(!TowerEnemy)
			cruttentStatus=Status.followtarget;}
		 }
		 
		 
		if(TowerEnemy)
			{
				if(Vector3.Distance(transform.position,target.transform.position)>eyesighdistance)
					cruttentStatus=Status.idel;
			
			}
		 
		}
	
	if(cruttentStatus==Status.followtarget)
		{
		agent.enabled=true;
		RaycastHit hit1;
		if(Physics.Linecast(transform.position,target.transform.position,out hit1))
		{
			// Fires only when the Player is hit first and is closer than firingdistance; otherwise
			// runs at speed 4 toward the target.
			if(hit1.transform.tag=="Player" && hit1.distance<firingdistance)
			{	cruttentStatus=Status.firing;}
			else
			{
		 agent.speed=4;
		 currentanimation=Runniniganimation;
		 agent.SetDestination(target.transform.position);
			}
		}
		}
		
	
	targetDir = target.position - transform.position;
	angle = Vector3.Angle(targetDir, transform.forward);
	targetdistance=Vector3.Distance(transform.position,target.position);
	
	RaycastHit hit2;
	
	// The angle is measured on either side of forward, so eyesightangle 20 gives a 40 degree cone;
	// a non-tower enemy clears canfollow on its first sighting.
	if(angle<eyesightangle && targetdistance<eyesighdistance && canfollow)
	{
		if(Physics.Linecast(enemyhead.transform.position,target.transform.position,out hit2))
		{
		Debug.DrawLine(enemyhead.transform.position,target.transform.position);
			if(hit2.transform.tag==target.transform.tag)
			{
			if(TowerEnemy)
			{cruttentStatus=Status.firing;}
			else
			{
			cruttentStatus=Status.followtarget;
			canfollow=false;
			}
			targetdetected=true;
			CancelInvoke("changestatetopetrol");
			}
		}
	}
		
		if(showsensors)
		{
		// draw left most ray
		Quaternion lRot = Quaternion.AngleAxis(eyesightangle, Vector3.up);
		Vector3 lDirection = lRot * transform.forward;
		Debug.DrawRay(transform.position, lDirection * eyesighdistance, Color.red);
		
		// draw right most ray
		Quaternion rRot = Quaternion.AngleAxis(-eyesightangle, Vector3.up);
		lDirection = rRot * transform.forward;
		Debug.DrawRay(transform.position, lDirection * eyesighdistance, Color.red);
		}
		
		
		if(!targetdetected)
		{
			if(cruttentStatus!=Status.soundinspection)
			{
		 // Listens for BulletSound colliders within 20 units, only before the target is seen and
		 // while not already inspecting.
		 soundcollider =Physics.OverlapSphere(transform.position,20);
			foreach(Collider col in soundcollider)
			{
			 if(col.tag=="BulletSound")
			{
				// Only the height above the enemy is limited: a source 6 units above is ignored,
				// one 10 below still counts.
				if(col.transform.position.y - transform.position.y <5)
				{
				if(TowerEnemy)
				{cruttentStatus=Status.firing;}
				else
				{
				cruttentStatus=Status.soundinspection;
				}
				soundsourceposition=col.transform.position;
				break;
				}
			}
			}
			}
		}
			 
		if(cruttentStatus==Status.soundinspection)
			{
			currentanimation=Runniniganimation;
			agent.enabled=true;
			agent.speed=4;
			agent.SetDestination(soundsourceposition);
			if(Vector3.Distance(transform.position,agent.destination)<1)
			{
			cruttentStatus=Status.idel;
			// Waits idle for 2 seconds, then switches to suspecious.
			Invoke("changestatetosuspecious",2);
			}	
			}
		
		// Both suspecious and BulletHit are nested in this check, so neither runs once the target
		// has been detected.
		if(!targetdetected)
		{
		if(cruttentStatus==Status.suspecious)
		{
			
			if(Vector3.Distance(transform.position,agent.destination)<1)
			{
			currentanimation=idelanimation;
			}
			else
			{
			currentanimation=Runniniganimation;
			}
			
		
			if(!ispointgenerated)
			{
			for(int i=0;i<5;i++)
			{
			// Integer Random.Range gives offsets from -5 to 4.
			float randompointx=transform.position.x+Random.Range(-5,5);
			float randompointz=transform.position.z+Random.Range(-5,5);
			if(randompoints[i]!=null) Destroy(randompoints[i]);
			randompoints[i]=new GameObject("Point"+(i+1));
			randompoints[i].transform.position=new Vector3(randompointx,transform.position.y,randompointz); 
			// Needs the enemy to have a parent transform.
			randompoints[i].transform.parent=transform.parent.transform;
			}
			ispointgenerated=true;
			StartCoroutine(suspeciouscourutine());
			Invoke("changestatetopetrol",20f);
			}
		}
		if(cruttentStatus==Status.BulletHit)
		{
		currentanimation=idelanimation;
		agent.enabled=false;
		Vector3 relativePos1 = target.transform.position - transform.position;
		relativePos1.y=0;
		transform.rotation =Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(relativePos1), Time.time * 2);
		
		// Keeps a single pending return to petrol instead of queuing one every frame.
		if(!IsInvoking("changestatetopetrol"))
		Invoke("changestatetopetrol",5f);
		}
		}
		
	}
	}
	
	/// <summary>
	/// Sends the agent to each wander point for 4 seconds, stopping early on detection; after the
	/// fifth it clears ispointgenerated so a new set can be made.
	/// </summary>
	IEnumerator suspeciouscourutine()
	{
		for(int i=0;i<5 && !targetdetected;i++)
		{
		agent.enabled=true;
		agent.speed=4;
		agent.SetDestination(randompoints[i].transform.position);
	yield return new WaitForSeconds(4);
		if(i>=4)
		{
		ispointgenerated=false;
		}
		}		
	}
	
	void changestatetosuspecious()
	{
		cruttentStatus=Status.suspecious;
	}
	
	void changestatetopetrol()
	{
		cruttentStatus=Status.petrol;
	}
	
	IEnumerator delaytochangestate()
	{
		yield return new WaitForSeconds(1);
		cruttentStatus=Status.runtohide;
	}
	
	public GameObject firesoundobj;
	int shotfired=0;
	/// <summary>
	/// Non-tower shots leave a sound object for one second; the muzzle then aims at the target,
	/// tilts randomly up to accuracy degrees on two axes, spawns the bullet, and resets so spread
	/// never builds up.
	/// </summary>
	public void fireray()
	{
		if(!TowerEnemy)
		{
		GameObject shotsound = Instantiate(firesoundobj,new Vector3(transform.position.x,0.1f,transform.position.z),Quaternion.identity)as GameObject;
 	
Destroy(shotsound,1);
		}
		shotfired++;
		firingpositionmain.transform.LookAt(target.transform);
	
		firingposition.transform.Rotate(Random.Range(-accuracy,accuracy),Random.Range(-accuracy,accuracy),0);		
	 	Instantiate(bullet,firingposition.transform.position,firingposition.transform.rotation);
		
		firingposition.transform.localEulerAngles = new Vector3(0, 0, 0);		
		
		
	}
	public float firingrate;
	public GameObject firingpositionmain;
	 public GameObject firingposition;
	 public GameObject bullet;
	 public float accuracy;
	 /// <summary>
	 /// Distance within which followtarget switches to firing; eyesightangle is the sight cone's
	 /// half-width and eyesighdistance its reach.
	 /// </summary>
	 public float firingdistance = 20;
	 public float eyesightangle=20;
	 public float eyesighdistance=30;	
		public  Transform target;
		Vector3 targetDir;
		float angle;
		float targetdistance;
		 public GameObject enemyhead;
	
	 Quaternion rot;
	 Vector3 lDirection;
	 bool canfollow=true;
	 bool targetdetected=false;
	 public bool showsensors;
	 
}

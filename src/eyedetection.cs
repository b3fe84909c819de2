/*
 * Runs one enemy soldier as a state machine on cruttentStatus, stepped every frame by Update. Each
 * status block sets the animation, the NavMeshAgent's speed and destination and the box collider
 * shape. Some blocks hand over to another status when the soldier arrives or loses sight of the
 * target. After the blocks, a sight check from enemyhead forces firing. A hearing check for nearby
 * BulletSound colliders starts a sound inspection, or firing for a TowerEnemy, which through timed
 * Invoke calls and a coroutine leads to a search of five random points and back to patrol. fireray
 * shoots with random spread, and OnSwordHit4 applies damage and swaps in a posed raggedMax.
 */
using UnityEngine;
using System.Collections;

public class eyedetection : MonoBehaviour {
		
	
	public GameObject blood;
	public GameObject raggedMax;
	public NavMeshAgent agent;
	/// <summary>
	/// Waypoints read through petrolpoints[currentindex] by Start, patrol, relaxed patrol and
	/// changeingposition, so the array needs at least one point for those statuses.
	/// </summary>
	public GameObject[] petrolpoints;
	
	int currentindex;
	/// <summary>
	/// Holds the last changeingposition target. Both indexes start at 0, so with more than one
	/// point the first reroll never picks index 0.
	/// </summary>
	int previousindex;
	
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
	
	bool pointchange=false;
	float timer;
	float timer1;
	float timer2;
	float hidingtimer;
	

	public GameObject player;
	public GameObject hidingpoint;
	/// <summary>
	/// Objects for the suspicious search. Slots are reused, and a slot's old object is destroyed
	/// before a new one is made.
	/// </summary>
	GameObject[] randompoints=new GameObject[5];
	bool canfollow=true;
	
	public float firingdistance=20;
	
	/// <summary>
	/// Set while the soldier stands at a relaxed patrol point. ideltimer counts up to
	/// standwhilepetroltime, and then walking resumes.
	/// </summary>
	bool flag2=false;
	public float ideltimer;
	public float standwhilepetroltime;
	public float eyesightangle=20f;
	public float eyesighdistance=30;
	public bool TowerEnemy;
	/// <summary>
	/// Kept for the whole inspection, because hearing is skipped while in soundinspection.
	/// </summary>
	Vector3 soundsourceposition;
	Collider[] soundcollider;
	bool ispointgenerated=false;
	
	
	public float health=100f;
	public GameObject enemyhead;
	Quaternion rot;
	Vector3 lDirection;
	public bool showsensors;
	
	// Sensors
	// The direction to target
	public Transform target;   
	Vector3 targetDir;
	float angle;
	float targetdistance;
	bool targetdetected;
	
	
	
	// Shooting
	public GameObject mansound;
	public GameObject firesoundobj;
	int shotfired;
	
	public float firingrate;
	public GameObject firingpositionmain;
	public GameObject firingposition;
	public GameObject bullet;
	public float accuracy;
	/// <summary>
	/// player, found by targettag, is what the soldier turns toward and fireray aims at. target
	/// drives the sight and line checks and is set separately.
	/// </summary>
	void Start () {
		
		
		
		agent=gameObject.GetComponent<NavMeshAgent>();
		
		player= GameObject.FindGameObjectWithTag(targettag);
		currentanimation=Runanimation;
		if(cruttentStatus==Status.petrol || cruttentStatus==Status.relaxedpetrol)
		{
			agent.SetDestination(petrolpoints[currentindex].transform.position);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!dead){
		if(target==null)
			return;
		
		// Plays the animation chosen on the previous frame; changes made by the blocks below show
		// on the next frame.
		GetComponent<Animation>().Play (currentanimation);
		
	if(cruttentStatus==Status.changeingposition){
			
		agent.enabled=true;
	
		// Makes this setup run once per trip; only the hiding block sets pointchange back to
		// false.
		if(pointchange==false){
			pointchange=true;
			currentanimation=Runanimation;
			
			// change box collider values
			GetComponent<BoxCollider>().center=new Vector3(0,0.5f,0.15f);
			GetComponent<BoxCollider>().size=new Vector3(0.63f,1,0.79f);
			
			// Keeps rerolling until the index differs from previousindex, so the soldier moves to
			// a different point when there is more than one.
			while(currentindex==previousindex && petrolpoints.Length>1){
				int randomindex=UnityEngine.Random.Range(0,(petrolpoints).Length );
				currentindex=randomindex;
			}
				
			previousindex=currentindex;
			agent.SetDestination(petrolpoints[currentindex].transform.position);
			
		}
			  
	
		if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1.0f)
		{
			cruttentStatus=Status.firing;
		}
		  
	}
	
	if(cruttentStatus==(Status.petrol) ){
		agent.enabled=true;
		  
		
		agent.SetDestination(petrolpoints[currentindex].transform.position);
		  
		
		currentanimation=relaxedwalkanimation;
		agent.speed=1;
		
		// Patrol loops through the points: with 3 points the index goes 0, 1, 2, 0.
		if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1.0f)
		{
			
					currentindex++;
					
					if(currentindex >=(petrolpoints).Length){
						currentindex=0;
					}
					
		}
	}
	
	// Like patrol, but with a stop at each point. On arrival the agent is switched off and the
	// index already moves on, so walking resumes toward the next point.
	if(cruttentStatus==Status.relaxedpetrol){
		agent.speed=1;
		
		if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1.0f ){
			currentanimation=idelanimation;
			agent.enabled=false;
			flag2=true;
			currentindex++;
		
		
			if(currentindex >=(petrolpoints).Length){
				currentindex=0;
			}
			
			if(agent.enabled){
				
				agent.SetDestination(petrolpoints[currentindex].transform.position);
				
			}
			
			
		}
				
	// With standwhilepetroltime 3, the soldier stands about 3 seconds before walking on.
	if(flag2){
			ideltimer=ideltimer+Time.deltaTime;
			if(ideltimer>=standwhilepetroltime){
				ideltimer=0;
				agent.enabled=true;
				flag2=false;
				currentanimation=relaxedwalkanimation;
			if(agent.enabled){
				
				agent.SetDestination(petrolpoints[currentindex].transform.position);
			}
				
		}
		
		}
		
	   }
	
	// Idle holds the soldier still by switching the agent off. It is left through sight, hearing
	// or the changestatetosuspecious Invoke.
	if(cruttentStatus==Status.idel){
		
		currentanimation=idelanimation;
		agent.enabled=false;
	
	  }
	
	if(cruttentStatus==Status.holdingcaptive){
		currentanimation=standinganimation;
		
	}
	
	// Runs at speed 3 to hidingpoint, which must be assigned, and starts firing within 1 unit.
	if(cruttentStatus==Status.runtohide){
		agent.enabled=true;
		
		currentanimation=Runanimation;
		agent.speed=3;
		
		
		GetComponent<BoxCollider>().center=new Vector3(0,0.5f,0.15f);
		GetComponent<BoxCollider>().size=new Vector3(0.63f,1,0.79f);
		
		agent.SetDestination(hidingpoint.transform.position);
		if(Vector3.Distance(transform.position,hidingpoint.transform.position)<1.0f)
		{
			cruttentStatus=Status.firing;
		}
	}
	
	if(cruttentStatus==Status.hiding){
		currentanimation=hidinganimation;
		
		
		GetComponent<BoxCollider>().center=new Vector3(0,0.5f,0.15f);
		GetComponent<BoxCollider>().size=new Vector3(0.63f,1,0.79f);
		
		// The int overload of Random.Range excludes its maximum, so the limit is a new whole
		// number from 6 to 9 each frame and hiding lasts about 6 to 9 seconds.
		timer1=timer1+Time.deltaTime;
		if(timer1>UnityEngine.Random.Range(6,10)){
				timer1=0;
				cruttentStatus=Status.firing;
				pointchange=false;
		}
		
	}
	
	
	
	if(cruttentStatus==Status.firing){
		
		
		RaycastHit hit;
			
			// The line counts as clear only when the first collider it meets carries the target's
			// tag.
			if(Physics.Linecast(enemyhead.transform.position,target.position,out hit)){
				
				if(hit.transform.tag==target.transform.tag){
					
					
					agent.enabled=false;
					
					
					// The standing box is 1.62 tall, against the 1-unit box used while running and
					// hiding.
					GetComponent<BoxCollider>().center=new Vector3(0.11f,0.77f,0.02f);
					GetComponent<BoxCollider>().size=new Vector3(0.52f,1.62f,0.36f);
					
					currentanimation=firinganimation;
					           // Zeroing y keeps the turn on the horizontal plane, so the soldier
					           // never tilts.
					           Vector3 direction = player.transform.position - transform.position;
					           direction.y = 0;
					            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), Time.time * 2);
					       
					
					
					// With firingrate 0.5, a shot leaves about every half second while the line
					// stays clear.
					timer=timer+Time.deltaTime;
					if(timer>firingrate){
						timer=0;						
						fireray();						
					}
					
				}
				else{
					
					if(!TowerEnemy)
					cruttentStatus=Status.followtarget;
				}
			
			
				
			}
			
			// Tower enemies go idle when the target is farther than eyesighdistance, checked even
			// while they are firing.
			if(TowerEnemy){
			
				if(Vector3.Distance(transform.position,target.position )>eyesighdistance){
				cruttentStatus=Status.idel;
			
			}
			
			
			}
			
	}
	
	// The line starts at the soldier's pivot, not at enemyhead. If it hits nothing, neither branch
	// runs and the agent keeps its last destination.
	if(cruttentStatus==Status.followtarget){
		agent.enabled=true;
		RaycastHit hit;
			if(Physics.Linecast(transform.position,target.position,out hit)){
			
				// With firingdistance 20, a visible target 25 units away is still chased at speed
				// 4.
				if(hit.transform.tag==target.transform.tag && hit.distance < firingdistance){
					
					cruttentStatus=Status.firing;
				}
				else{
					
					agent.speed=4;
					currentanimation=Runniniganimation;
					agent.SetDestination(target.transform.position);
				}
				
			}
		
	}
		
		

	//Sensors
		
		targetDir=target.position - transform.position;
		// The angle is measured from forward, so eyesightangle is a half-angle: 20 gives a 40
		// degree cone, matching the two red debug rays.
		angle=Vector3.Angle(targetDir,transform.forward);
		targetdistance=Vector3.Distance(transform.position,target.position); 
		
		// eye sight
		RaycastHit eyehit;
		// Sight needs the cone, the range and a clear line, and it overrides whatever status the
		// blocks above set this frame.
		if(angle<eyesightangle && targetdistance<eyesighdistance && canfollow)
		if(Physics.Linecast(enemyhead.transform.position,target.position,out eyehit))
		{
			Debug.DrawLine(enemyhead.transform.position,target.position,Color.green);
			
			if(eyehit.transform.tag==target.transform.tag)
			{
					
				cruttentStatus=Status.firing;
				// Nothing here sets targetdetected back to false. Once seen, hearing and the
				// suspicious search stay off, and the search's return to patrol is called off.
				targetdetected=true;
				CancelInvoke("changestatetopetrol");
			}
			
		}
	
		
		
		// Display Sesnors for target
		if(showsensors){
			// draw angle line
			rot = Quaternion.AngleAxis(eyesightangle , Vector3.up);
	        lDirection = rot *transform.forward;
	        
	        Debug.DrawRay(transform.position, lDirection*eyesighdistance, Color.red);
	        
	        rot = Quaternion.AngleAxis(-eyesightangle, Vector3.up);
	        lDirection = rot *transform.forward;
	        
	        Debug.DrawRay(transform.position, lDirection*eyesighdistance, Color.red);
		}

	// Skipped during an inspection, so soundsourceposition is not replaced while the soldier walks
	// to it.
	if(!targetdetected && cruttentStatus!=Status.soundinspection){
			
		
		soundcollider =Physics.OverlapSphere(transform.position,20);
		
		foreach(Collider aCollider in soundcollider)
		{
			if(aCollider.tag=="BulletSound"){
				// The test is signed. Soldier at y 5 and sound at y 12 gives 7, which is ignored,
				// while a sound far below always passes.
				if(aCollider.transform.position.y-transform.position.y<5){
					// toward soundsource gun
					if(TowerEnemy)
						cruttentStatus=Status.firing;
						
						else
							cruttentStatus=Status.soundinspection;	
						
						soundsourceposition=aCollider.transform.position;
					break;
				}
			}
		}
	}
		
		
		if(cruttentStatus==Status.soundinspection){
			currentanimation= Runniniganimation;
			agent.enabled=true;
			agent.speed=4;
			
			agent.SetDestination(soundsourceposition);
			// Arrival is tested against agent.destination. The soldier then idles, and two seconds
			// later the suspicious search begins.
			if(Vector3.Distance(transform.position,agent.destination)<1.0f)
		    {
		    	
		    	cruttentStatus=Status.idel;
		    	Invoke("changestatetosuspecious",2);
		    }
		}
		
		if(!targetdetected && cruttentStatus==Status.suspecious ){
			
			 
			if(Vector3.Distance(transform.position,agent.destination)<1.0f)
		    {
		    currentanimation=idelanimation;
		    	
		    }
		    else{
		    	currentanimation=Runniniganimation;
		    	
		    }
		    
		    // Points are made once per search. suspeciouscourutine clears ispointgenerated after
		    // the fifth point, so a soldier still suspicious gets a new set.
		    if(!ispointgenerated){
		    for(int index=0;index<5;index++){
					// Int Random.Range gives offsets from -5 to 4, so points land on whole-unit
					// offsets around the soldier, at its own height.
					float randomx=transform.position.x + UnityEngine.Random.Range(-5,5);
					float randomz=transform.position.z + UnityEngine.Random.Range(-5,5);
					if(randompoints[index]!=null) Destroy(randompoints[index]);
					randompoints[index]=new GameObject("Point"+(index+1));
					randompoints[index].transform.position=new Vector3(randomx,transform.position.y,randomz);
					// Parented to the soldier's parent, so the soldier must have one.
					randompoints[index].transform.parent=transform.parent.transform;
						}
				
			ispointgenerated=true;
					StartCoroutine(suspeciouscourutine());
					// Five 4-second legs take about 20 seconds, the same as this delay. Seeing the
					// target cancels the Invoke.
					Invoke("changestatetopetrol",20);
		    }
		
		
		
		}
		}
	}
	/// <summary>
	/// Sends the agent to each random point in turn, 4 seconds per point whether or not it arrives,
	/// and stops early once targetdetected is set.
	/// </summary>
	IEnumerator suspeciouscourutine(){
			
	        
		
			int index=0;
			while(index<5 && !targetdetected)
			{
	        	agent.enabled=true;
	        	agent.speed=4;
				agent.SetDestination(randompoints[index].transform.position);
				yield return new WaitForSeconds(4);
				
				if(index>=4){
					ispointgenerated=false;
				}
				index++;
			}
	   }
	
	void changestatetosuspecious(){
		
		cruttentStatus=Status.suspecious;
	}
	
	void changestatetopetrol(){
		
		cruttentStatus=Status.petrol;
	}
	IEnumerator delaytochangestate(){
		
		yield return new WaitForSeconds(1);
		
		
		cruttentStatus=Status.runtohide;
	}
	
	/// <summary>
	/// Aims firingpositionmain at player and tilts firingposition by a random pitch and yaw within
	/// plus or minus accuracy degrees. The bullet spawns along that line, then the local rotation
	/// is zeroed so the next shot's spread does not add to this one.
	/// </summary>
	public void fireray(){
		shotfired=shotfired+1;
		firingpositionmain.transform.LookAt(player.transform);
		firingposition.transform.Rotate(UnityEngine.Random.Range(-accuracy,accuracy),
		UnityEngine.Random.Range(-accuracy,accuracy),0);
		
									
		Instantiate(bullet,firingposition.transform.position,firingposition.transform.rotation);
		firingposition.transform.localEulerAngles=new Vector3(0,0,0);
		

		
	}
	
	/// <summary>
	/// firing is the first member, so a status left at its default is firing.
	/// </summary>
	public enum Status{

			firing,hiding,
			changeingposition,idel,runtohide,petrol,holdingcaptive
			,relaxedpetrol,followtarget,soundinspection,suspecious
	}
	
	/// <summary>
	/// Each hit spawns blood and takes 200 health, so the default 100 dies in one hit (100 - 200 =
	/// -100) and 250 would need two. Death raises levels.mankill, which the level goals read.
	/// </summary>
	public void OnSwordHit4(){
		
		health=health-200.0f;
		Instantiate(blood,transform.position,Quaternion.identity);
		
		if(health< 0.0f )
            {
			 	dead=true;
			 	agent.enabled=false;
			 	Destroy(gameObject.GetComponent<BoxCollider>());
			    levels.mankill++; 
			 	Destroy(gameObject,0.2f);
			 	GameObject ragged = Instantiate (raggedMax, transform.position, 
			 	transform.rotation) as GameObject;
	CopyTransformsRecurse(transform,ragged);
	GameObject.FindGameObjectWithTag("Enemy").GetComponent<AudioSource>().Play();
		Destroy(gameObject,0.1f);
		gameObject.SetActive(false);
			Destroy(gameObject,0.2f);
			}
	}
	
	/// <summary>
	/// Copies world position and rotation from src to dst, then matches each child of dst to a
	/// direct child of src with the same name and recurses. Children with no match keep their own
	/// pose.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst)
{
	dst.transform.position = src.position;
	dst.transform.rotation = src.rotation;
	foreach (Transform child in dst.transform)
	{
		var curSrc = src.Find(child.name);
		if (curSrc){
			CopyTransformsRecurse(curSrc, child.gameObject);
	}
}
}
}

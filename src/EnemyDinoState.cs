/*
 * Runs an enemy dinosaur's behaviour each frame from State, using timers that add up
 * Time.deltaTime and distance checks against the object tagged Player. Update acts only while
 * animalAI.started is set and isAlive is true. The idle branch chains idle, roar and walk by
 * stacking their timers, while run and bite loop on their own timers. Each step plays a clip and
 * calls an On hook that may change State. Die and MustDie end the cycle by clearing isAlive and
 * scheduling destruction.
 */
using UnityEngine;

public class EnemyDinoState : MonoBehaviour {



	public GameObject PlayerBlood;


	public AnimationClip idleClip;
	public AnimationClip roarClip;
	public AnimationClip walkClip;
	public AnimationClip runClip;
	public AnimationClip biteClip;
	public AnimationClip dieClip;

	//timer for each state
	private float idleTime;
	private float idleLength;

	private float roarTime;

	private float walkTime;
	private float walkLength;

	private float runTime;
	private float runLength;

	private float biteTime;
	private float dieTime;

	public bool isAlive=true;

	public DinoAction State;

	private Quaternion lookAt;

	private float yRotation;

	//how many dinasours are killed

	private int dinoskilled=0;
	private int numofdinos=0;
	private int hitcount=0;

	private Vector3 direct;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		this.gameObject.GetComponent < NavMeshAgent > (  ).enabled = true;
		// Each dino picks its own random durations: walk and run last 5 to 10 seconds, idle 0 to 5
		// seconds.
		walkLength = UnityEngine.Random.Range (5f, 10f);
		idleLength = UnityEngine.Random.Range (0f, 5f);
		runLength = UnityEngine.Random.Range (5f, 10f);


		// Random starting heading, turned around the vertical axis only.
		transform.eulerAngles = new Vector3 (0f, Random.Range(0,360), 0f);
	
	}
	
	// Update is called once per frame
	void Update () {

		if(animalAI.started && isAlive)
		{
		if(State == DinoAction.idle)
		{
			this.gameObject.GetComponent <NavMeshAgent>().enabled=false;

			idleTime+=Time.deltaTime;

				//set idle clip, then animation
				if(idleTime < idleLength)
				{
					animation.clip = idleClip;
					animation.Play (  );

					OnIdle();
				}
				// Example: with idleLength 3, the dino idles for 3 seconds, then roars for
				// roarClip.length, then walks for walkLength, after which all three timers reset
				// and the cycle restarts.
				if(idleTime > idleLength)
				{
					OnIdleFinished();

					roarTime+=Time.deltaTime;
					if(roarTime < roarClip.length)
					{
						animation.clip = roarClip;
						animation.Play (  );

						OnRoar();
					}
					if(roarTime > roarClip.length)
					{

						OnRoarFinished();
						walkTime+=Time.deltaTime;
						if(walkTime < walkLength)
						{
							animation.clip = walkClip;
							animation.Play (  );
							OnWalk();
						}
						if(walkTime > walkLength)
						{
							walkTime=0;
							roarTime=0;
							idleTime=0;
							OnWalkFinished();
						}
					}
				}
	}
	//state is run

			if(State == DinoAction.run)
	{
			this.gameObject.GetComponent <NavMeshAgent>().enabled=true;

	     	    runTime+=Time.deltaTime;
				if(runTime < runLength)
				{
					animation.clip = runClip;
					animation.Play (  );

					OnRun();
				}
				// Only the timer resets here; State stays run, so the run clip loops until a
				// distance check changes State.
				if(runTime > runLength)
				{
					OnRunFinished();
					runTime=0;
				}
	}

	if(State == DinoAction.bite)
	{
			this.gameObject.GetComponent <NavMeshAgent>().enabled=false;
			biteTime+=Time.deltaTime;
			if(biteTime < biteClip.length)
			{
				animation.clip = biteClip;
				animation.Play (  );
				
				OnBite();
			}
			if(biteTime > biteClip.length)
			{
				OnBiteFinished();
				biteTime=0;
			}
	}
	


		}
		
	}

	//Idle

	void OnIdle()
	{
		if(GetDistance() < 4.0f )
		{
			State = DinoAction.run;
		}
	}
	void OnIdleFinished()
	{
		
	}

	//Roar
	void OnRoar()
	{
		
	}
	void OnRoarFinished()
	{

	}

	//Walk
	void OnWalk()
	{
		this.gameObject.GetComponent <NavMeshAgent>().enabled=true;
		
		// Closer than 4 units switches to run; farther than 40 units moves the dino forward;
		// between the two, only the walk clip plays.
		if(GetDistance() < 4.0f )
		{
			State = DinoAction.run;
		}
		else if(GetDistance() > 40.0f )
		{
			MoveForward(  );
		}
	}
	
	void OnWalkFinished()
	{
		
	}
	
	//Run
	void OnRun()

	{
		
		this.gameObject.GetComponent <NavMeshAgent>().enabled=true;
		LookAtPlayer();
		RunSpeed();

		// Within 2 units the chase becomes a bite; the bite branch in Update runs in this same
		// frame because it is checked after run.
		if(GetDistance() < 2.0f )
		{
			State = DinoAction.bite;
		}


	}
	
	void OnRunFinished()
	{
		
	}
	
	//Bite
	void OnBite()
	{
	}
	
	void OnBiteFinished()
	{
		// Each finished bite clip spawns PlayerBlood at the object named Warrior; biting repeats
		// unless the player is farther than 20 units.
		Instantiate (PlayerBlood, GameObject.Find("Warrior").transform.position, Quaternion.identity);
		if(GetDistance() > 20.0f )
		{

			State = DinoAction.run;

			LookAtPlayer();
			RunSpeed();
		}

	}
	
	//Independent Action
	public void Die()
	{




		// Each call counts one hit and forces a chase; the third hit plays the death clip and
		// destroys the object 4 seconds later, so hits 1 and 2 only switch to run.
		if(isAlive)
		{
			hitcount++;
			State = DinoAction.run;
			RunSpeed();
			LookAtPlayer();
		if(hitcount>=3)
		{
			dinoskilled++;
			isAlive=false;
			animation.clip = dieClip;
			animation.Play (  );
			Destroy(gameObject,4.0f);
		}

		}
		
	}

	/// <summary>
	/// Kills on the first call whatever hitcount is; later calls do nothing because isAlive is
	/// already false.
	/// </summary>
	public void MustDie ()
	{
		if(isAlive)
		{
			isAlive=false;

			dieTime+=Time.deltaTime;
			animation.clip = dieClip;
			animation.Play (  );
			Destroy(gameObject,4.0f);
		}
	}

	void MoveForward(  )
	{
		gameObject.GetComponent <NavMeshAgent>().enabled = true;
		transform.position+=transform.forward*10*Time.deltaTime;

	}
	
	void RunSpeed()
	{
		
		
		// Moves the transform directly at 12 units per second of frame time, on top of any
		// NavMeshAgent movement.
		transform.position+=transform.forward*12*Time.deltaTime;


	}
	
	void LookAtPlayer()
	{
	

		GameObject player=GameObject.FindGameObjectWithTag("Player");
		direct = player.transform.position - transform.position;
		direct.y=0;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (direct), Time.time * 0.5f);
	}
	
	float GetDistance()
	{

GameObject player=GameObject.FindGameObjectWithTag("Player");
return Vector3.Distance(transform.position,player.transform.position);

}
}

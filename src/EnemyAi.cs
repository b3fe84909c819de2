/*
 * Drives an enemy soldier through a repeating cycle: it runs to a random patrol point, stands and
 * fires at the player, then crouches to hide before moving again. Update runs the branch for the
 * current Status each frame. fireray counts shots into shotfired, and Update switches to hiding
 * after more than three shots. pointchange makes sure a new destination is picked only once per
 * move, and it is cleared whenever the soldier leaves hiding or firing. The box collider is
 * reshaped to match each pose.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour {
	public GameObject[] petrolpoints;
	public int currentindex;
	public int previousindex;

	public Status cruttentStatus;
	public enum Status
	{
		firing,
		hiding,
		changeingposition,

	};
	string currentanimation;

	public string targettag="Player";
	bool dead;
	/// <summary>
	/// True once a destination has been chosen for the current move.
	/// </summary>
	bool pointchange;
	float timer,timer1,timer2;

	float hidingtimer;

	public GameObject player;

	// Use this for initialization
	void Start () {
		cruttentStatus=Status.changeingposition;
		// GameObject.Find matches by object name, so targettag must equal the player's name here.
		player = GameObject.Find (targettag);
		currentanimation="CrouchRun";
	}
	
	// Update is called once per frame
	void Update () {
		if(!dead)
		{
			// Plays the clip chosen on the previous frame, because the branches below may change
			// currentanimation after this call.
			animation.Play(currentanimation);

			if(cruttentStatus==Status.changeingposition)
			{
				if(!pointchange)
				{
					pointchange=true;
					currentanimation="CrouchRun";
					gameObject.GetComponent<BoxCollider>().center=new Vector3(0f, 0.5f, 0.15f);
					gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f, 1f, 0.79f);
					// With a single petrolpoint the soldier keeps to it.
					while(currentindex==previousindex && petrolpoints.Length>1)
					{
						// Random.Range on ints excludes the maximum, so with 4 points the index is
						// drawn from 0 to 3.
						int i=Random.Range(0,petrolpoints.Length);
						currentindex=i;
					}
					// Stored so that the next move rerolls away from this point.
					previousindex=currentindex;
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
				
				// Arrival is checked every frame; coming within 1 unit switches to firing.
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)<1)
				{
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
				// Zeroing the height keeps the turn around the vertical axis only.
				dir.y=0;
				transform.rotation=Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(dir),Time.time*2);
				timer+=Time.deltaTime;
				// For example, with firingrate 0.5 a shot goes out about every half second.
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
				// The threshold is redrawn every frame as 3, 4 or 5 seconds.
				if(timer1>Random.Range(3,6))
				{
					timer1=0f;
					cruttentStatus=Status.changeingposition;
					pointchange=false;
				}
			}
			//hiding status
			if(shotfired>3)
			{
				// Reached on the fourth shot, and checked after the state branches, so it
				// overrides firing in the same frame.
				shotfired=0;
				cruttentStatus=Status.hiding;
				pointchange=false;
			}

		}
	}




	#region bullet fireing enemy
	public int shotfired;
	public float firingrate;
	public GameObject firingpositionmain,firingposition;
	public GameObject bullet;
	public float accuracy;
	/// <summary>
	/// Aims the main muzzle at the player, then tilts firingposition by up to ±accuracy degrees on
	/// x and y and spawns the bullet along that tilt. Resetting the local angles afterwards stops
	/// the spread from adding up over shots.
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

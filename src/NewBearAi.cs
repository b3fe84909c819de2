/*
 * Runs an animal that walks a loop of points until the player comes within detecttarget, then
 * chases and bites. Start is a coroutine: it logs the scene to analytics when that service exists,
 * caches the agent and polls once a frame for a Player-tagged target. While biting, damage is
 * applied each time the bite clip's length has passed. Each OnSwordHit variant removes 50 health
 * and spawns blood. On death it stops the agent, plays the death clip, removes the box collider
 * and increments its own kill counter in levels.
 */
using UnityEngine;
using System.Collections;

public class NewBearAi : MonoBehaviour {

	public NavMeshAgent agent;


	public Transform[] walkingpoints;
	public int currentpoint;
	public State currentstate;
	public enum State{
		idle,
		walk,
		attack,
	};

	public bool isdead;
	public string currentanimation;
	public string walkanimation;
	public string runanimation;
	public string biteanimation;
	public string  dieanimation;
	/// <summary>
	/// Once the target is this close, the animal switches to attack and nothing here switches it
	/// back.
	/// </summary>
	public float detecttarget=20f;
	public float health=100f;
	public GameObject target;
	public GameObject blood;

	public GameObject lionsound;

	public float animationtimer;

	// Use this for initialization
	IEnumerator Start () {
		if(GoogleAnalytics.instance)
		{
		GoogleAnalytics.instance.LogScreen("Test Scene");
		}
		agent=transform.GetComponent<NavMeshAgent>();
		if(target==null)
		{
			// Looks for a Player-tagged object once a frame until one exists.
			while(target==null)
			{
				target=GameObject.FindWithTag("Player");
				if(target==null) yield return null;
			}
		}
		// Only the walk state needs its first destination here.
		if(currentstate==State.walk)
		{
			agent.SetDestination(walkingpoints[currentpoint].position);

		}
	}
	
	// Update is called once per frame
	void Update () {

		if(isdead==false)
		{
			// Skips all behaviour until Start has found a target.
			if(target==null)
			{
				return;
			}
			//walk event
			if(currentstate==State.walk)
			{
				agent.speed=1.5f;
				currentanimation=walkanimation;
				agent.enabled=true;
				if(Vector3.Distance(transform.position,walkingpoints[currentpoint].position)<1)
				{
					// Wraps to the first point: with 4 points the index goes 3, then 0.
					if(currentpoint>=walkingpoints.Length-1)
					{
						currentpoint=0;
						
					}
					else
					{
						currentpoint++;
						
						
					}
					agent.SetDestination(walkingpoints[currentpoint].position);
				}

			}

			//walk event

			//atack event
			if(currentstate==State.attack)
			{
				if(Vector3.Distance(transform.position,target.transform.position)<1.7) //attack when close by
				{
					currentanimation=biteanimation;
					// The agent is disabled so the animal stands still while biting.
					agent.enabled=false;
					animationtimer+=Time.deltaTime;
					// With a 1.2 s bite clip, 5 damage lands every 1.2 s while the target is in
					// range; stepping out of range resets the count.
					if(animationtimer>=animation.GetClip(biteanimation).length)
					{
						Debug.Log("Decrease Player Health");
						target.GetComponent<DamageManager>().ApplyDamage(5);
						animationtimer=0f;
					}
					

				}
				else//if too far then target again
				{
					animationtimer=0f;
					agent.enabled=true;
					currentanimation=runanimation;
					agent.speed=3;
					agent.SetDestination(target.transform.position);

				}

			}
//atack event

			if(Vector3.Distance(transform.position,target.transform.position)<detecttarget)
			{
				// Set after the attack branch, so chasing starts on the next frame.
				currentstate=State.attack;
			}


			// Played after the branches, so the clip chosen in this frame is used.
			animation.Play(currentanimation);

		}
	}

	public void OnSwordHit()
	{
		// From 100 health, two hits leave exactly 0, which is not below 0, so a third hit is
		// needed to kill.
		health-=50;
		
		Instantiate(blood,transform.position,Quaternion.identity);
		if(health<0)
		{
			isdead=true;
		
			agent.enabled=false;
			animation.Play(dieanimation);

GameObject.FindGameObjectWithTag("Animals").GetComponent<AudioSource>().Play();

			Destroy(gameObject.GetComponent<BoxCollider>());
			levels.bearkill++;
		}
	}
	/// <summary>
	/// The same as OnSwordHit, but without a death sound and with a different kill counter.
	/// </summary>
	public void OnSwordHit1()
	{
		health-=50;
		Instantiate(blood,transform.position,Quaternion.identity);
		if(health<0)
		{
			isdead=true;
			agent.enabled=false;

animation.Play(dieanimation);

			Destroy(gameObject.GetComponent<BoxCollider>());

			levels.gaindakill++;
		}
	}


	/// <summary>
	/// Plays the sound on the object tagged animal3 and counts a lion kill.
	/// </summary>
	public void OnSwordHit2()
	{
		health-=50;
		Instantiate(blood,transform.position,Quaternion.identity);
		if(health<0)
		{
			isdead=true;
			agent.enabled=false;
			
			animation.Play(dieanimation);

GameObject.FindGameObjectWithTag("animal3").GetComponent<AudioSource>().Play();

			Destroy(gameObject.GetComponent<BoxCollider>());
			levels.lionkill++;
		}
	}
	/// <summary>
	/// Has no sound and counts a hippo kill.
	/// </summary>
	public void OnSwordHit3()
	{
		health-=50;
		Instantiate(blood,transform.position,Quaternion.identity);
		if(health<0)
		{
			isdead=true;
			agent.enabled=false;
			
			animation.Play(dieanimation);

			Destroy(gameObject.GetComponent<BoxCollider>());
			levels.hippokill++;
		}
	}












}

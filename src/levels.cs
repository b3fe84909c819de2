/*
 * Sets up and scores one level chosen by the static currentlevel. Start plays sound, finds labels
 * by tag, applies the saved volume to every AudioSource, destroys the objects the level does not
 * use and sets its time limit in seconds. Update copies the static counters, which other scripts
 * such as eyedetection raise, into labels, checks the level's goals and counts the timer down.
 * levelpass saves the next level as unlocked in PlayerPrefs and shows levelcomplete; levelfail
 * shows gameover.
 */
using UnityEngine;
using System.Collections;

public class levels : MonoBehaviour {

		/// <summary>
		/// Static fields keep their values when a scene reloads.
		/// </summary>
		public static int currentlevel=1;
		
		
		public static int bearkill;
		
		public GameObject bear1,bear2,bear3;
		public static int gaindakill;
		
		public GameObject gainda1,gainda2;
		public static int lionkill;
		
		public GameObject lion1,lion2,lion3;
		public static int hippokill;
		
		
		public GameObject hippo1,hippo2;
		public static int mankill;
		
		
		public GameObject man,man2,man3;
		
		// the scene objects
		public GameObject coin1,coin2,coin3,coin4,coin5;
		public GameObject diamond1,diamond2,diamond3,diamond4,diamond5;
		public static int scoreup;
		
		public dfPanel levelcomplete;
		public dfPanel gameover;
		public dfPanel mainpanel;
		public dfLabel bearlabel;
		public dfLabel lionlabel;
		public dfLabel hippolabel;
		
		public dfLabel manlabel;
		
		public dfLabel scorelabel;
		
		public dfLabel gaindalabel;
		public dfLabel time;
		public float timer;
		
		public GameObject sound;
		bool levelpassed;
		void Start () {
			sound.GetComponent<AudioSource>().Play();
			// Labels found by tag here replace inspector values. gaindalabel and scorelabel are
			// not looked up, so they must be assigned.
			bearlabel=GameObject.FindGameObjectWithTag("Bear").GetComponent<dfLabel>();
			time=GameObject.FindGameObjectWithTag("time").GetComponent<dfLabel>();
			
			lionlabel=GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>();
			
			manlabel= GameObject.FindGameObjectWithTag("man").GetComponent<dfLabel>();
			scorelabel.Text=scoreup.ToString();
			
			
			// The loop variable hides the sound field; every AudioSource, sound included, gets
			// volumevalue.
			AudioSource[] audiovoices=FindObjectsOfType<AudioSource>();
			foreach(AudioSource sound in audiovoices){
				sound.GetComponent<AudioSource>().volume=ProgressBarEvents.volumevalue;
			}
			
			// Each level block stands alone. Level 1 gives 170 seconds (2 : 50), hides the lion
			// label and removes man2, diamond4 and diamond5.
			if(currentlevel==1){
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=false;
				
				GameObject.FindGameObjectWithTag("man").GetComponent<dfLabel>().enabled=true;
				
				scorelabel.enabled=false;
				Destroy(man2);
				Destroy(diamond4);
				Destroy(diamond5);
				
				timer=170;
			}
			
			
			if(currentlevel==2)
			{
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=false;
				
				
				
				scorelabel.enabled=false;
				Destroy(man2);
				Destroy(man3);
				
				
				Destroy(hippo1);
				Destroy(hippo2);
			
				Destroy(coin1);
				
				
				Destroy(diamond3);
				
				timer=230;
				
				
			}
			
			
			
			if(currentlevel==3)
			{
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=true;
				
				
				
				scorelabel.enabled=true;
				Destroy(bear3);
				Destroy(man3);
				
				Destroy(hippo1);
				Destroy(hippo2);
			
				Destroy(coin3);
				
				Destroy(diamond1);
				Destroy(diamond2);
				
				Destroy(diamond3);
				
				timer=230;
				
				
				
				
			}
			
			
			
			if(currentlevel==4)
			{
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=true;
				
				scorelabel.enabled=true;
				Destroy(man);
				Destroy(hippo1);
				Destroy(hippo2);

				
				Destroy(diamond3);
				Destroy(diamond4);
				
				timer=270;
				
				
			
				
				
				
			}
			
			
			if(currentlevel==5)
			{
				
				// enable scorelabel and lionlabel
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=true;
				
				scorelabel.enabled=true;
				Destroy(bear2);
				Destroy(bear3);
				
				
				Destroy(hippo1);
				Destroy(hippo2);
			
				Destroy(diamond1);
				Destroy(diamond2);
				timer=300;
				
				
				
				
			}
			
			
			if(currentlevel==6)
			{
				
				// enable scorelabel and lionlabel
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=true;
				// Levels 6 and 7 hide the man label, and their goals need no man kills.
				GameObject.FindGameObjectWithTag("man").GetComponent<dfLabel>().enabled=false;
				
				scorelabel.enabled=true;
				Destroy(man);
				Destroy(man2);
				Destroy(man3);
				
				Destroy(hippo1);
				Destroy(hippo2);
			
				timer=360;
				
				
				
				
				
				
			}
			
			
			
			if(currentlevel==7)
			{
				// enable scorelabel and lionlabel
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=true;
				GameObject.FindGameObjectWithTag("man").GetComponent<dfLabel>().enabled=false;
				
				scorelabel.enabled=true;
				
				Destroy(man2);
				Destroy(man3);
				
				
				Destroy(hippo1);
				Destroy(hippo2);
				
				timer=360;
				
				
				
				
				
				
				
			}
			
			
			
			if(currentlevel==8)
			{
				// enable scorelabel and lionlabel
				GameObject.FindGameObjectWithTag("lion").GetComponent<dfLabel>().enabled=true;
				GameObject.FindGameObjectWithTag("man").GetComponent<dfLabel>().enabled=true;
				
				
				
				Destroy(bear3);
				Destroy(lion3);
				Destroy(hippo1);
				Destroy(hippo2);
				
				Destroy(man);
				Destroy(man2);
				
				
				timer=360;
				
				
				
				
				
				
				
			}
			
		
	}
	
	void Update ()
	{
		bearlabel.Text=bearkill.ToString();
		manlabel.Text=mankill.ToString();
		
		gaindalabel.Text=gaindakill.ToString();
		lionlabel.Text=lionkill.ToString();
		scorelabel.Text=scoreup.ToString();
		
		// Goals are checked every frame, so a levelpass coroutine starts on every frame the goal
		// holds. levelpassed makes the unlock save happen once, and keeps the countdown from
		// failing a passed level.
		if(currentlevel==1 && bearkill>=1 && mankill>=1 ){
			
			
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		if(currentlevel==2 && bearkill>=2 && mankill>=1 ){
			
		
			
			
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		// Level 3 needs at least one bear, lion and man kill and a scoreup of 20 or more.
		if(currentlevel==3 && bearkill>=1 && lionkill>=1 && mankill>=1 && scoreup>=20 ){
			
		
			
			
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		
		
		if(currentlevel==4 && bearkill>=1 && lionkill>=2 && mankill>=1 && scoreup>=20  ){
			
		
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		if(currentlevel==5 && bearkill>=1 && mankill>=2 && lionkill >=2 && scoreup>=30  ){
			
		
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		if(currentlevel==6 && bearkill>=2 &&  scoreup>=40 && lionkill>=3 ){
			
		
			
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		if(currentlevel==7 && bearkill>=1 && scoreup>=50 && lionkill>=2 ){
			
		
			
			StartCoroutine(levelpass());
			
			
			
		}
		
		
		if(currentlevel==8 && scoreup>=60 && lionkill>=2 && mankill>=1&& bearkill>=1){
			
		
			
			StartCoroutine(levelpass());
			
		}
		
		
		
		
		// Once time runs out, levelfail is started every frame, unless the level is passed.
		if(timer<=0 && !levelpassed){
			StartCoroutine(levelfail());
			
		}
		
		// The timer stops once below zero, so it ends at most one frame's time under 0.
		if(timer>=0){
			timer=timer-Time.deltaTime;
		}
		
		// The cast comes before the division, so 170 shows as 2 : 50 and 125 as 2 : 5 with no zero
		// padding, and a value just under 0 shows 0 : 0.
		time.Text=((int)timer/60).ToString() + " : "+((int)timer%60).ToString();
	}
	
	/// <summary>
	/// Lets other components start the fail sequence without waiting for the timer.
	/// </summary>
	public void startlevelfailcouroutine(){
			
			StartCoroutine(levelfail());
	}
	
	IEnumerator levelpass(){
		
		// GetInt gives 0 when level was never saved, and the stored value only rises. On level 3,
		// a saved 2 becomes 4, a saved 5 stays, and values above 8 are left alone.
		if(PlayerPrefs.GetInt("level")<=8 && !levelpassed && PlayerPrefs.GetInt("level")<currentlevel+1)
		{
			PlayerPrefs.SetInt("level",currentlevel+1);
		}
		// Set before the wait, so coroutines started later skip the save.
		levelpassed=true;
		yield return new WaitForSeconds(2);
		Debug.Log("levelcomplete="+bearkill);
		mainpanel.gameObject.SetActive(false);
		levelcomplete.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Started again every frame while the time is up; each run sets the same two panel states
	/// after one second.
	/// </summary>
	IEnumerator levelfail(){
		yield return new WaitForSeconds(1);
		Debug.Log("levelcomplete="+bearkill);
		mainpanel.gameObject.SetActive(false);
		gameover.gameObject.SetActive(true);
	}
}

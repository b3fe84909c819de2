/*
 * Starts an asynchronous load of the level index held in the static loadlevelnumber, which another
 * script sets before this scene opens, and each frame copies the load's 0–1 progress into the
 * loading bar.
 */
using UnityEngine;
using System.Collections;

public class load : MonoBehaviour
{

	public dfProgressBar loadingbar;

	AsyncOperation asyn;
	public static int loadlevelnumber; 


	// Use this for initialization
	void Start ()
	{
    if (GoogleAnalytics.instance)
        GoogleAnalytics.instance.LogScreen("loading");
		Time.timeScale = 1;
		StartCoroutine (loadlevel (loadlevelnumber));	
	
		



	}


	IEnumerator loadlevel (int levelname)
	{

		asyn = Application.LoadLevelAsync (levelname);
	
	
	    
			yield return asyn;
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (asyn != null) {
			loadingbar.Value = asyn.progress;
		
		

			Debug.Log ("loadingbar; " + loadingbar.Value);
		

	
		}

	
	}
}

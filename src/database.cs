/*
 * Sets the saved level count to 1 on first run, then restyles and enables one level button per
 * unlocked level, starting from the first entry in b1. Each frame it saves PlayerPrefs, and
 * holding Delete erases all saved data.
 */
using UnityEngine;

public class database : MonoBehaviour {
	public dfButton[] b1;




	// Use this for initialization
	void Start () {


		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("mainmenu");
		}
		if(!PlayerPrefs.HasKey("level")){
			PlayerPrefs.SetInt("level",1);
		}

		for(int i=0;i<PlayerPrefs.GetInt("level"); i++){
			b1[i].BackgroundSprite = null;
			b1[i].IsInteractive = true;
			b1[i].GetComponent<dfButton>().Width = 166;
			b1[i].GetComponent<dfButton>().Height = 160;
			b1[i].GetComponent<dfButton>().Position = new Vector3(0,0,0);
		}

	}
	
	// Update is called once per frame
	void Update () {
		PlayerPrefs.Save();

		if(Input.GetKey(KeyCode.Delete)){
			PlayerPrefs.DeleteAll();
			Debug.Log("Deleted");
		}

	}
}

/*
 * Handles every click from the menu's dfGUI controls in one OnClick that dispatches on the
 * control's name. Navigation buttons swap which dfPanel is active. Buttons "1" to "8" pick a
 * level, reset the shared kill, score and health statics, and show the brief panel. "play2" opens
 * scene 1 after passing level 2 through load.loadlevelnumber, and other buttons open store pages
 * or quit. Most level and panel buttons show an interstitial ad and then request the next one.
 */
using UnityEngine;

public class mainscript : MonoBehaviour
{
	
	/// <summary>
	/// Panels are switched with SetActive; each navigation branch hides one panel and shows
	/// another.
	/// </summary>
	public dfPanel main;
	public dfPanel optionpanel;
	public dfPanel quitpanel;
	public dfPanel selectpanel;
	public dfPanel brief;
	/// <summary>
	/// Its AudioSource plays on every click, before any name is checked.
	/// </summary>
	public GameObject buttonclick;
	
	// Use this for initialization
	void Start ()
	{
    // Requests the first interstitial; each later ShowInterstitialAd below is followed by
    // LoadInterstitialAd(true) to request the next one.
    AdmobAd.Instance().LoadInterstitialAd();
	}

	/// <summary>
	/// The name checks are separate ifs rather than else-ifs, so every check runs on each click and
	/// any branch whose name matches executes.
	/// </summary>
	public void OnClick (dfControl control, dfMouseEventArgs mouseEvent)
	{
		
		
		buttonclick.GetComponent <AudioSource> ().Play ();

		// A level button stores the choice in levels.currentlevel, zeroes the per-run kill
		// counters and score, sets hp to 100, and swaps the select panel for the brief panel; no
		// scene is loaded here.
		if (control.name == "1")
		{

      // Restores normal time in case the game was left paused with timeScale 0.
      Time.timeScale = 1;
			levels.currentlevel = 1;

      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;
      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
		}

    if (control.name == "2")
    {

      Time.timeScale = 1;
      levels.currentlevel = 2;

      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);

    }

    if (control.name == "3")
    {

      Time.timeScale = 1;
      levels.currentlevel = 3;
      // From level 3 upward PlayerPrefs are also written to disk; levels 1 and 2 do not call Save.
      PlayerPrefs.Save();
      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
    }

    // Moves from the main menu to level selection.
    if (control.name == "play")
    {
      main.gameObject.SetActive (false);
      selectpanel.gameObject.SetActive (true);
      Debug.Log ("play=");
    }

    if (control.name == "4")
    {

      Time.timeScale = 1;

      levels.currentlevel = 4;
      PlayerPrefs.Save();
      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
    }

    if (control.name == "5")
    {

      Time.timeScale = 1;
      levels.currentlevel = 5;
      PlayerPrefs.Save();
      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
    }

    if (control.name == "6")
    {

      Time.timeScale = 1;

      levels.currentlevel = 6;
      PlayerPrefs.Save();
      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
    }

    if (control.name == "7")
    {

      Time.timeScale = 1;

      levels.currentlevel = 7;
      PlayerPrefs.Save();
      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
    }

    if (control.name == "8")
    {
      Time.timeScale = 1;

      levels.currentlevel = 8;
      PlayerPrefs.Save();
      levels.bearkill=0;
      levels.gaindakill=0;
      levels.lionkill=0;
      levels.hippokill=0;
      levels.mankill=0;
      levels.scoreup=0;
      DamageManager.hp = 100;


      selectpanel.gameObject.SetActive (false);
      brief.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
    }

    if (control.name == "play2")
    {
	  Time.timeScale = 1;
       
			// The static is set before the scene change, so a load component started in scene 1
			// reads 2 in its Start and loads that level asynchronously.
			load.loadlevelnumber = 2;
			Application.LoadLevel (1);
		}
		// Returns from level selection to the main menu.
		if (control.name == "back1") {
			main.gameObject.SetActive (true);
      selectpanel.gameObject.SetActive (false);
		
		}
		if (control.name == "option") {
			main.gameObject.SetActive (false);
			optionpanel.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
		}
		if (control.name == "moregames") {
			Application.OpenURL ("");
			
		}
		if (control.name == "back") {
			optionpanel.gameObject.SetActive (false);
			main.gameObject.SetActive (true);
		}
		// "yes" and "no" belong to the quit panel opened by "exit"; "no" restores timeScale and
		// returns to the main menu.
		if (control.name == "yes") {
			Application.Quit ();
			
		}

		if (control.name == "no") {
      Time.timeScale = 1;
			quitpanel.gameObject.SetActive (false);
			main.gameObject.SetActive (true);
      AdmobAd.Instance().ShowInterstitialAd();
      AdmobAd.Instance().LoadInterstitialAd(true);
		}
		
		

				if (control.name == "exit") {
			main.gameObject.SetActive (false);
			quitpanel.gameObject.SetActive (true);
			
		}
		if (control.name == "moregames") {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
			
		}
		// These buttons only open external store pages and change no game state.
		if (control.name == "rateus") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.jungle.game");
			
		}
		if (control.name == "dear") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.deer.game");
			
		}
		if (control.name == "lion") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.desert.game");
			
		}
		if (control.name == "sniper") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.tank.game&hl=en");
			
		}
	}
	
}

/*
 * Routes clicks from the dfGUI buttons to game actions by comparing the clicked control's name.
 * The level-end and menu buttons show an ad, reset the static kill counters and score in levels,
 * and reload scene 0. The pause, resume and quit-confirmation buttons swap which panel is active
 * and set Time.timeScale. Start prepares both ad providers before any click tries to show one.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class buttonscript : MonoBehaviour {
	public dfPanel levelcomplete;
	public dfPanel mainpanel;
	public dfPanel pausepanel;
	public dfPanel quitpanel;
	public GameObject buttonclick;


		void Start (){
			AdmobAd.Instance().LoadInterstitialAd();

		if (Advertisement.isSupported) {
			// Unity Ads is initialized only where the platform supports it; the IsReady checks in
			// OnClick fall back to the AdMob interstitial otherwise.
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		} else {
			Debug.Log("Platform not supported");
		}
	}

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) 
	{
		buttonclick.GetComponent<AudioSource>().Play();
		if(control.name == "next") {
			// Prefers a Unity ad; when none is ready, it shows the AdMob interstitial and requests
			// the next one right away so a later click has one loaded.
			if (Advertisement.IsReady()) {
				Advertisement.Show();
			}
			else {
                AdmobAd.Instance().ShowInterstitialAd();
				AdmobAd.Instance().LoadInterstitialAd(true);
			}
			// Time scale is set back to 1 because the pause button can leave it at 0, and
			// Time.timeScale carries over into the reloaded scene.
			Time.timeScale = 1;
			scene1load.haspasssed = true;
			levels.bearkill = 0;
			levels.gaindakill = 0;
			levels.lionkill = 0;
			levels.hippokill = 0;
			levels.mankill = 0;
			levels.scoreup = 0;
			// Unlike restart, next advances currentlevel before reloading scene 0, so the reloaded
			// scene sees the following level.
			levels.currentlevel++;
			Application.LoadLevel(0);
		}
		if(control.name == "restart") {
			
			if (Advertisement.IsReady()) {
				Advertisement.Show();
			}
			else {
                AdmobAd.Instance().ShowInterstitialAd();
                AdmobAd.Instance().LoadInterstitialAd(true);
			}
			Time.timeScale = 1;
			scene1load.haspasssed = true;
			levels.bearkill = 0;
			levels.gaindakill = 0;
			levels.lionkill = 0;
			levels.hippokill = 0;
			levels.mankill = 0;
			levels.scoreup = 0;
			Application.LoadLevel(0);
		}
		
		
		if(control.name == "pausebutton") {
			Time.timeScale = 0;
			mainpanel.gameObject.SetActive(false);
			pausepanel.gameObject.SetActive(true);
		}
		
		if(control.name == "resume") {
			pausepanel.gameObject.SetActive(false);
			mainpanel.gameObject.SetActive(true);
			Time.timeScale = 1;
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
		}
		if(control.name == "restart2") {
			
			if (Advertisement.IsReady()) {
				Advertisement.Show();
			}
			else {
                AdmobAd.Instance().ShowInterstitialAd();
                AdmobAd.Instance().LoadInterstitialAd(true);
			}

			Time.timeScale = 1;
			scene1load.haspasssed = true;
			levels.bearkill = 0;
			levels.gaindakill = 0;
			levels.lionkill = 0;
			levels.hippokill = 0;
			levels.mankill = 0;
			levels.scoreup = 0;
			Application.LoadLevel(0);
		}
		
		if(control.name == "yes") {
			Application.Quit();
		}
		
		if(control.name == "no") {
			Time.timeScale = 1;
			scene1load.haspasssed = true;
			quitpanel.gameObject.SetActive(false);
			mainpanel.gameObject.SetActive(true);
		}
		
		if(control.name == "mainmenu2"){
			Time.timeScale = 1;
			// Both main-menu buttons set haspasssed to false, while the restart and next paths set
			// it to true before reloading the same scene.
			scene1load.haspasssed = false;
			Application.LoadLevel(0);
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(true);
		}
		

		if(control.name == "mainmenu") {
		
			if (Advertisement.IsReady()) {
				Advertisement.Show();
			}
			else {
                AdmobAd.Instance().ShowInterstitialAd();
                AdmobAd.Instance().LoadInterstitialAd(true);
			}
			Time.timeScale = 1;
			scene1load.haspasssed = false;
			Application.LoadLevel(0);
		}
	}
}

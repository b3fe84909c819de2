// Stand-ins for the ad and analytics kits (AdMob plug-in, Unity Ads, Google Analytics): no
// network, no ads shown, nothing sent. An interstitial "loads" at once and "shows" as a log line.
using UnityEngine;

public class AdmobAd
{
	internal static AdmobAd instance; // Host.Reset clears it: a fresh run has no interstitial loaded
	bool loaded;

	public static AdmobAd Instance () { return instance ?? (instance = new AdmobAd ()); }
	public void LoadInterstitialAd () { LoadInterstitialAd (false); }
	public void LoadInterstitialAd (bool showWhenLoaded) { loaded = true; }
	public void ShowInterstitialAd ()
	{
		if (!loaded) return;
		loaded = false;
		Debug.Log ("AdMob interstitial shown");
	}
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	void Awake () { instance = this; }
	public void LogScreen (string title) { Debug.Log ("GoogleAnalytics screen: " + title); }
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported { get { return false; } }
		public static void Initialize (string appId, bool testMode) { }
		public static bool IsReady () { return false; }
		public static void Show () { }
	}
}

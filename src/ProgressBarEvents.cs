/*
 * Keeps one volume level in a static field so it lasts across scene loads. Start shows it on the
 * attached progress bar, and each change copies the bar's value to every AudioSource found and
 * stores it.
 */
using UnityEngine;

public class ProgressBarEvents : MonoBehaviour {

	public static float volumevalue=1f;

	void Start()
	{
		this.gameObject.GetComponent<dfProgressBar>().Value=volumevalue;
	}
	
	public void OnValueChanged(dfControl control, float value)
	{
		AudioSource[] sounds = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
			foreach(AudioSource sound in sounds)
			{
			
			sound.GetComponent<AudioSource>().volume=control.GetComponent<dfProgressBar>().Value;
		}
		volumevalue=control.GetComponent<dfProgressBar>().Value;
	}
}

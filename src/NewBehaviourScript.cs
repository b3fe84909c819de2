using UnityEngine;

/// <summary>
/// Escape freezes the game and swaps the main panel for the quit panel, raised above other
/// controls.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {
public dfPanel quit;
	public dfPanel main;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

		if(Input.GetKeyDown(KeyCode.Escape))
		{


			Time.timeScale = 0.0f;
			main.gameObject.SetActive(false);
			quit.gameObject.SetActive(true);
			quit.ZOrder=12;
		}
	}
}

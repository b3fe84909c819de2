using UnityEngine;

/// <summary>
/// Holds the static started flag; the component does nothing itself.
/// </summary>
public class animalAI : MonoBehaviour {

	// Use this for initialization

	public static bool started=true;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

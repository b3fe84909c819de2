using UnityEngine;

/// <summary>
/// Menu scene start: next, restart and "no" set haspasssed, so the menu opens straight on the
/// brief of levels.currentlevel; the menu buttons clear it and the main panel shows.
/// </summary>
public class scene1load : MonoBehaviour {
	public static bool haspasssed;
	public dfPanel main, brief;

	void Start () {
		if(haspasssed)
		{
			main.gameObject.SetActive(false);
			brief.gameObject.SetActive(true);
		}
	}
}

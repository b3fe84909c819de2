/*
 * Two static GUI flags shared across scripts; MISSITIONMANAGER clears guienable1.
 */
using UnityEngine;

public class Gamemanager : MonoBehaviour {
	public static bool guienabled=true;
	public static bool guienable1=true;
}

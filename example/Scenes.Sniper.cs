using UnityEngine;

public static partial class Scenes
{
	// ---- 3: sniper missions ----

	static void Sniper ()
	{
	}
}

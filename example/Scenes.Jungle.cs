using UnityEngine;

public static partial class Scenes
{
	// ---- 2: jungle level ----

	static void Jungle ()
	{
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: clean engine, its own saved-progress file, the game's statics
/// at their first values, and the console captured so log lines can be checked.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter ();
	readonly TextWriter console = Console.Out;
	protected readonly string Prefs = Path.GetTempFileName ();

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Prefs);
		Host.Reset ();
		Scenes.Register ();
		levels.currentlevel = 1;
		levels.bearkill = levels.gaindakill = levels.lionkill = levels.hippokill = levels.mankill = levels.scoreup = 0;
		DamageManager.hp = 100;
		scene1load.haspasssed = false;
		ProgressBarEvents.volumevalue = 1f;
		load.loadlevelnumber = 0;
		playermove.picksword = false;
		MISSITIONMANAGER.missionnumber = 9;
		MISSITIONMANAGER.enemykilled = MISSITIONMANAGER.bulletfired = 0;
		MISSITIONMANAGER.headshot = false;
		Gamemanager.guienabled = Gamemanager.guienable1 = true;
		Console.SetOut (Log);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (Prefs);
	}

	/// <summary>Loads a scene by build index and runs its first frame.</summary>
	protected static void Start (int scene)
	{
		Host.Load (scene);
		Host.Frame ();
	}

	/// <summary>Feeds typed commands, as a player types them into the example.</summary>
	protected static void Type (params string[] lines)
	{
		foreach (var line in lines) Program.Execute (line);
	}

	/// <summary>Plays on in a frame that must end: one that never returns fails the test instead of hanging the run.</summary>
	protected static void Returns (Action play) { Assert.True (System.Threading.Tasks.Task.Run (play).Wait (10000), "a frame never returned"); }

	/// <summary>Saved progress as a player who reached that level has it.</summary>
	protected void SaveLevel (int level) { File.WriteAllText (Prefs, "level=" + level); }

	protected static string Text (string label) { return Find (label).GetComponent<dfLabel> ().Text; }
	protected static GameObject Find (string name) { return GameObject.Find (name); }
	protected static bool Shown (string name) { var g = GameObject.Find (name); return g != null && g.activeInHierarchy; }
}

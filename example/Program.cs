using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game at scene 0 (or the build index given, and for scene 3 the mission number, 1-9,
/// that the mission chooser outside this code would set) and feeds one typed command a line:
/// click NAME, key KEYCODE, hold BUTTON, release BUTTON, stick ID X Y, slide NAME VALUE,
/// wait SECONDS, screen. It ends at the end of input or when the game quits.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		Scenes.Register ();
		if (args.Length > 1) MISSITIONMANAGER.missionnumber = int.Parse (args[1]);
		Host.Load (args.Length > 0 ? int.Parse (args[0]) : 0);
		Host.Frame ();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine ()) != null) Execute (line);
		PlayerPrefs.Save ();
		return 0;
	}

	/// <summary>Runs one typed command; every command but wait and screen lasts one frame.</summary>
	public static void Execute (string line)
	{
		string[] word = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0]) {
		case "click":
			var control = Control<dfControl> (word[1]);
			if (control == null || !control.Click ()) Console.WriteLine ("cannot click " + word[1]);
			break;
		case "key": Input.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), word[1], true)); break;
		case "hold": Input.HoldButton (word[1]); break;
		case "release": Input.ReleaseButton (word[1]); break;
		case "stick":
			foreach (var stick in UnityEngine.Object.FindObjectsOfType<dfTouchJoystick> ().Where (s => s.JoystickID == word[1]))
				stick.JoystickPosition = new Vector2 (Number (word[2]), Number (word[3]));
			break;
		case "slide":
			var bar = Control<dfProgressBar> (word[1]);
			if (bar == null) Console.WriteLine ("no bar " + word[1]); else bar.Value = Number (word[2]);
			break;
		case "wait": Host.Run (Number (word[1])); return;
		case "screen": Screen (); return;
		default: Console.WriteLine ("unknown command: " + word[0]); return;
		}
		Host.Frame ();
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static T Control<T> (string name) where T : dfControl
	{
		var g = GameObject.Find (name);
		return g ? g.GetComponent<T> () : null;
	}

	/// <summary>Prints every active panel, enabled label, progress bar and button.</summary>
	public static void Screen ()
	{
		Console.WriteLine ("scene " + Application.loadedLevel);
		foreach (var c in UnityEngine.Object.FindObjectsOfType<dfControl> ()) {
			if (c is dfPanel) Console.WriteLine ("panel " + c.name);
			else if (c is dfLabel label && label.enabled) Console.WriteLine ("  label " + c.name + ": " + label.Text.Replace ("\n", "\\n"));
			else if (c is dfProgressBar bar) Console.WriteLine ("  bar " + c.name + ": " + bar.Value.ToString (CultureInfo.InvariantCulture));
			else if (c is dfButton) Console.WriteLine ("  button " + c.name + (c.IsInteractive ? "" : " locked"));
		}
	}
}

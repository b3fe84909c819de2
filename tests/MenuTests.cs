/*
 * Drives the menu scene (scene 0) by clicking panels and buttons by name, then reads the log, the
 * saved-progress file at Prefs and the static game state. Restart reuses the same progress file,
 * so saved levels carry over. Unlocked opens the level select from the main panel and reports
 * which of the eight level buttons accept clicks. Lines picks logged lines by their prefix for the
 * loading bar, store links and ad messages.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu, played through typed commands, then the rules it rests on.</summary>
public class MenuTests : GameTest
{
	// Quits and starts the game again on the same saved-progress file.
	static void Restart () { Host.Reset (); Start (0); }
	/// <summary>
	/// Every audio source in the current scene, used to check volume on each.
	/// </summary>
	static AudioSource[] Sounds () { return UnityEngine.Object.FindObjectsOfType<AudioSource> (); }

	// Opens the level select and lists the level buttons a player can press.
	static string Unlocked ()
	{
		Type ("click play");
		// The level buttons are named "1" to "8"; the result lists the interactive ones in that
		// order.
		return string.Concat ("12345678".Where (n => Find (n.ToString ()).GetComponent<dfButton> ().IsInteractive));
	}

	string[] Lines (string start)
	{
		// Trailing carriage returns are cut, so prefixes and whole lines compare the same on any
		// line ending.
		return Log.ToString ().Split ('\n').Select (l => l.TrimEnd ('\r')).Where (l => l.StartsWith (start)).ToArray ();
	}

	[Fact]
	public void MenuNavigation ()
	{
		Start (0);
		Assert.True (Shown ("main"));
		Type ("click play");
		Assert.True (Shown ("select") && !Shown ("main"));
		Type ("click back1");
		Assert.True (Shown ("main") && !Shown ("select"));
		Type ("click option");
		// Opening options logs exactly one interstitial line.
		Assert.True (Shown ("volume") && !Shown ("main")); // the option panel (a main button is named option too)
		Assert.Single (Lines ("AdMob interstitial shown"));
		Type ("click back");
		Assert.True (Shown ("main") && !Shown ("volume"));
		Type ("key Escape", "click no");
		Assert.True (Shown ("main") && !Shown ("quit"));
		Assert.Equal (1f, Time.timeScale);
		Type ("click exit");
		Assert.True (Shown ("quit") && !Shown ("main"));
		Type ("click yes");
		Assert.True (Host.QuitRequested);
		// No click in the walk-through was refused.
		Assert.DoesNotContain ("cannot click", Log.ToString ());
	}

	[Fact]
	public void LevelChoiceResetsAndTypesBrief ()
	{
		levels.currentlevel = 5;
		levels.bearkill = levels.gaindakill = levels.lionkill = levels.hippokill = levels.mankill = 2;
		levels.scoreup = 40;
		DamageManager.hp = 15;
		Start (0);
		Type ("click play", "click 2");
		// With no saved progress, level 2 is locked and the current level stays 5.
		Assert.Contains ("cannot click 2", Log.ToString ());
		Assert.Equal (5, levels.currentlevel);
		Type ("click 1");
		Assert.True (Shown ("brief") && !Shown ("select"));
		// Choosing a level resets all counters and score and restores hp to 100.
		Assert.Equal (1, levels.currentlevel);
		Assert.Equal (0, levels.bearkill + levels.gaindakill + levels.lionkill + levels.hippokill + levels.mankill + levels.scoreup);
		Assert.Equal (100, DamageManager.hp);
		// The brief is typed about a character each 0.2 s: "k" at once, "kill 1" after a second,
		// and all 35 characters after 7 s.
		Assert.Equal ("k", Text ("textwrite"));
		Type ("wait 1");
		Assert.Equal ("kill 1", Text ("textwrite"));
		Type ("wait 6");
		Assert.Equal ("kill 1 bear and 1 man with in 170s.", Text ("textwrite"));
	}

	[Fact]
	public void ProgressSavedAndDeleteWipesIt ()
	{
		Start (0);
		Type ("wait 0.1");
		// The first run writes level 1 as the saved progress.
		Assert.Equal ("level=1", File.ReadAllText (Prefs).Trim ());
		SaveLevel (4);
		Restart ();
		Assert.Equal ("1234", Unlocked ());
		// The Delete key wipes the saved level, so only level 1 is open after a restart.
		Type ("key Delete", "wait 0.1");
		Assert.DoesNotContain ("level", File.ReadAllText (Prefs));
		Restart ();
		Assert.Equal ("1", Unlocked ());
	}

	[Fact]
	public void Play2LoadsTheJungleThroughTheLoadingBar ()
	{
		Start (0);
		Type ("click play", "click 1", "click play2");
		// Play2 first loads the loading scene, which logs bar values as it goes.
		Assert.Equal (1, Application.loadedLevel);
		for (int i = 0; i < 10 && Application.loadedLevel == 1; i++) Type ("wait 0.02");
		// Substring (12) skips the 12 characters of "loadingbar; "; the values are rounded to two
		// places.
		var bar = Lines ("loadingbar; ").Select (l => Math.Round (double.Parse (l.Substring (12), CultureInfo.InvariantCulture), 2));
		// The bar reports 0 to 0.8 in steps of 0.2, then 0.9, before scene 2 opens.
		Assert.Equal (new[] { 0, 0.2, 0.4, 0.6, 0.8, 0.9 }, bar);
		Assert.Equal (2, Application.loadedLevel);
		Type ("wait 0.02");
		var time = GameObject.FindWithTag ("time").GetComponent<dfLabel> ();
		// Level 1's countdown starts as in the jungle tests.
		Assert.Equal ("2 : 49", time.Text);
		Type ("wait 10");
		Assert.Equal ("2 : 39", time.Text);
	}

	[Fact]
	public void StoreLinks ()
	{
		Start (0);
		Type ("click moregames", "click rateus", "click dear", "click lion", "click sniper");
		var store = "OpenURL: https://play.google.com/store/apps/";
		// Each of the five buttons logs one OpenURL line, in click order.
		Assert.Equal (new[] { "developer?id=ExampleStudio", "details?id=com.example.jungle.game", "details?id=com.example.deer.game",
			"details?id=com.example.desert.game", "details?id=com.example.tank.game&hl=en" }.Select (s => store + s), Lines ("OpenURL: http"));
	}

	[Fact]
	public void VolumeCarriesToTheLevelAndBack ()
	{
		Start (0);
		Type ("click option", "slide volume 0.4");
		// The slider sets every audio source to 0.4, this scene's and then the level's.
		Assert.All (Sounds (), s => Assert.Equal (0.4f, s.volume));
		Type ("click back", "click play", "click 1", "click play2", "wait 0.2");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotEmpty (Sounds ());
		Assert.All (Sounds (), s => Assert.Equal (0.4f, s.volume));
		Type ("click pausebutton", "click mainmenu", "wait 0.1", "click option");
		Assert.Equal (0, Application.loadedLevel);
		// Back in the menu the slider still shows 0.4.
		Assert.Equal (0.4f, Find ("volume").GetComponent<dfProgressBar> ().Value);
	}

	[Fact]
	public void EscapeStopsTimeAndAsksToQuit ()
	{
		Start (0);
		Type ("key Escape");
		float now = Time.time;
		Type ("wait 1");
		// Escape sets time scale to 0, so Time.time does not move during the wait.
		Assert.Equal (now, Time.time);
		Assert.True (Shown ("quit") && !Shown ("main"));
		// The quit panel has ZOrder 12.
		Assert.Equal (12, Find ("quit").GetComponent<dfPanel> ().ZOrder);
	}

	[Theory]
	[InlineData (2, "12")]
	[InlineData (9, "12345678")] // saved by passing level 8: the loop runs past the last button
	public void SavedLevelUnlocksTheButtonsUpToIt (int saved, string unlocked)
	{
		// Saving 9 opens all eight buttons.
		SaveLevel (saved);
		Start (0);
		Assert.Equal (unlocked, Unlocked ());
	}

	[Theory]
	[InlineData (6, "8")]
	public void LockedLevelButtonIsRefused (int saved, string button)
	{
		SaveLevel (saved);
		// Set to the saved level, so the refused click can be shown to leave it unchanged.
		levels.currentlevel = saved;
		Start (0);
		Type ("click play", "click " + button);
		Assert.Contains ("cannot click " + button, Log.ToString ());
		Assert.True (Shown ("select") && !Shown ("brief"));
		Assert.Equal (saved, levels.currentlevel);
	}

	[Theory]
	[InlineData (2, "kill 2 bear and 1 man with in 230s.")]
	[InlineData (3, "kill 1 bear ,1 man ,1 lion and pick 2\n\n coin with in 230s.")]
	[InlineData (4, "kill 1 man ,1 bear ,2 lion and pick 3\n\n coin with in 270s.")]
	[InlineData (5, "kill 2 lion ,2 man ,1 bear and pick 2\n\n coin with in 300s.")]
	[InlineData (6, "kill 3 lion ,2 bear and pick 4\n\n coin with in 360s.")]
	[InlineData (7, "kill 2 lion ,1 bear and pick 6\n\n coin with in 360s.")]
	[InlineData (8, "kill 2 lion ,1 man ,1 bear and pick 6\n\n coin with in 360s.")]
	public void BriefTypesTheChosenLevelsGoal (int level, string goal)
	{
		SaveLevel (8);
		Start (0);
		// Waits 0.2 s per character plus 0.2, long enough for the brief to finish; the invariant
		// culture keeps a period as the decimal mark.
		Type ("click play", "click " + level, "wait " + (goal.Length * 0.2f + 0.2f).ToString (CultureInfo.InvariantCulture));
		Assert.Equal (level, levels.currentlevel);
		Assert.Equal (goal, Text ("textwrite"));
	}
}

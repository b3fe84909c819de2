/*
 * Plays level N of the jungle scene by setting the static levels.currentlevel, and optionally the
 * saved progress, before Start. It then reads which placed animals, soldiers and pickups were
 * removed, which labels are enabled, the countdown text and the panels shown. The kill counters on
 * levels and DamageManager.hp are static and outlive a scene, so tests write them directly to
 * stand for kills and earlier damage. The theories list each level's layout, countdown and goal,
 * and its button results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jungle level's setup, countdown, goals, buttons, health and coins, played in scene 2, then the rules they rest on.</summary>
public class JungleLevelTests : GameTest
{
	/// <summary>
	/// Every animal, soldier and pickup the scene can hold; Gone reports those a level removed.
	/// </summary>
	static readonly string[] Placed = ("bear1 bear2 bear3 gainda1 gainda2 lion1 lion2 lion3 hippo1 hippo2 man man2 man3 "
		+ "coin1 coin2 coin3 coin4 coin5 diamond1 diamond2 diamond3 diamond4 diamond5").Split (' ');

	// Plays level N: the saved progress says N is unlocked, as when the player chose it in the menu.
	void Play (int level, int saved = 0)
	{
		// Progress is only saved when a level is given.
		if (saved > 0) SaveLevel (saved);
		levels.currentlevel = level;
		Start (2);
	}

	// The animals, men and pickups no longer in the scene (the label "man" shares a soldier's name).
	static string Gone ()
	{
		// Objects found by tag plus every pickcoin; Except keeps Placed's order, so expected
		// strings follow it.
		var here = new[] { "Animals", "animal2", "animal3", "animal4", "Enemy" }.SelectMany (GameObject.FindGameObjectsWithTag).Select (g => g.name)
			.Concat (UnityEngine.Object.FindObjectsOfType<pickcoin> ().Select (p => p.name));
		return string.Join (" ", Placed.Except (here));
	}

	static string Labels () { return string.Join (" ", UnityEngine.Object.FindObjectsOfType<dfLabel> ().Where (l => l.enabled).Select (l => l.name)); }
	static string Clock () { return Level ().time.Text; } // also while the main panel is hidden
	static float Bar () { return Find ("health").GetComponent<dfProgressBar> ().Value; }
	static levels Level () { return Find ("Levels").GetComponent<levels> (); }
	/// <summary>
	/// All kill counters plus score; 0 after a restart or a move to the next level.
	/// </summary>
	static int Counters () { return levels.bearkill + levels.gaindakill + levels.lionkill + levels.hippokill + levels.mankill + levels.scoreup; }
	static void Kills (int bear, int lion, int man, int score) { levels.bearkill = bear; levels.lionkill = lion; levels.mankill = man; levels.scoreup = score; }

	// Puts an object where it would walk to: the player onto a pickup, an animal beside the player.
	static void Move (string name, Vector3 to) { Find (name).transform.position = to; }
	/// <summary>
	/// The player goes 0.5 below the pickup, then two frames let it be collected.
	/// </summary>
	static void Walk (string pickup) { Move ("Warrior", Find (pickup).transform.position - new Vector3 (0, 0.5f, 0)); Type ("wait 0.04"); }

	[Fact]
	public void Level3SetUp ()
	{
		Play (3);
		Assert.Equal ("bear3 hippo1 hippo2 man3 coin3 diamond1 diamond2 diamond3", Gone ());
		Assert.Equal ("bear time lion man score gainda", Labels ());
		Assert.Equal ("3 : 49", Text ("time")); // 230 s less the first frame
	}

	[Fact]
	public void CountdownThenGameOverASecondAfterTimeOut ()
	{
		Play (1);
		// Level 1 has 170 s, shown as minutes : seconds after the first frame; 10 s later it reads
		// "2 : 39".
		Assert.Equal ("2 : 49", Text ("time"));
		Type ("wait 10");
		Assert.Equal ("2 : 39", Text ("time"));
		// The timer runs out on the next frame; the game-over panel comes about a second later,
		// not yet at 0.92 s but by 1.12 s.
		Level ().timer = 0.01f;
		Type ("wait 0.02", "wait 0.9");
		Assert.Equal ("0 : 0", Text ("time"));
		Assert.True (Shown ("main") && !Shown ("gameover"));
		Type ("wait 0.2");
		Assert.True (Shown ("gameover") && !Shown ("main"));
	}

	[Fact]
	public void Level1PassedSavesLevel2ThenNextOpensItsBrief ()
	{
		Play (1);
		// One bear and one man meet level 1's goal; the counters show on their labels and level 2
		// is saved at once.
		Kills (1, 0, 1, 0);
		Type ("wait 0.02");
		Assert.Equal ("1", Text ("bear"));
		Assert.Equal ("1", Text ("man"));
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		// The complete panel comes about 2 s after the goal, not before 1.92 s.
		Type ("wait 1.9");
		Assert.True (Shown ("main") && !Shown ("levelcomplete"));
		Type ("wait 0.2");
		Assert.True (Shown ("levelcomplete") && !Shown ("main"));
		// Time running out behind the complete panel brings no game-over panel.
		Level ().timer = 0.01f;
		Type ("wait 1.5");
		Assert.True (Shown ("levelcomplete") && !Shown ("gameover"));
		// Next loads the menu scene with level 2's brief shown and the counters reset.
		Type ("click next", "wait 1.5");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Shown ("brief") && !Shown ("main"));
		Assert.Equal (2, levels.currentlevel);
		Assert.Equal (0, Counters ());
		Assert.StartsWith ("kill 2 ", Text ("textwrite"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt ()
	{
		Play (1);
		Assert.Contains ("Platform not supported", Log.ToString ());
		Type ("click pausebutton", "wait 1");
		// Pause stops time, so the clock still reads "2 : 49" a second later; Resume lets it tick
		// again.
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("pause") && !Shown ("main"));
		Assert.Equal ("2 : 49", Clock ());
		Type ("click resume", "wait 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Shown ("main") && !Shown ("pause"));
		Assert.Equal ("2 : 48", Text ("time"));
		Assert.Contains ("AdMob interstitial shown", Log.ToString ());
	}

	[Fact]
	public void BearBitesLowerHealthAndTheLastOneLeavesTheRagdoll ()
	{
		DamageManager.hp = 10; // hurt in the level before, as "next" keeps hp
		Play (1);
		// A bear at 1.2 bites every second; each bite takes 5 hp and 5 off the bar, so 10 hp last
		// two bites with the bar at 90.
		Move ("bear1", new Vector3 (1.2f, 0, 0));
		Type ("wait 1.1");
		Assert.Equal (5, DamageManager.hp);
		Assert.Equal (95f, Bar ());
		Assert.True (Shown ("Warrior"));
		Type ("wait 1");
		Assert.Equal (0, DamageManager.hp);
		Assert.Equal (90f, Bar ());
		Assert.False (Shown ("Warrior"));
		// At 0 hp the player is hidden and a ragdoll appears where he stood, here the origin.
		Assert.True (Shown ("raggedMax(Clone)"));
		Assert.Equal (new Vector3 (0, 0, 0), Find ("raggedMax(Clone)").transform.position);
		Assert.False (Shown ("gameover"));
		// Game over comes about a second after death.
		Type ("wait 1.1");
		Assert.True (Shown ("gameover") && !Shown ("main"));
	}

	[Fact]
	public void CoinScoresHealsAndGoes ()
	{
		Play (3);
		Move ("bear1", new Vector3 (1.2f, 0, 0));
		// Coins cost hp at start in level 3, which begins at 90.
		Type ("wait 2.1"); // two bites: hp 90 (coins at start) to 80, bar 100 to 90
		Assert.Equal (80, DamageManager.hp);
		var sound = Find ("coinsound").GetComponent<AudioSource> ();
		Assert.False (sound.isPlaying);
		Walk ("coin1");
		// A coin adds 10 score and 10 hp, fills the bar back to 100, is destroyed and plays the
		// coin sound.
		Assert.Equal (10, levels.scoreup);
		Assert.Equal ("10", Text ("score"));
		Assert.Equal (90, DamageManager.hp);
		Assert.Equal (100f, Bar ());
		Assert.Null (Find ("coin1"));
		Assert.True (sound.isPlaying);
	}

	// ---- the rules these rest on ----

	[Theory]
	[InlineData (1, "man2 diamond4 diamond5", "bear time man gainda", "2 : 49")]
	[InlineData (2, "hippo1 hippo2 man2 man3 coin1 diamond3", "bear time man gainda", "3 : 49")]
	[InlineData (4, "hippo1 hippo2 man diamond3 diamond4", "bear time lion man score gainda", "4 : 29")]
	[InlineData (5, "bear2 bear3 hippo1 hippo2 diamond1 diamond2", "bear time lion man score gainda", "4 : 59")]
	[InlineData (6, "hippo1 hippo2 man man2 man3", "bear time lion score gainda", "5 : 59")]
	[InlineData (7, "hippo1 hippo2 man2 man3", "bear time lion score gainda", "5 : 59")]
	[InlineData (8, "bear3 lion3 hippo1 hippo2 man man2", "bear time lion man score gainda", "5 : 59")]
	public void EachLevelRemovesWhatItDoesNotUseAndSetsItsCountdown (int level, string gone, string labels, string time)
	{
		// Level 3's layout is the fact above; the remaining levels follow.
		Play (level);
		Assert.Equal (gone, Gone ());
		Assert.Equal (labels, Labels ());
		Assert.Equal (time, Text ("time"));
	}

	[Theory]
	[InlineData (2, 2, 0, 1, 0, true)]
	[InlineData (2, 1, 0, 1, 0, false)]
	[InlineData (3, 1, 1, 1, 20, true)]
	[InlineData (3, 1, 1, 1, 10, false)]
	[InlineData (4, 1, 2, 1, 20, true)]
	[InlineData (4, 1, 1, 1, 20, false)]
	[InlineData (5, 1, 2, 2, 30, true)]
	[InlineData (5, 1, 2, 1, 30, false)]
	[InlineData (6, 2, 3, 0, 40, true)]
	[InlineData (6, 2, 3, 0, 30, false)]
	[InlineData (7, 1, 2, 0, 50, true)]
	[InlineData (7, 0, 2, 0, 50, false)]
	[InlineData (8, 1, 2, 1, 60, true)]
	[InlineData (8, 1, 2, 0, 60, false)]
	public void GoalMetPassesTheLevelAndOneShortDoesNot (int level, int bear, int lion, int man, int score, bool passes)
	{
		// Saving the level itself unlocks it, so passing it must save level + 1 and failing keeps
		// it.
		Play (level, level);
		Kills (bear, lion, man, score);
		Type ("wait 2.1");
		Assert.Equal (passes, Shown ("levelcomplete"));
		Assert.Equal (!passes, Shown ("main"));
		Assert.Equal (passes ? level + 1 : level, PlayerPrefs.GetInt ("level"));
	}

	[Fact]
	public void PassingAnEarlierLevelKeepsTheSavedLevel ()
	{
		// Saved progress at 6 stays 6 after passing level 1.
		Play (1, 6);
		Kills (1, 0, 1, 0);
		Type ("wait 2.1");
		Assert.True (Shown ("levelcomplete"));
		Assert.Equal (6, PlayerPrefs.GetInt ("level"));
	}

	[Theory]
	[InlineData (100, 90)] // a full player is set to 90 by the coins at start, so the first coin fills it
	[InlineData (95, 95)]  // 95 + 10 is held at 100
	public void CoinNeverHealsAbove100 (int hp, int atStart)
	{
		// Set before Start, as the coins at start only bring a full 100 down to 90.
		DamageManager.hp = hp;
		Play (3);
		Assert.Equal (atStart, DamageManager.hp);
		Walk ("coin1");
		// A coin heals to 100 at most; the second coin still scores.
		Assert.Equal (100, DamageManager.hp);
		Assert.Equal (100f, Bar ());
		Walk ("coin2");
		Assert.Equal (100, DamageManager.hp);
		Assert.Equal (20, levels.scoreup);
	}

	[Theory]
	[InlineData ("click pausebutton", "restart", true)]
	[InlineData ("gameover", "restart2", true)]
	[InlineData ("click pausebutton", "mainmenu", false)]
	[InlineData ("levelcomplete", "mainmenu2", false)]
	public void LevelButtonsGoBackToTheMenu (string reach, string button, bool brief)
	{
		Play (3);
		// A nonzero counter, so the reset to 0 after a restart shows.
		levels.bearkill = 1;
		if (reach == "gameover") { Level ().timer = 0.01f; Type ("wait 1.1"); }
		if (reach == "levelcomplete") { Kills (1, 1, 1, 20); Type ("wait 2.1"); }
		if (reach.StartsWith ("click")) Type (reach);
		// The pause button opens the panel named pause; the other cases name their panel directly.
		Assert.True (Shown (reach.Replace ("click pausebutton", "pause")));
		// Restart buttons reopen the menu on the current level's brief with time running and
		// counters reset; main-menu buttons show the main panel.
		Type ("click " + button, "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (3, levels.currentlevel);
		Assert.Equal (brief, Shown ("brief"));
		Assert.Equal (!brief, Shown ("main"));
		if (brief) Assert.Equal (0, Counters ());
	}

	[Fact]
	public void QuitPanelNoGoesBackAndYesQuits ()
	{
		Play (1);
		// Escape then No lets time run on: a second later the clock has moved one second.
		Type ("key Escape", "click no", "wait 1");
		Assert.True (Shown ("main") && !Shown ("quit"));
		Assert.Equal ("2 : 48", Text ("time"));
		Type ("key Escape", "click yes");
		Assert.True (Host.QuitRequested);
	}
}

/*
 * Drives scene 3, the sniper missions, through the shared game test base, and checks setup,
 * judging, panels, the bullet camera and soldier behaviour. Each test starts a mission through
 * Mission, then sets the static counters on MISSITIONMANAGER or fires a real bullet, advances time
 * with waits or Until, and checks which panel is shown. The static counters and mission number
 * persist between scene loads, so every test sets them before it reads or judges them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 3, the sniper missions: setup, judging, buttons, bullet camera and soldiers, and the mission rules they rest on.</summary>
public class SniperTests : GameTest
{
	static void Mission (int number)
	{
		// The number is set before the scene starts so that the scene's setup reads the requested
		// mission.
		MISSITIONMANAGER.missionnumber = number;
		Start (3);
	}

	static void Counters (int killed, int fired, bool headshot = false)
	{
		// These are static fields, so values left by an earlier test stay until they are
		// overwritten here.
		MISSITIONMANAGER.enemykilled = killed;
		MISSITIONMANAGER.bulletfired = fired;
		MISSITIONMANAGER.headshot = headshot;
	}

	/// <summary>Fires the rifle's bullet from the player at a point, as the rifle instantiates it.</summary>
	static GameObject Fire (Vector3 at)
	{
		// The shot starts 1.5 units above the player and 2 units along the aim line, so it does
		// not begin inside the player.
		Vector3 muzzle = Find ("Player").transform.position + Vector3.up * 1.5f;
		muzzle += (at - muzzle).normalized * 2;
		return (GameObject)UnityEngine.Object.Instantiate (Scenes.SniperBullet, muzzle, Quaternion.LookRotation (at - muzzle));
	}

	static void Until (System.Func<bool> done, float seconds = 20)
	{
		// Stops early once done is true, and runs at most seconds / 0.02 frames, which is 1000
		// frames for the default 20.
		for (int i = 0; i < seconds / 0.02f && !done (); i++) Host.Frame ();
		Assert.True (done ());
	}

	static int ShotsNear (Vector3 place)
	{
		// Only live Rigidbodies whose names start with "enemybullet" and lie within 2 units of the
		// place are counted.
		return UnityEngine.Object.FindObjectsOfType<Rigidbody> ().Count (b => b.name.StartsWith ("enemybullet") && Vector3.Distance (b.transform.position, place) < 2);
	}

	static GameObject[][] Groups ()
	{
		var m = UnityEngine.Object.FindObjectsOfType<MISSITIONMANAGER> ().Single ();
		// Index 0 holds mission 1's enemies, up to index 7 for mission 8, and mission 9 has no
		// group.
		return new[] { m.enemieslevel1, m.enemieslevel2, m.enemieslevel3, m.enemieslevel4, m.enemieslevel5, m.enemieslevel6, m.enemieslevel7, m.enemieslevel8 };
	}

	static void AssertPanel (string shown)
	{
		// Each panel must match the expected name, so "main" also asserts that neither result
		// panel is up.
		Assert.Equal (shown == "missionpass", Shown ("missionpass"));
		Assert.Equal (shown == "missionfail", Shown ("missionfail"));
		Assert.Equal (shown == "main", Shown ("main"));
	}

	[Theory]
	[InlineData (1)] [InlineData (2)] [InlineData (3)] [InlineData (4)] [InlineData (5)]
	[InlineData (6)] [InlineData (7)] [InlineData (8)] [InlineData (9)]
	public void MissionPlacesPlayerAndKeepsOnlyItsGroup (int mission)
	{
		Mission (mission);
		Type ("wait 1");
		// Mission 9 has no position9, so Math.Min maps it to position8.
		Assert.True (Find ("Player").transform.position == Find ("position" + System.Math.Min (mission, 8)).transform.position);
		var groups = Groups ();
		for (int g = 1; g <= 8; g++)
			Assert.All (groups[g - 1], enemy => Assert.Equal (g == mission, (bool)enemy));
		if (mission == 2)
			Assert.All (groups[1], enemy => {
				// Mission 2's soldiers start out hiding, already standing on their own
				// hidingpoint.
				Assert.Equal (NWEEMENYAI.Status.hiding, enemy.GetComponent<NWEEMENYAI> ().cruttentStatus);
				Assert.True (enemy.transform.position == enemy.transform.parent.Find ("hidingpoint").position);
			});
	}

	[Fact]
	public void Mission9CallsHelicopterAt2KillsAndPassesAt6 ()
	{
		Mission (9);
		Counters (1, 1);
		Type ("wait 1");
		// The helicopter is still absent at one kill and appears once the count reaches 2.
		Assert.Null (Find ("helicopter"));
		Counters (2, 2);
		Type ("wait 1");
		Assert.NotNull (Find ("helicopter"));
		Counters (6, 7);
		// The waits bracket the delay, with the result not yet shown at 1.9 s but shown by 2.1 s.
		Type ("wait 1.9");
		AssertPanel ("main");
		Type ("wait 0.2");
		AssertPanel ("missionpass");
		Assert.False (Gamemanager.guienable1);
	}

	[Theory]
	[InlineData (2, 2, 1, "main")] [InlineData (2, 2, 2, "missionpass")] [InlineData (2, 1, 2, "missionfail")]
	[InlineData (3, 0, 9, "main")]
	[InlineData (4, 2, 3, "missionpass")] [InlineData (4, 1, 4, "missionfail")] [InlineData (4, 2, 4, "main")] [InlineData (4, 1, 3, "main")]
	[InlineData (5, 3, 3, "missionpass")] [InlineData (5, 2, 4, "missionfail")] [InlineData (5, 3, 4, "main")] [InlineData (5, 2, 3, "main")]
	[InlineData (6, 2, 2, "missionpass")] [InlineData (6, 1, 3, "missionfail")] [InlineData (6, 2, 3, "main")] [InlineData (6, 1, 2, "main")]
	[InlineData (7, 3, 3, "missionpass")] [InlineData (7, 2, 4, "missionfail")] [InlineData (7, 3, 4, "main")] [InlineData (7, 2, 3, "main")]
	[InlineData (8, 4, 50, "missionpass")] [InlineData (8, 3, 50, "main")]
	[InlineData (9, 5, 50, "main")]
	public void MissionJudgedOnKillsAndShots (int mission, int killed, int fired, string panel)
	{
		Mission (mission);
		Counters (killed, fired);
		// At 2.1 s the delayed result panel has had time to appear.
		Type ("wait 2.1");
		AssertPanel (panel);
	}

	[Theory]
	[InlineData (true, true, 1, "missionpass")]
	[InlineData (true, true, 0, "missionfail")]
	[InlineData (true, false, 1, "missionfail")]
	[InlineData (false, true, 1, "main")]
	public void Mission1JudgedWhenABulletFlies (bool fire, bool headshot, int killed, string panel)
	{
		Mission (1);
		Counters (killed, 1, headshot);
		if (fire) {
			// The bullet is aimed half a unit above soldier11, and Until waits for Unity to
			// destroy it.
			var bullet = Fire (Find ("soldier11").transform.position + Vector3.up * 0.5f);
			Until (() => !bullet);
		}
		// Without a fired bullet nothing judges mission 1, so the panel stays "main" even with the
		// counters set.
		Type ("wait 2.1");
		AssertPanel (panel);
	}

	[Fact]
	public void CommanderEscapingFailsMission3 ()
	{
		Mission (3);
		Type ("wait 1");
		Fire (new Vector3 (290, 0, 35));
		// When the shot lands, the commander escapes and is removed, and that is logged before the
		// fail panel appears.
		Until (() => !Find ("commander"));
		Assert.Contains ("mission 3 fail", Log.ToString ());
		Type ("wait 1.9");
		AssertPanel ("main");
		Type ("wait 0.2");
		AssertPanel ("missionfail");
	}

	[Theory]
	[InlineData (true, "missionpass")]
	[InlineData (false, "missionfail")]
	public void Mission3EndingShowsItsPanel (bool complete, string panel)
	{
		Mission (3);
		var ending = Find ("escape").GetComponent<level3ending> ();
		if (complete) ending.missioncompleteshow (); else ending.missionfailshow ();
		// The GUI flag drops as soon as an ending method is called, before the panel is shown.
		Assert.False (Gamemanager.guienable1);
		Type ("wait 1.9");
		AssertPanel ("main");
		Type ("wait 0.2");
		AssertPanel (panel);
	}

	[Fact]
	public void NextLevelAndRestartReloadWithCountersCleared ()
	{
		Mission (4);
		Counters (2, 3, true);
		// The button is clicked only after the 2.1 s wait has brought up the pass panel.
		Type ("wait 2.1", "click nextlevel", "wait 0.1");
		Assert.Equal (5, MISSITIONMANAGER.missionnumber);
		// Clicking nextlevel moves to mission 5, clears all three counters and turns the GUI flag
		// back on.
		Assert.Equal ((0, 0, false, true), (MISSITIONMANAGER.enemykilled, MISSITIONMANAGER.bulletfired, MISSITIONMANAGER.headshot, Gamemanager.guienable1));
		AssertPanel ("main");
		Assert.True (Find ("Player").transform.position == Find ("position5").transform.position);
		Assert.NotNull (Find ("soldier51"));
		Counters (2, 4, true);
		// After restart the mission number stays 5, and the counters are cleared the same way.
		Type ("wait 2.1", "click restart", "wait 0.1");
		Assert.Equal (5, MISSITIONMANAGER.missionnumber);
		Assert.Equal ((0, 0, false, true), (MISSITIONMANAGER.enemykilled, MISSITIONMANAGER.bulletfired, MISSITIONMANAGER.headshot, Gamemanager.guienable1));
		AssertPanel ("main");
		Assert.NotNull (Find ("soldier51"));
	}

	[Fact]
	public void BulletCameraFollowsTheShotAndTurnsToTheSoldier ()
	{
		Mission (2);
		var soldier = Find ("soldier21");
		var bullet = Fire (soldier.transform.position + Vector3.up * 0.5f);
		var camera = bullet.transform.Find ("camera");
		Type ("wait 0.1");
		// While the bullet flies, time runs at 0.3, checked to 3 decimal places.
		Assert.Equal (0.3f, Time.timeScale, 3);
		Assert.Same (bullet.transform, camera.parent);
		Until (() => !bullet);
		// Once the bullet is destroyed, the camera is detached from it rather than destroyed with
		// it.
		Assert.Null (camera.parent);
		Assert.Equal (1f, Time.timeScale);
		Assert.Same (soldier, camera.GetComponent<actioncamera> ().looktarget);
		System.Func<float> off = () => Vector3.Angle (camera.forward, soldier.transform.position - camera.position);
		float before = off ();
		Type ("wait 2.8");
		// Within 2.8 s the camera turns so that its angle off the soldier is at most half of what
		// it was, with a 0.01 degree tolerance.
		Assert.True (off () <= before * 0.5f + 0.01f);
		Assert.True (camera);
		Type ("wait 0.3");
		// The camera still exists at 2.8 s and is gone by 3.1 s.
		Assert.False (camera);

		// A shot that hits nothing is gone after 5 s, and time returns to 1 with it.
		var miss = Fire (Find ("Player").transform.position + new Vector3 (0, 300, 1000));
		Type ("wait 0.1");
		Assert.Equal (0.3f, Time.timeScale, 3);
		Until (() => !miss);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void SoldiersRunToHidingpointWhenABulletAppearsFireAndHide ()
	{
		Mission (4);
		var soldier = Find ("soldier41").GetComponent<NWEEMENYAI> ();
		var hide = soldier.hidingpoint.transform.position;
		Fire (new Vector3 (390, 0, 30));
		float fired = Time.time;
		Until (() => soldier.cruttentStatus == NWEEMENYAI.Status.runtohide);
		// The soldier starts running about 1 s after the shot, checked to one decimal place.
		Assert.Equal (1f, Time.time - fired, 1);
		Until (() => soldier.cruttentStatus == NWEEMENYAI.Status.firing);
		Assert.True (Vector3.Distance (soldier.transform.position, hide) < 1);
		Until (() => soldier.cruttentStatus == NWEEMENYAI.Status.hiding);
		// A soldier fires exactly four shots from the hidingpoint before it hides again.
		Assert.Equal (4, ShotsNear (hide));
		Type ("wait 0.1");
		// The 0.1 s wait gives the hiding state time to start the Crouch animation.
		Assert.True (soldier.animation.IsPlaying ("Crouch"));
	}

	// Sent to change position with a single point to go to, a soldier runs to it.
	[Theory]
	[InlineData (2, 9, "man")]
	[InlineData (3, 4, "soldier41")]
	[InlineData (3, 5, "soldier51")]
	[InlineData (3, 6, "soldier61")]
	public void OneChangePositionPointIsRunTo (int scene, int mission, string name)
	{
		MISSITIONMANAGER.missionnumber = mission;
		Host.Load (scene);
		// The AI classes differ between scenes, so the soldier is found by name and by having a
		// petrolpoints field, and is then handled as dynamic.
		dynamic soldier = UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().First (m => m.name == name && m.GetType ().GetField ("petrolpoints") != null);
		GameObject point = soldier.petrolpoints[1];
		soldier.petrolpoints = new[] { point };
		// Each AI class has its own Status enum, so the value is parsed from the type of the
		// soldier's current status.
		soldier.cruttentStatus = System.Enum.Parse (soldier.cruttentStatus.GetType (), "changeingposition");
		Transform body = soldier.transform;
		// With one point in the list, the soldier must still come within 1 unit of that point.
		Returns (() => Until (() => Vector3.Distance (body.position, point.transform.position) < 1));
	}

	[Fact]
	public void EnemyAiTakesCoverFiresHidesAndMovesOn ()
	{
		Mission (5);
		var soldier = Find ("soldier51").GetComponent<EnemyAi> ();
		Until (() => soldier.cruttentStatus == EnemyAi.Status.firing);
		var cover = soldier.petrolpoints[soldier.currentindex].transform.position;
		// The soldier fires only when it is within 1 unit of the cover point at currentindex.
		Assert.True (Vector3.Distance (soldier.transform.position, cover) < 1);
		Until (() => soldier.cruttentStatus == EnemyAi.Status.hiding);
		Assert.Equal (4, ShotsNear (cover));
		float hid = Time.time;
		Until (() => soldier.cruttentStatus == EnemyAi.Status.changeingposition);
		// The soldier stays hidden for 3 to just over 5 seconds before it changes position.
		Assert.InRange (Time.time - hid, 3f, 5.05f);
		Until (() => soldier.cruttentStatus == EnemyAi.Status.firing);
		// When it fires again it is more than 5 units from the first cover point, so it has moved
		// on.
		Assert.True (Vector3.Distance (soldier.transform.position, cover) > 5);
	}
}

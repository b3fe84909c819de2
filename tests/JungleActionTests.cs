/*
 * Drives the jungle scene through the shared GameTest host: each test starts a scene, types timed
 * input commands, then reads animator parameters, AI statuses, the static kill counters on levels
 * and scene objects. The helpers look the player, sword and soldiers up by name on every use, so
 * they stay valid after each fresh Start. PickSword has to run before Swing or Strike: Swing only
 * repeats the touch button once the sword is held, and Strike moves a target into the held blade
 * for one frame. The facts play whole situations, and the theories at the end pin the single
 * thresholds those facts depend on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ES = eyedetection.Status;

/// <summary>
/// The jungle level's action: player, camera, sword, animals, soldiers, dinosaur, deer, water, map
/// and detach, played in scene 2 (the newenemyai soldier in scene 3, where he is), then the rules
/// they rest on.
/// </summary>
public class JungleActionTests : GameTest
{
	// The same random lengths and points whatever ran before.
	public JungleActionTests () { Random.seed = 5; }

	/// <summary>
	/// Found again on every read, so a second Start in the same test gets the new scene's objects,
	/// not destroyed ones.
	/// </summary>
	static Animator Body { get { return Find ("Warrior").GetComponent<Animator> (); } }
	static Transform Player { get { return Find ("Warrior").transform; } }
	static Transform Sword { get { return Find ("Sword").transform; } }
	// The soldiers by the level's fields: Find ("man") would find the man label first.
	static GameObject Man (string name) { return (GameObject)typeof(levels).GetField (name).GetValue (Find ("Levels").GetComponent<levels> ()); }
	/// <summary>
	/// Only counts objects FindObjectsOfType returns, matched on the exact name, so clones must be
	/// asked for as "name(Clone)"; 0 when none exist.
	/// </summary>
	static int Count (string name) { return Object.FindObjectsOfType<Transform> ().Count (t => t.name == name); }
	/// <summary>
	/// One 0.02 s step of the host, the shortest wait the tests use.
	/// </summary>
	static void Frame () { Type ("wait 0.02"); }

	// A rock or wall put in the way.
	static GameObject Wall (Vector3 at, float size)
	{
		var wall = new GameObject ("wall");
		wall.transform.position = at;
		// A solid box of equal sides, so it blocks both ray checks and movement.
		wall.AddComponent<BoxCollider> ().size = Vector3.one * size;
		return wall;
	}

	// A shot's sound, left for a second as newenemyai leaves its own.
	static GameObject Gunfire (Vector3 at)
	{
		// The BulletSound tag is what the soldiers react to, as the gunfire rule below shows.
		var shot = new GameObject ("shot") { tag = "BulletSound" };
		shot.transform.position = at;
		// A trigger, so the sound marks a place without pushing anything out of it.
		shot.AddComponent<BoxCollider> ().isTrigger = true;
		Object.Destroy (shot, 1);
		return shot;
	}

	// The sword's touch button, then the controller asset passing through the pick-up.
	static void PickSword ()
	{
		playermove.picksword = true;
		Frame ();
		// The animator states are played directly so the pick-up does not wait on transitions; the
		// one-second wait lets it finish and parent the sword to the hand.
		Body.Play ("Stand.Pick Up Sword", 0);
		Type ("wait 1");
		Body.Play ("Stand.Sword Movement", 0);
		Frame ();
	}

	// The touch button again in sword mode: an attack, which holds the Sword bool for a second.
	static void Swing () { playermove.picksword = true; Frame (); }

	// The thing walks in along the ground to just in front of the player, into the held blade, for
	// a frame, and back if still there.
	static void Strike (GameObject thing)
	{
		var box = thing.GetComponent<BoxCollider> ();
		Vector3 home = thing.transform.position;
		// Puts the collider's centre size.z/2 - 0.2 ahead of the sword, so its near face lies 0.2
		// behind the blade; with size.z 2 the centre is 0.8 ahead. This holds for an unrotated,
		// unscaled thing.
		Vector3 at = Sword.position - box.center + new Vector3 (0, 0, box.size.z / 2 - 0.2f);
		// y is forced to 0 so the thing stays on the ground whatever height the sword is at.
		thing.transform.position = new Vector3 (at.x, 0, at.z);
		Frame ();
		// A killed thing is left where it fell; a living one goes back so the next Strike enters
		// the blade anew instead of staying inside it.
		if (thing.activeSelf) thing.transform.position = home;
		Frame ();
	}

	[Fact]
	public void PlayerControls ()
	{
		Start (2);
		// Stick at half right and full forward with Fire2 held for 3 s, then everything released
		// before the animator values are read.
		Type ("stick LeftJoystick 0.5 1", "hold Fire2", "wait 3", "release Fire2", "stick LeftJoystick 0 0");
		Assert.InRange (Body.GetFloat ("Speed Input"), 1.95f, 2f);
		Assert.InRange (Body.GetFloat ("Strafe Input"), 0.95f, 1f);
		float yaw = Mathf.DeltaAngle (Player.eulerAngles.y, Find ("Main Camera").transform.eulerAngles.y);
		// Rotation Input is the player-to-camera yaw difference over 45, to one decimal: a 45°
		// difference gives 1, -90° gives -2.
		Assert.Equal (yaw / 45, Body.GetFloat ("Rotation Input"), 1);
		// Each Fire3 press toggles layer 1: the first brings its weight near 1, the second back
		// near 0.
		Type ("hold Fire3", "release Fire3", "wait 0.5");
		Assert.InRange (Body.GetLayerWeight (1), 0.95f, 1f);
		Type ("hold Fire3", "release Fire3", "wait 0.5");
		Assert.InRange (Body.GetLayerWeight (1), 0f, 0.05f);
		Type ("hold Jump", "release Jump");
		// The jump sets Vertical Velocity to 5 on the same frame as the press.
		Assert.Equal (5f, Body.GetFloat ("Vertical Velocity"));
		Type ("wait 0.3");
		// Airborne after 0.3 s with layer 2 mostly weighted in, then landed with it faded out
		// after 2 s more.
		Assert.True (Player.position.y > 0.5f && Body.GetLayerWeight (2) > 0.5f);
		Type ("wait 2");
		Assert.True (Player.position.y < 0.01f && Body.GetLayerWeight (2) < 0.05f);
		// At this spot the player ends up with layer 3 fully weighted, drag 5 and gravity off.
		Player.position = new Vector3 (10, 0, -10);
		Type ("wait 2");
		Assert.InRange (Body.GetLayerWeight (3), 0.95f, 1f);
		Assert.True (Player.GetComponent<Rigidbody> ().drag == 5 && !Player.GetComponent<Rigidbody> ().useGravity);

		// Back to the origin, so the pick-up starts from the ground state.
		Player.position = Vector3.zero;
		Type ("wait 0.5");
		PickSword ();
		// The pick-up must log no exception, must leave the player on the ground, and must parent
		// the sword to the right hand bone.
		Assert.DoesNotContain ("Exception", Log.ToString ());
		Assert.InRange (Player.position.y, -0.05f, 0.05f);
		Assert.Same (Body.GetBoneTransform (HumanBodyBones.RightHand), Sword.parent);
		// Stance turns on with the pick-up; Sword only turns on once Swing presses the button
		// again.
		Assert.True (Body.GetBool ("Stance") && !Body.GetBool ("Sword"));
		Swing ();
		Assert.True (Body.GetBool ("Sword"));
	}

	[Fact]
	public void CameraOrbitsZoomsAndComesBeforeAWall ()
	{
		Start (2);
		var camera = Find ("Main Camera").transform;
		// The point the wall test measures from, one unit above the origin.
		var look = new Vector3 (0, 1, 0);
		Type ("wait 1");
		Vector3 before = camera.position - Player.position;
		Type ("stick RightJoystick 1 0", "wait 0.5", "stick RightJoystick 0 0");
		Vector3 after = camera.position - Player.position;
		// Half a second of full right stick turns the camera 40 to 60 degrees around the player,
		// keeping its flat radius and height to two decimals.
		Assert.InRange (Vector3.Angle (new Vector3 (before.x, 0, before.z), new Vector3 (after.x, 0, after.z)), 40f, 60f);
		Assert.Equal (new Vector2 (before.x, before.z).magnitude, new Vector2 (after.x, after.z).magnitude, 2);
		Assert.Equal (before.y, after.y, 2);
		Input.SetAxis ("Mouse ScrollWheel", -10);
		Type ("wait 1");
		Vector3 far = camera.position - Player.position;
		// A scroll of -10 zooms out to a flat distance of 9.6 (10 less 2 × 0.2), checked to one
		// decimal.
		Assert.Equal (10 - 2 * 0.2f, new Vector2 (far.x, far.z).magnitude, 1);
		// The wall is placed halfway between the look point and the camera, so the camera must
		// come in front of it within a frame.
		var wall = Wall ((look + camera.position) / 2, 1);
		Frame ();
		Assert.True (Vector3.Distance (camera.position, look) < Vector3.Distance (wall.transform.position, look));
	}

	[Fact]
	public void SwordHits ()
	{
		Start (2);
		PickSword ();
		Swing ();
		var bear = Find ("bear1");
		Strike (bear);
		// Two hits leave the bear alive; the third kills it, removes its collider and leaves one
		// blood clone per hit, three in all.
		Strike (bear);
		Assert.Equal (0, levels.bearkill);
		Strike (bear);
		Assert.Equal (1, levels.bearkill);
		Assert.True (bear.animation.IsPlaying ("die"));
		Assert.False (bear.GetComponent<BoxCollider> ());
		Assert.Equal (3, Count ("blood(Clone)"));

		var man = Man ("man");
		// One hit is enough for a soldier: the counter rises, and a ragdoll takes his exact pose,
		// head included.
		Strike (man);
		Assert.Equal (1, levels.mankill);
		var ragdoll = Find ("raggedMan(Clone)").transform;
		Assert.True (ragdoll.position == man.transform.position && ragdoll.rotation == man.transform.rotation);
		Assert.True (ragdoll.Find ("head").position == man.transform.Find ("head").position);
		Type ("wait 0.3");
		// Unity's null check on a destroyed object, so the soldier is gone within 0.3 s.
		Assert.False (man);
	}

	[Fact]
	public void AnimalsWalkThenChaseAndBite ()
	{
		Start (2);
		var bear = Find ("bear1");
		var ai = bear.GetComponent<NewBearAi> ();
		Type ("wait 2.5");
		// Before the player comes near, the bear walks toward its first walking point and is by
		// then between z -6.5 and -5.
		Assert.True (bear.animation.IsPlaying ("walk") && ai.agent.destination == ai.walkingpoints[0].position);
		Assert.InRange (bear.transform.position.z, -6.5f, -5f);
		// Moved to z 15, it runs in to within 1.7 of the player and bites.
		bear.transform.position = new Vector3 (0, 0, 15);
		Type ("wait 5");
		Assert.True (Vector3.Distance (bear.transform.position, Player.position) < 1.7f);
		Assert.True (bear.animation.IsPlaying ("bite"));
		int hp = DamageManager.hp;
		// Waits up to 100 frames for the first bite, which takes 5 hp; two more bites in the next
		// 2.1 s bring the loss to 15.
		for (int i = 0; i < 100 && DamageManager.hp == hp; i++) Frame ();
		Assert.Equal (hp - 5, DamageManager.hp);
		Type ("wait 2.1");
		Assert.Equal (hp - 15, DamageManager.hp);

		// An animal that starts before the player is there waits for him without stopping the game.
		var early = ((GameObject)Object.Instantiate (bear, new Vector3 (0, 0, -25), Quaternion.identity)).GetComponent<NewBearAi> ();
		// With no target and no object tagged Player, the bear's frame must still run; the tag
		// comes back and the next frame finds the Warrior as its target.
		early.target = null;
		Find ("Warrior").tag = "Untagged";
		Returns (Frame);
		Find ("Warrior").tag = "Player";
		Frame ();
		Assert.Same (Find ("Warrior"), early.target);
	}

	[Fact]
	public void SoldiersSeeAndFire_HearAndSearch ()
	{
		Start (2);
		var man = Man ("man");
		var listener = Man ("man3").GetComponent<eyedetection> ();
		Type ("wait 0.1");
		// Player placed 10 straight ahead of one soldier, while a gunfire sound is placed 10
		// behind another on z; both react on the same frame.
		Player.position = man.transform.position + man.transform.forward * 10;
		var shot = Gunfire (listener.transform.position + new Vector3 (0, 0, -10)).transform.position;
		Frame ();
		Assert.Equal (ES.firing, man.GetComponent<eyedetection> ().cruttentStatus);
		Assert.Equal (ES.soundinspection, listener.cruttentStatus);
		Type ("wait 3.5");
		// Firing gives three bullets in 3.5 s, and the soldier turns to within 2° of the player.
		Assert.Equal (3, Count ("bullet(Clone)"));
		Assert.InRange (Vector3.Angle (man.transform.forward, Player.position - man.transform.position), 0f, 2f);
		// The listener walks to the sound, then goes idle within one unit of it.
		Assert.True (listener.cruttentStatus == ES.idel && Vector3.Distance (listener.transform.position, shot) < 1);

		// Up to 200 frames for the search to start, then up to 1050 frames recording each new
		// destination until the status changes.
		for (int i = 0; i < 200 && listener.cruttentStatus != ES.suspecious; i++) Frame ();
		var visited = new List<Vector3> ();
		for (int i = 0; i < 1050; i++) {
			Frame ();
			if (listener.cruttentStatus != ES.suspecious) break;
			if (!visited.Contains (listener.agent.destination)) visited.Add (listener.agent.destination);
		}
		// The search must visit Point1 to Point5 under the listener's parent, in that order and
		// only those, then return to patrol.
		var points = Enumerable.Range (1, 5).Select (n => listener.transform.parent.Find ("Point" + n).position);
		Assert.Equal (points, visited);
		Assert.Equal (ES.petrol, listener.cruttentStatus);
	}

	[Fact]
	public void NewSoldierHitSeenAndFiring ()
	{
		// The mission number is set before scene 3 starts, so the scene sets up mission 6's
		// soldier.
		MISSITIONMANAGER.missionnumber = 6;
		Start (3);
		var soldier = Find ("soldier61").transform;
		var ai = soldier.GetComponent<newenemyai> ();
		var player = Find ("Player").transform;
		// On his patrol he comes within sight of the player at position 6.
		for (int i = 0; i < 500 && ai.cruttentStatus == newenemyai.Status.petrol; i++) Frame ();
		Assert.Equal (newenemyai.Status.followtarget, ai.cruttentStatus);
		for (int i = 0; i < 300 && Count ("enemybullet(Clone)") == 0; i++) Frame ();
		var sound = Find ("firesound(Clone)").transform.position;
		// The fire sound lies under the soldier at height 0.1.
		Assert.True (sound == new Vector3 (soldier.position.x, 0.1f, soldier.position.z));
		// Each shot leaves its sound for a second.
		Type ("wait 0.9");
		Assert.Equal (Count ("enemybullet(Clone)"), Count ("firesound(Clone)"));
		// Waits 2 × firingrate + 0.1 s in all after the first shot, just past the third shot; the
		// invariant culture keeps a period as the decimal mark in the command.
		Type ("wait " + (ai.firingrate * 2 - 0.8f).ToString (System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal (3, Count ("enemybullet(Clone)"));
		// Sounds last a second, so the first ones are already gone when the third shot is fired.
		Assert.True (Count ("firesound(Clone)") < 3);

		// Seen once, it does not take up the chase again from sight.
		ai.cruttentStatus = newenemyai.Status.petrol;
		Type ("wait 0.5");
		player.position = soldier.position + soldier.forward * 10;
		Frame ();
		Assert.Equal (newenemyai.Status.petrol, ai.cruttentStatus);

		// The sniper's bullet hits near a soldier that has not seen the player.
		Start (3);
		soldier = Find ("soldier61").transform;
		ai = soldier.GetComponent<newenemyai> ();
		Type ("wait 0.1");
		// A bullet hit stops the agent, plays Idle and turns him to within 1° of the player on the
		// flat.
		ai.cruttentStatus = newenemyai.Status.BulletHit;
		Type ("wait 2");
		Assert.True (!ai.agent.enabled && soldier.animation.IsPlaying ("Idle"));
		Vector3 toPlayer = Find ("Player").transform.position - soldier.position;
		Assert.InRange (Vector3.Angle (soldier.forward, new Vector3 (toPlayer.x, 0, toPlayer.z)), 0f, 1f);
		// After 5.1 s in all the hit is over: back to patrol, walking.
		Type ("wait 3.1");
		Assert.True (ai.cruttentStatus == newenemyai.Status.petrol && soldier.animation.IsPlaying ("RelaxedWalk"));
		// Back on patrol, the hit sends it back no more: a chase now goes on.
		ai.cruttentStatus = newenemyai.Status.followtarget;
		Frame ();
		Assert.NotEqual (newenemyai.Status.petrol, ai.cruttentStatus);
	}

	[Fact]
	public void DinosaurChasesBitesAndDies ()
	{
		Start (2);
		var dino = Find ("Dinosaur").transform;
		var state = dino.GetComponent<EnemyDinoState> ();
		// The player is 3.5 ahead of the dinosaur along its facing, close enough to start a run.
		dino.position = Player.position - dino.forward * 3.5f;
		Frame ();
		Assert.Equal (DinoAction.run, state.State);
		Type ("wait 0.2");
		// After 0.2 s the run has closed the gap under 2 and it bites.
		Assert.Equal (DinoAction.bite, state.State);
		Assert.True (Vector3.Distance (dino.position, Player.position) < 2);
		Type ("wait 1");
		// The bite leaves blood exactly at the player's position.
		Assert.True (Find ("PlayerBlood(Clone)").transform.position == Player.position);
		// The first two Die calls leave it alive and running; the third kills it, and the body is
		// destroyed within 4 s.
		state.Die ();
		state.Die ();
		Assert.True (state.isAlive && state.State == DinoAction.run);
		state.Die ();
		Assert.True (!state.isAlive && dino.animation.IsPlaying ("die"));
		Type ("wait 4");
		Assert.False (dino);

		Start (2);
		state = Find ("Dinosaur").GetComponent<EnemyDinoState> ();
		// MustDie kills at once, without the three calls.
		state.MustDie ();
		Assert.True (!state.isAlive && state.animation.IsPlaying ("die"));
	}

	[Fact]
	public void DeerDiesOnTheSword ()
	{
		Start (2);
		PickSword ();
		var deer = Find ("deer");
		Assert.False (deer.animation.IsPlaying ("4LegsDeath"));
		// A point 0.2 back along the sword's local z; the deer goes 0.7 further along world z, on
		// the ground.
		Vector3 hilt = Sword.TransformPoint (new Vector3 (0, 0, -0.2f));
		deer.transform.position = new Vector3 (hilt.x, 0, hilt.z + 0.7f);
		Frame ();
		Assert.True (deer.animation.IsPlaying ("4LegsDeath"));
	}

	[Fact]
	public void WaterTileRenderAndLight ()
	{
		Start (2);
		var water = Find ("Water");
		var tile = Find ("WaterTile").transform;
		var main = Find ("Main Camera").GetComponent<Camera> ();
		// Both water scripts remember the tile and the camera of their last render, here the main
		// camera.
		Assert.True (water.GetComponent<PlanarReflection> ().lastTile == tile && water.GetComponent<PlanarReflection> ().lastCamera == main);
		Assert.True (water.GetComponent<WaterBase> ().lastTile == tile && water.GetComponent<WaterBase> ().lastCamera == main);
		var map = Find ("ag").GetComponent<ag> ().mapcam;
		map.SetActive (true);
		// With the map camera on and the main one off, the next frame's render records the map
		// camera.
		main.enabled = false;
		Frame ();
		Assert.Same (map.camera, water.GetComponent<PlanarReflection> ().lastCamera);
		Assert.Same (map.camera, water.GetComponent<WaterBase> ().lastCamera);
		Vector4 light = water.GetComponent<WaterBase> ().sharedMaterial.GetVector ("_WorldLightDir");
		// The water material's light direction is the directional light's forward vector.
		Assert.True (new Vector3 (light.x, light.y, light.z) == Find ("Directional Light").transform.forward);
	}

	[Fact]
	public void MapLogsWhatIsUnderTheMouse ()
	{
		Start (2);
		Vector3 start = Find ("ag").transform.position;
		// The map object starts at a whole-number point on the ground, not the origin, with x and
		// z between -150 and 149.
		Assert.True (start != Vector3.zero && start.y == 0 && start.x == Mathf.Round (start.x) && start.z == Mathf.Round (start.z));
		Assert.True (start.x >= -150 && start.x <= 149 && start.z >= -150 && start.z <= 149);
		// Nothing is logged while the map camera is off; once it is on, the same mouse point logs
		// the deer's name and position.
		Input.mousePosition = new Vector3 (347.5f, 352.5f, 0);
		Frame ();
		Assert.DoesNotContain ("NAME :", Log.ToString ());
		Find ("ag").GetComponent<ag> ().mapcam.SetActive (true);
		Frame ();
		Assert.Contains ("NAME : deer ::  Position : " + Find ("deer").transform.position, Log.ToString ());
	}

	[Fact]
	public void CameraLeavesThePlayer ()
	{
		// Built as the player's child; gone from it once the scene has started.
		Host.Load (2);
		Assert.Null (Find ("Main Camera").transform.parent);
	}

	// ---- the rules these rest on ----

	[Theory]
	[InlineData ("gainda1", "gaindakill", true)]
	[InlineData ("lion1", "lionkill", true)]
	[InlineData ("hippo1", "hippokill", true)]
	[InlineData ("bear1", "bearkill", false)]
	public void Rule_ThirdSwordHitKillsAndRaisesItsCounter (string animal, string counter, bool swinging)
	{
		Start (2);
		PickSword ();
		// Without Swing the held sword only stands: the third hit does not kill, the collider
		// stays and no counter moves.
		if (swinging) Swing ();
		var target = Find (animal);
		var kills = typeof(levels).GetField (counter);
		Strike (target);
		Strike (target);
		Assert.Equal (0, kills.GetValue (null));
		Strike (target);
		Assert.Equal (swinging ? 1 : 0, kills.GetValue (null));
		Assert.Equal (swinging, !target.GetComponent<BoxCollider> ());
		// The sum of every animal counter shows that only the named counter rose.
		Assert.Equal (swinging ? 1 : 0, levels.bearkill + levels.gaindakill + levels.lionkill + levels.hippokill);
	}

	[Theory]
	[InlineData (15, 25, false, true)]
	[InlineData (25, 10, false, false)]
	[InlineData (5, 35, false, false)]
	[InlineData (5, 10, true, false)]
	public void Rule_SightConeNeedsAngleDistanceAndAClearLine (float angle, float distance, bool wall, bool seen)
	{
		Start (2);
		var man = Man ("man").transform;
		Type ("wait 0.1");
		// The player goes at the given angle off the soldier's facing and at the given distance:
		// 15° at 25 is seen, 25° or 35 away is not.
		Player.position = man.position + Quaternion.Euler (0, angle, 0) * man.forward * distance;
		// A wall at the midpoint, raised by 1, cuts the line of sight even at 5°, 10 away.
		if (wall) Wall ((man.position + Player.position) / 2 + Vector3.up, 2);
		Frame ();
		Assert.Equal (seen ? ES.firing : ES.petrol, man.GetComponent<eyedetection> ().cruttentStatus);
	}

	[Theory]
	[InlineData (4, 10, true)]
	[InlineData (6, 10, false)]
	[InlineData (0, 25, false)]
	public void Rule_GunfireIsHeardWithin20AndUnder5Above (float above, float away, bool heard)
	{
		Start (2);
		var man = Man ("man").transform;
		Type ("wait 0.1");
		// A shot 10 away and 4 above is heard; 6 above or 25 away is not.
		Gunfire (man.position + new Vector3 (0, above, away));
		Frame ();
		Assert.Equal (heard ? ES.soundinspection : ES.petrol, man.GetComponent<eyedetection> ().cruttentStatus);
	}

	[Theory]
	[InlineData (false, "blocked", ES.followtarget)]
	[InlineData (true, "blocked", ES.firing)]
	[InlineData (true, "far", ES.idel)]
	[InlineData (true, "gunfire", ES.firing)]
	public void Rule_TowerSoldiersNeverFollow (bool tower, string situation, ES expected)
	{
		Start (2);
		var ai = Man ("man").GetComponent<eyedetection> ();
		Vector3 at = ai.transform.position;
		Type ("wait 0.1");
		// Set after the scene's first frames, so it overrides the scene's value.
		ai.TowerEnemy = tower;
		if (situation == "gunfire") Gunfire (at + new Vector3 (0, 0, 10));
		else {
			// Already firing when the player is 10 behind a wall or 40 away; a shot 10 away is the
			// other case.
			ai.cruttentStatus = ES.firing;
			Player.position = at + new Vector3 (0, 0, situation == "far" ? -40 : -10);
			if (situation == "blocked") Wall (at + new Vector3 (0, 1, -5), 2);
		}
		Frame ();
		// A wall sends a ground soldier after the player but leaves a tower soldier firing; far
		// away a tower soldier goes idle, and a shot keeps it firing instead of sending it to
		// inspect.
		Assert.Equal (expected, ai.cruttentStatus);
	}

	[Theory]
	[InlineData (DinoAction.idle, 3.5f, DinoAction.run)]
	[InlineData (DinoAction.idle, 4.5f, DinoAction.idle)]
	[InlineData (DinoAction.run, 1.5f, DinoAction.bite)]
	[InlineData (DinoAction.run, 2.5f, DinoAction.run)]
	[InlineData (DinoAction.bite, 25f, DinoAction.run)]
	[InlineData (DinoAction.bite, 15f, DinoAction.bite)]
	public void Rule_DinosaurDistanceThresholds (DinoAction from, float distance, DinoAction expected)
	{
		Start (2);
		var dino = Find ("Dinosaur").transform;
		var state = dino.GetComponent<EnemyDinoState> ();
		// One Die call turns an idle dinosaur into a run, giving the run and bite starting states.
		if (from != DinoAction.idle) state.Die ();
		if (from == DinoAction.bite) {
			// One unit ahead brings it into a bite first.
			dino.position = Player.position + dino.forward;
			Frame ();
			Assert.Equal (DinoAction.bite, state.State);
		}
		// Facing away, so a run does not carry it over the threshold.
		dino.position = Player.position + dino.forward * distance;
		// A bite needs 1.1 s before distance can end it: it runs again at 25, not at 15.
		Type (from == DinoAction.bite ? "wait 1.1" : "wait 0.02");
		Assert.Equal (expected, state.State);
	}
}

/*
 * Builds each scene from bare GameObjects, colliders and the game's scripts, and registers each
 * builder in Host.Scenes under its build index so Host.Load can run it. Small helpers create named
 * objects under parents, and each builder wires the resulting panels, labels, buttons and prefabs
 * into the scripts' public fields. Jungle fills levels fields by reflection, so object names must
 * match those field names exactly. Sniper sets the statics sniperPlayer, enemyBullet and fireSound
 * before any Soldier call, because Soldier reads all three.
 */
using System.Linq;
using UnityEngine;
using NS = NWEEMENYAI.Status;

/// <summary>
/// Builds the game's scenes by build index, as Unity would load them: 0 menu, 1 loading,
/// 2 jungle level, 3 sniper missions. Names, tags and wiring are what the scripts look up; there
/// is no art, only objects with colliders and components.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		// The key is the build index Host.Load receives, so Register must run before the first
		// load; Program.Main and GameTest both call it first.
		Host.Scenes[0] = Menu;
		Host.Scenes[1] = Loading;
		Host.Scenes[2] = Jungle;
		Host.Scenes[3] = Sniper;
	}

	// ---- building blocks ----

	static GameObject Obj (string name, GameObject parent = null, Vector3 position = default(Vector3), string tag = null)
	{
		var g = new GameObject (name);
		if (tag != null) g.tag = tag;
		// The parent is attached before localPosition is set, so the position counts from the
		// parent; with no parent it is a world position.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// Coordinate overload: for example, Obj ("Hips", warrior, 0, 1, 0) puts the hips 1 unit above
	/// the warrior's origin.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, float x, float y, float z, string tag = null)
	{
		return Obj (name, parent, new Vector3 (x, y, z), tag);
	}

	static T Control<T> (string name, GameObject parent, string tag = null) where T : dfControl, new()
	{
		// Controls sit at the parent's origin; only the name matters, because Program finds
		// controls with GameObject.Find.
		return Obj (name, parent, default(Vector3), tag).AddComponent<T> ();
	}

	static dfPanel Panel (string name, GameObject parent, bool active)
	{
		var panel = Control<dfPanel> (name, parent);
		// An inactive panel hides its whole subtree, and dfControl.Click refuses anything not
		// activeInHierarchy, so its buttons can't be clicked until the panel is shown.
		panel.gameObject.SetActive (active);
		return panel;
	}

	static dfButton[] Buttons (GameObject parent, params string[] names)
	{
		// Each name becomes its own child, and the array keeps the order of the names; data.b1
		// relies on this for "1" to "8".
		return names.Select (n => Control<dfButton> (n, parent)).ToArray ();
	}

	static dfLabel Label (string name, GameObject parent, string tag = null)
	{
		return Control<dfLabel> (name, parent, tag);
	}

	static AudioSource Sound (string name, GameObject parent = null, string tag = null)
	{
		return Obj (name, parent, default(Vector3), tag).AddComponent<AudioSource> ();
	}

	static BoxCollider Box (GameObject g, Vector3 size, Vector3 center = default(Vector3), bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider> ();
		box.size = size;
		// The center is in g's local space, so it turns with g's rotation.
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	static AnimationClip Clip (string name, float length)
	{
		return new AnimationClip { name = name, length = length };
	}

	static Animation Clips (GameObject g, params string[] names)
	{
		var animation = g.AddComponent<Animation> ();
		// Every clip is one second long and registered under its own name, which is the name the
		// scripts play.
		foreach (var n in names) animation.AddClip (Clip (n, 1f), n);
		return animation;
	}

	// ---- 0: menu ----

	static void Menu ()
	{
		var ui = Obj ("UI");
		var menu = ui.AddComponent<mainscript> ();
		var data = ui.AddComponent<database> ();
		var start = ui.AddComponent<scene1load> ();
		var escape = ui.AddComponent<NewBehaviourScript> ();

		menu.main = Panel ("main", ui, true);
		Buttons (menu.main.gameObject, "play", "option", "exit", "moregames", "rateus", "dear", "lion", "sniper");
		menu.optionpanel = Panel ("option", ui, false);
		var volume = Control<dfProgressBar> ("volume", menu.optionpanel.gameObject);
		// dfProgressBar clamps Value to MinValue..MaxValue, so with MaxValue 1 the volume stays
		// within 0..1 instead of the default 0..100.
		volume.MaxValue = 1;
		volume.gameObject.AddComponent<ProgressBarEvents> ();
		Buttons (menu.optionpanel.gameObject, "back");
		menu.quitpanel = Panel ("quit", ui, false);
		Buttons (menu.quitpanel.gameObject, "yes", "no");
		menu.selectpanel = Panel ("select", ui, false);
		data.b1 = Buttons (menu.selectpanel.gameObject, "1", "2", "3", "4", "5", "6", "7", "8");
		// All eight level buttons start non-interactive, so "click 1" prints "cannot click 1"
		// until something sets IsInteractive.
		foreach (var b in data.b1) b.IsInteractive = false;
		Buttons (menu.selectpanel.gameObject, "back1");
		menu.brief = Panel ("brief", ui, false);
		menu.brief.gameObject.AddComponent<brieftyping> ().textwrite = Label ("textwrite", menu.brief.gameObject);
		Buttons (menu.brief.gameObject, "play2");

		// Chained assignment: the start script and the escape script hold the same main panel.
		start.main = escape.main = menu.main;
		start.brief = menu.brief;
		escape.quit = menu.quitpanel;
		menu.buttonclick = Sound ("buttonclick").gameObject;
		Obj ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
	}

	// ---- 1: loading ----

	static void Loading ()
	{
		var ui = Obj ("load");
		var bar = ui.AddComponent<load> ().loadingbar = Control<dfProgressBar> ("loadingbar", ui);
		// Same 0..1 range as the volume bar, so the bar's Value is a fraction.
		bar.MaxValue = 1;
		Obj ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
	}

	// ---- 2: jungle level ----

	static void Jungle ()
	{
		var ground = Obj ("Ground");
		// A slab 400 by 400 and 1 thick, centred 0.5 down, so its top is at y = 0, where
		// everything stands.
		Box (ground, new Vector3 (400, 1, 400), new Vector3 (0, -0.5f, 0));

		// The player, its bones, ragdoll and camera.
		var warrior = Obj ("Warrior", null, 0, 0, 0, "Player");
		var hips = Obj ("Hips", warrior, 0, 1, 0);
		Obj ("LeftHand", hips, -0.3f, 0.2f, 0.2f);
		Obj ("RightHand", hips, 0.3f, 0.2f, 0.2f);
		Obj ("Mesh", warrior, 0, 0.9f, 0).AddComponent<SkinnedMeshRenderer> ().bounds = new Bounds (new Vector3 (0, 0.9f, 0), new Vector3 (0.6f, 1.8f, 0.6f));
		warrior.AddComponent<Animator> ();
		var capsule = warrior.AddComponent<CapsuleCollider> ();
		capsule.center = new Vector3 (0, 0.9f, 0);
		capsule.radius = 0.3f;
		capsule.height = 1.8f;
		warrior.AddComponent<Rigidbody> ();
		var player = warrior.AddComponent<playermove> ();
		var ragdoll = Host.Prefab (Obj ("raggedMax"));
		// The ragdoll copies the warrior's Hips, LeftHand and RightHand layout with the same
		// offsets.
		var ragHips = Obj ("Hips", ragdoll, 0, 1, 0);
		Obj ("LeftHand", ragHips, -0.3f, 0.2f, 0.2f);
		Obj ("RightHand", ragHips, 0.3f, 0.2f, 0.2f);
		player.raggedMax = ragdoll;
		// The camera starts as a child of the warrior, 2 up and 3 behind, tagged MainCamera.
		var camera = Obj ("Main Camera", warrior, 0, 2, -3, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<charactercamera> ().character = warrior.transform;
		camera.AddComponent<deattachparrents> ();
		player.relativeCamera = camera.transform;
		var blood = Host.Prefab (Obj ("blood"));
		player.blood = blood;

		// The sword on the ground within reach: a trigger blade reaching 1 ahead of the grip, and a
		// solid hilt. Boxes don't turn, so the blade's is as wide as long: it reaches ahead whichever
		// way the player faces. It lies with the blade pointing away from where the pick-up brings
		// the body; the hand turns it to its held rotation.
		var sword = Obj ("Sword", null, 0.6f, 0.1f, 0.6f, "Sword");
		// Turning 90 about y points the sword's local +z along world +x.
		sword.transform.rotation = Quaternion.Euler (0, 90, 0);
		// Traced: the centre (0, 0, 0.5) lands at world (1.1, 0.1, 0.6), so the blade spans x 0.6
		// to 1.6 and z 0.1 to 1.1.
		Box (sword, new Vector3 (1, 0.1f, 1), new Vector3 (0, 0, 0.5f), true);
		// The solid hilt sits 0.2 behind the grip, at world x 0.4.
		Box (sword, new Vector3 (0.05f, 0.05f, 0.2f), new Vector3 (0, 0, -0.2f));
		sword.AddComponent<oswordpick> ();

		// The interface.
		var ui = Obj ("UI");
		var buttons = ui.AddComponent<buttonscript> ();
		var escape = ui.AddComponent<NewBehaviourScript> ();
		var main = Panel ("main", ui, true);
		var level = Obj ("Levels").AddComponent<levels> ();
		level.bearlabel = Label ("bear", main.gameObject, "Bear");
		level.time = Label ("time", main.gameObject, "time");
		level.lionlabel = Label ("lion", main.gameObject, "lion");
		level.manlabel = Label ("man", main.gameObject, "man");
		level.scorelabel = Label ("score", main.gameObject);
		level.gaindalabel = Label ("gainda", main.gameObject);
		var health = Control<dfProgressBar> ("health", main.gameObject);
		// The health bar keeps the default 0..100 range and starts full; DamageManager subtracts
		// from it.
		health.Value = 100;
		warrior.AddComponent<DamageManager> ().healthbar = health;
		Buttons (main.gameObject, "pausebutton");
		// Each joystick's ID equals its object name, which is what the stick command and
		// GetJoystickPosition match on.
		foreach (var id in new[] { "LeftJoystick", "RightJoystick" }) Control<dfTouchJoystick> (id, main.gameObject).JoystickID = id;
		var pause = Panel ("pause", ui, false);
		Buttons (pause.gameObject, "resume", "restart", "mainmenu");
		var complete = Panel ("levelcomplete", ui, false);
		Buttons (complete.gameObject, "next", "restart2", "mainmenu2");
		var gameover = Panel ("gameover", ui, false);
		Buttons (gameover.gameObject, "restart2", "mainmenu");
		var quit = Panel ("quit", ui, false);
		Buttons (quit.gameObject, "yes", "no");
		// Chained assignments give the button and level scripts the same panel objects, so showing
		// a panel through one script shows it for both.
		buttons.levelcomplete = level.levelcomplete = complete;
		buttons.mainpanel = level.mainpanel = escape.main = main;
		buttons.pausepanel = pause;
		buttons.quitpanel = escape.quit = quit;
		level.gameover = gameover;
		buttons.buttonclick = Sound ("buttonclick").gameObject;
		level.sound = Sound ("music").gameObject;
		// Only the tag identifies this sound; nothing here keeps a reference.
		Sound ("coinsound", null, "coinsound");

		// The animals, each walking between two points, more than 20 units from the player.
		var animals = new[] { "bear", "Animals", "gainda", "animal2", "lion", "animal3", "hippo", "animal4" };
		var places = new[] { new Vector3 (30, 0, 0), new Vector3 (-30, 0, 0), new Vector3 (0, 0, 30), new Vector3 (0, 0, -30) };
		// Kinds 0 (bear) and 2 (lion) get three animals and the others two: ten in all.
		for (int kind = 0; kind < 4; kind++)
			for (int i = 1; i <= (kind == 0 || kind == 2 ? 3 : 2); i++) {
				// Traced: bear1 stands at (30, 0, -8), bear3 at (30, 0, 8); lions spread along x
				// instead, lion1 at (-8, 0, 30).
				var at = places[kind] + (kind < 2 ? new Vector3 (0, 0, (i - 2) * 8) : new Vector3 ((i - 2) * 8, 0, 0));
				var animal = Obj (animals[kind * 2] + i, null, at, animals[kind * 2 + 1]);
				animal.AddComponent<NavMeshAgent> ();
				Clips (animal, "walk", "run", "bite", "die");
				Box (animal, new Vector3 (1, 1.5f, 2), new Vector3 (0, 0.75f, 0));
				animal.AddComponent<AudioSource> ();
				var ai = animal.AddComponent<NewBearAi> ();
				// Each animal walks between its start and a point 4 further along z.
				ai.walkingpoints = new[] { Obj ("point", null, at).transform, Obj ("point", null, at + new Vector3 (0, 0, 4)).transform };
				ai.currentstate = NewBearAi.State.walk;
				ai.walkanimation = "walk";
				ai.runanimation = "run";
				ai.biteanimation = "bite";
				ai.dieanimation = "die";
				ai.blood = blood;
				// levels must have a public field named exactly bear1, gainda2 and so on; a
				// missing one makes GetField return null and SetValue throw.
				typeof(levels).GetField (animals[kind * 2] + i).SetValue (level, animal);
			}

		// The soldiers, each under a parent, patrolling far from the player.
		var bullet = Host.Prefab (Obj ("bullet"));
		bullet.AddComponent<SphereCollider> ().radius = 0.05f;
		bullet.AddComponent<Rigidbody> ();
		var places2 = new[] { new Vector3 (-45, 0, -45), new Vector3 (45, 0, -45), new Vector3 (45, 0, 45) };
		var names = new[] { "man", "man2", "man3" };
		for (int i = 0; i < 3; i++) {
			// The group carries the world position; the man and his points are placed relative to
			// it.
			var group = Obj (names[i] + " group", null, places2[i]);
			var man = Obj (names[i], group, 0, 0, 0, "Enemy");
			var head = Obj ("head", man, 0, 1.7f, 0);
			var gun = Obj ("gun", man, 0.2f, 1.4f, 0.5f);
			var muzzle = Obj ("muzzle", gun, 0, 0, 0.2f);
			man.AddComponent<NavMeshAgent> ();
			Clips (man, "CrouchRun", "RelaxedWalk", "Idle", "Standing", "Crouch", "StandingFire", "Run");
			Box (man, new Vector3 (0.52f, 1.62f, 0.36f), new Vector3 (0.11f, 0.77f, 0.02f));
			man.AddComponent<AudioSource> ();
			var ai = man.AddComponent<eyedetection> ();
			var manRagdoll = Host.Prefab (Obj ("raggedMan"));
			Obj ("head", manRagdoll, 0, 1.7f, 0);
			ai.raggedMax = manRagdoll;
			ai.blood = blood;
			// Traced for man: the group is at (-45, 0, -45), so he patrols between x -45 and -39.
			ai.petrolpoints = new[] { Obj ("point", group, 0, 0, 0), Obj ("point", group, 6, 0, 0) };
			// man patrols, man2 keeps his tower, man3 rests at each point.
			ai.cruttentStatus = new[] { eyedetection.Status.petrol, eyedetection.Status.idel, eyedetection.Status.relaxedpetrol }[i];
			// Only man2, the one set to idel, is a tower enemy.
			ai.TowerEnemy = i == 1;
			ai.targettag = "Player";
			ai.target = warrior.transform;
			ai.hidingpoint = Obj ("hidingpoint", group, 0, 0, 6);
			ai.enemyhead = head;
			ai.firingpositionmain = gun;
			ai.firingposition = muzzle;
			ai.bullet = bullet;
			ai.firingrate = 1;
			ai.accuracy = 3;
			ai.standwhilepetroltime = 2;
			// Fills the levels fields man, man2 and man3.
			typeof(levels).GetField (names[i]).SetValue (level, man);
		}

		// Coins and diamonds to pick up.
		for (int i = 1; i <= 5; i++) {
			foreach (var kind in new[] { "coin", "diamond" }) {
				// Coins line up at x = -8 and diamonds at x = -11, both at z = -3i: coin1 at (-8,
				// 0.5, -3), coin5 at (-8, 0.5, -15).
				var pickup = Obj (kind + i, null, kind == "coin" ? -8 : -11, 0.5f, -3 * i);
				Box (pickup, new Vector3 (0.5f, 0.5f, 0.5f), default(Vector3), true);
				pickup.AddComponent<pickcoin> ();
				typeof(levels).GetField (kind + i).SetValue (level, pickup);
			}
		}

		// Water with a tile, lit by the sun.
		var sun = Obj ("Directional Light");
		sun.transform.rotation = Quaternion.Euler (50, -30, 0);
		var water = Obj ("Water", null, 10, 3, -10, "Water");
		Box (water, new Vector3 (8, 0.2f, 8), default(Vector3), true);
		// An empty material is enough for the water script to hold.
		water.AddComponent<WaterBase> ().sharedMaterial = new Material ();
		water.AddComponent<PlanarReflection> ();
		water.AddComponent<SpecularLighting> ().specularLight = sun.transform;
		Obj ("WaterTile", water).AddComponent<WaterTile> ();

		// The map: an inactive camera looking down, and the object that logs what is under the mouse.
		var map = Obj ("mapcamera", null, 0, 100, 0);
		map.transform.rotation = Quaternion.Euler (90, 0, 0);
		map.AddComponent<Camera> ();
		// The map camera starts inactive; ag keeps the reference.
		map.SetActive (false);
		Obj ("ag").AddComponent<ag> ().mapcam = map;

		// The dinosaur, far off, and a deer.
		var dino = Obj ("Dinosaur", null, -60, 0, 60);
		dino.AddComponent<NavMeshAgent> ();
		dino.AddComponent<Animation> ();
		var dinoState = dino.AddComponent<EnemyDinoState> ();
		// Roar and die last 2 seconds; the other clips last 1.
		dinoState.idleClip = Clip ("idle", 1);
		dinoState.roarClip = Clip ("roar", 2);
		dinoState.walkClip = Clip ("walk", 1);
		dinoState.runClip = Clip ("run", 1);
		dinoState.biteClip = Clip ("bite", 1);
		dinoState.dieClip = Clip ("die", 2);
		dinoState.PlayerBlood = Host.Prefab (Obj ("PlayerBlood"));
		var deer = Obj ("deer", null, -10, 0, 10);
		Box (deer, new Vector3 (1, 1.5f, 1.5f), new Vector3 (0, 0.75f, 0));
		deer.AddComponent<Rigidbody> ();
		Clips (deer, "4LegsDeath");
		deer.AddComponent<dienow> ();
	}

	// ---- 3: sniper missions ----

	/// <summary>The sniper rifle's bullet prefab, which the rifle (a script outside this code) instantiates.</summary>
	public static GameObject SniperBullet;

	/// <summary>
	/// Shared with Soldier: Sniper assigns all three before its first Soldier call.
	/// </summary>
	static GameObject sniperPlayer, enemyBullet, fireSound;

	static void Sniper ()
	{
		var ui = Obj ("UI");
		var manager = ui.AddComponent<MISSITIONMANAGER> ();
		ui.AddComponent<ingamegui> ();
		manager.mainpanel = Panel ("main", ui, true);
		manager.missionpasspanel = Panel ("missionpass", ui, false);
		Buttons (manager.missionpasspanel.gameObject, "nextlevel");
		manager.missionfailpanel = Panel ("missionfail", ui, false);
		Buttons (manager.missionfailpanel.gameObject, "restart");

		// A 2000-wide slab whose top is at y = 0.
		Box (Obj ("Ground", null, 0, -0.5f, 0), new Vector3 (2000, 1, 2000));
		sniperPlayer = manager.player = Obj ("Player", null, default(Vector3), "Player");
		// Box 2 tall centred 1 up, so the player's collider spans y 0 to 2.
		Box (sniperPlayer, new Vector3 (1, 2, 1), Vector3.up);
		// Range (1, 8) makes position1 to position8 at x = 100, 200, ... 800.
		manager.playerpositions = Enumerable.Range (1, 8).Select (m => Obj ("position" + m, null, 100 * m, 0, 0)).ToArray ();
		// The helicopter sits near position 8 (x 800), where mission 9 plays, and stays hidden.
		manager.level9helicopter = Obj ("helicopter", null, 800, 30, 60);
		manager.level9helicopter.SetActive (false);

		// The soldiers' bullet (its own mover is not in this code) and gunfire sound.
		enemyBullet = Obj ("enemybullet");
		enemyBullet.AddComponent<Rigidbody> ();
		Box (enemyBullet, Vector3.one * 0.1f);
		// Collider and body are added before the object goes to Host.Prefab; Soldier hands every
		// soldier this same reference.
		Host.Prefab (enemyBullet);
		fireSound = Obj ("firesound", null, default(Vector3), "BulletSound");
		Box (fireSound, Vector3.one, default(Vector3), true);
		Host.Prefab (fireSound);

		// Each mission's group stands 40 ahead of its player position; the commander's way out
		// is the escape trigger around his hidingpoint.
		manager.enemieslevel1 = Squad (1, 0, NS.holdingcaptive);
		manager.enemieslevel2 = Squad (2, 0, NS.firing, NS.firing);
		// The commander takes slot 0 of mission 3, so Squad (3, 1, ...) starts at slot 1, 12
		// further along x, named soldier32.
		var commander = Soldier<NWEEMENYAI> (3, 0, "commander");
		commander.cruttentStatus = NS.petrol;
		// The rig is at (300, 0, 40), so the hidingpoint moves to world (300, 0, 60), where the
		// escape trigger is built.
		commander.hidingpoint.transform.localPosition = new Vector3 (0, 0, 20);
		var escape = Obj ("escape", null, commander.hidingpoint.transform.position);
		// A 6 by 4 by 6 trigger centred 2 up spans y 0 to 4 around that point.
		Box (escape, new Vector3 (6, 4, 6), Vector3.up * 2, true);
		var ending = escape.AddComponent<level3ending> ();
		ending.mainpanel = manager.mainpanel;
		ending.missionpasspanel = manager.missionpasspanel;
		ending.missionfailpanel = manager.missionfailpanel;
		// Prepend makes the commander the first entry of the mission's enemy list.
		manager.enemieslevel3 = Squad (3, 1, NS.relaxedpetrol).Prepend (commander.gameObject).ToArray ();
		manager.enemieslevel4 = Squad (4, 0, NS.changeingposition, NS.changeingposition);
		// Slot 0 is an EnemyAi, which gets no hidingpoint; slots 1 and 2 are NWEEMENYAI.
		manager.enemieslevel5 = Squad (5, 1, NS.changeingposition, NS.idel).Prepend (Soldier<EnemyAi> (5, 0).gameObject).ToArray ();
		var hunter = Soldier<newenemyai> (6, 0);
		hunter.cruttentStatus = newenemyai.Status.petrol;
		// He patrols toward the player, who comes within his sight on the way.
		hunter.petrolpoints[0].transform.localPosition = new Vector3 (0, 0, -15);
		hunter.petrolpoints[1].transform.localPosition = new Vector3 (0, 0, -5);
		manager.enemieslevel6 = Squad (6, 1, NS.relaxedpetrol).Prepend (hunter.gameObject).ToArray ();
		manager.enemieslevel7 = Squad (7, 0, NS.idel, NS.petrol, NS.changeingposition);
		manager.enemieslevel8 = Squad (8, 0, NS.relaxedpetrol, NS.idel, NS.petrol, NS.changeingposition);
		// Mission 9 plays from position 8; its six soldiers are in no group, so every mission keeps them.
		Squad (9, 0, NS.petrol, NS.relaxedpetrol, NS.idel, NS.holdingcaptive, NS.idel, NS.relaxedpetrol);

		// The rifle's bullet: the camera orbits the first child, the shell.
		var bullet = Obj ("sniperbullet", null, default(Vector3), "Bullet");
		// No gravity, so the bullet flies straight under force 5000.
		bullet.AddComponent<Rigidbody> ().useGravity = false;
		Box (bullet, Vector3.one * 0.1f);
		var flight = bullet.AddComponent<Bullet> ();
		flight.force = 5000;
		// Created before the camera, so the shell is child 0.
		Obj ("shell", bullet);
		// The camera follows 0.3 up and 1 behind the bullet's origin.
		flight.camera = Obj ("camera", bullet, 0, 0.3f, -1);
		flight.camera.AddComponent<Camera> ();
		flight.camera.AddComponent<actioncamera> ();
		flight.camera.AddComponent<bulletcamrotate> ();
		SniperBullet = Host.Prefab (bullet);
	}

	static GameObject[] Squad (int mission, int first, params NS[] states)
	{
		// Select's index overload gives state k slot first + k, and the result keeps the order of
		// states.
		return states.Select ((state, k) => {
			var soldier = Soldier<NWEEMENYAI> (mission, first + k);
			soldier.cruttentStatus = state;
			return soldier.gameObject;
		}).ToArray ();
	}

	/// <summary>
	/// Soldier k of a mission in its own rig (the parent the mission manager removes), 12 apart,
	/// 40 ahead of the mission's player position (mission 9's 80 ahead of position 8):
	/// agent, every clip the soldier scripts play, collider, firing positions, bullet, two
	/// petrol points 3 either side and a hidingpoint 3 behind.
	/// </summary>
	static T Soldier<T> (int mission, int k, string name = null) where T : MonoBehaviour, new()
	{
		// Default name: mission 4, k = 1 gives "soldier42".
		name = name ?? "soldier" + mission + (k + 1);
		// x = 100 * min (mission, 8) + 12k, z = 40, or 80 for mission 9: mission 9 with k = 2 is
		// at (824, 0, 80).
		var rig = Obj (name + " rig", null, 100 * Mathf.Min (mission, 8) + 12 * k, 0, mission == 9 ? 80 : 40);
		var g = Obj (name, rig);
		g.AddComponent<NavMeshAgent> ();
		Clips (g, "CrouchRun", "RelaxedWalk", "Idle", "Standing", "Crouch", "StandingFire", "Run", "Move_Walk225", "Move_Sprint450");
		Box (g, new Vector3 (0.63f, 1, 0.79f), new Vector3 (0, 0.5f, 0.15f));
		var main = Obj ("firingpositionmain", g, 0, 1.4f, 0.4f);
		// dynamic lets one body serve NWEEMENYAI, EnemyAi and newenemyai; the members resolve at
		// run time, so a type lacking one throws at that assignment.
		dynamic s = g.AddComponent<T> ();
		s.firingpositionmain = main;
		// The muzzle sits at the origin of firingpositionmain, 1.4 up and 0.4 ahead.
		s.firingposition = Obj ("firingposition", main);
		s.bullet = enemyBullet;
		s.firingrate = 1f;
		s.accuracy = 2f;
		s.targettag = "Player";
		// The points belong to the rig, not the soldier, so they stay put as he moves: 3 either
		// side along x.
		s.petrolpoints = new[] { Obj ("point1", rig, -3, 0, 0), Obj ("point2", rig, 3, 0, 0) };
		// EnemyAi gets neither a hidingpoint nor a rest time.
		if (!(s is EnemyAi)) {
			s.hidingpoint = Obj ("hidingpoint", rig, 0, 0, 3);
			s.standwhilepetroltime = 2f;
		}
		// Only newenemyai gets a head, the player as target and the gunfire sound; this needs
		// sniperPlayer to be set first.
		if (s is newenemyai) {
			s.enemyhead = Obj ("head", g, 0, 1.7f, 0);
			s.target = sniperPlayer.transform;
			s.firesoundobj = fireSound;
		}
		return (T)s;
	}
}

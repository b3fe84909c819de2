using UnityEngine;

public static partial class Scenes
{
	// ---- 2: jungle level ----

	static void Jungle ()
	{
		var ground = Obj ("Ground");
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
		var ragHips = Obj ("Hips", ragdoll, 0, 1, 0);
		Obj ("LeftHand", ragHips, -0.3f, 0.2f, 0.2f);
		Obj ("RightHand", ragHips, 0.3f, 0.2f, 0.2f);
		player.raggedMax = ragdoll;
		var camera = Obj ("Main Camera", warrior, 0, 2, -3, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<charactercamera> ().character = warrior.transform;
		camera.AddComponent<deattachparrents> ();
		player.relativeCamera = camera.transform;
		var blood = Host.Prefab (Obj ("blood"));
		player.blood = blood;

		// The sword on the ground within reach: a trigger blade and a solid hilt.
		var sword = Obj ("Sword", null, 0.6f, 0.1f, 0.6f, "Sword");
		Box (sword, new Vector3 (0.1f, 0.1f, 0.6f), default(Vector3), true);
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
		health.Value = 100;
		warrior.AddComponent<DamageManager> ().healthbar = health;
		Buttons (main.gameObject, "pausebutton");
		foreach (var id in new[] { "LeftJoystick", "RightJoystick" }) Control<dfTouchJoystick> (id, main.gameObject).JoystickID = id;
		var pause = Panel ("pause", ui, false);
		Buttons (pause.gameObject, "resume", "restart", "mainmenu");
		var complete = Panel ("levelcomplete", ui, false);
		Buttons (complete.gameObject, "next", "restart2", "mainmenu2");
		var gameover = Panel ("gameover", ui, false);
		Buttons (gameover.gameObject, "restart2", "mainmenu");
		var quit = Panel ("quit", ui, false);
		Buttons (quit.gameObject, "yes", "no");
		buttons.levelcomplete = level.levelcomplete = complete;
		buttons.mainpanel = level.mainpanel = escape.main = main;
		buttons.pausepanel = pause;
		buttons.quitpanel = escape.quit = quit;
		level.gameover = gameover;
		buttons.buttonclick = Sound ("buttonclick").gameObject;
		level.sound = Sound ("music").gameObject;
		Sound ("coinsound", null, "coinsound");

		// The animals, each walking between two points, more than 20 units from the player.
		var animals = new[] { "bear", "Animals", "gainda", "animal2", "lion", "animal3", "hippo", "animal4" };
		var places = new[] { new Vector3 (30, 0, 0), new Vector3 (-30, 0, 0), new Vector3 (0, 0, 30), new Vector3 (0, 0, -30) };
		for (int kind = 0; kind < 4; kind++)
			for (int i = 1; i <= (kind == 0 || kind == 2 ? 3 : 2); i++) {
				var at = places[kind] + (kind < 2 ? new Vector3 (0, 0, (i - 2) * 8) : new Vector3 ((i - 2) * 8, 0, 0));
				var animal = Obj (animals[kind * 2] + i, null, at, animals[kind * 2 + 1]);
				animal.AddComponent<NavMeshAgent> ();
				Clips (animal, "walk", "run", "bite", "die");
				Box (animal, new Vector3 (1, 1, 2), new Vector3 (0, 0.5f, 0));
				animal.AddComponent<AudioSource> ();
				var ai = animal.AddComponent<NewBearAi> ();
				ai.walkingpoints = new[] { Obj ("point", null, at).transform, Obj ("point", null, at + new Vector3 (0, 0, 4)).transform };
				ai.currentstate = NewBearAi.State.walk;
				ai.walkanimation = "walk";
				ai.runanimation = "run";
				ai.biteanimation = "bite";
				ai.dieanimation = "die";
				ai.blood = blood;
				typeof(levels).GetField (animals[kind * 2] + i).SetValue (level, animal);
			}

		// The soldiers, each under a parent, patrolling far from the player.
		var bullet = Host.Prefab (Obj ("bullet"));
		bullet.AddComponent<SphereCollider> ().radius = 0.05f;
		bullet.AddComponent<Rigidbody> ();
		var places2 = new[] { new Vector3 (-45, 0, -45), new Vector3 (45, 0, -45), new Vector3 (45, 0, 45) };
		var names = new[] { "man", "man2", "man3" };
		for (int i = 0; i < 3; i++) {
			var group = Obj (names[i] + " group", null, places2[i]);
			var man = Obj (names[i], group, 0, 0, 0, "Enemy");
			var head = Obj ("head", man, 0, 1.7f, 0);
			var gun = Obj ("gun", man, 0.2f, 1.4f, 0.5f);
			var muzzle = Obj ("muzzle", gun, 0, 0, 0.2f);
			man.AddComponent<NavMeshAgent> ();
			Clips (man, "CrouchRun", "RelaxedWalk", "Idle", "Standing", "Crouch", "StandingFire", "Run");
			Box (man, new Vector3 (0.63f, 1, 0.79f), new Vector3 (0, 0.5f, 0.15f));
			man.AddComponent<AudioSource> ();
			var ai = man.AddComponent<eyedetection> ();
			var manRagdoll = Host.Prefab (Obj ("raggedMan"));
			Obj ("head", manRagdoll, 0, 1.7f, 0);
			ai.raggedMax = manRagdoll;
			ai.blood = blood;
			ai.petrolpoints = new[] { Obj ("point", group, 0, 0, 0), Obj ("point", group, 6, 0, 0) };
			ai.cruttentStatus = eyedetection.Status.petrol;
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
			typeof(levels).GetField (names[i]).SetValue (level, man);
		}

		// Coins and diamonds to pick up.
		for (int i = 1; i <= 5; i++) {
			foreach (var kind in new[] { "coin", "diamond" }) {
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
		water.AddComponent<WaterBase> ().sharedMaterial = new Material ();
		water.AddComponent<PlanarReflection> ();
		water.AddComponent<SpecularLighting> ().specularLight = sun.transform;
		Obj ("WaterTile", water).AddComponent<WaterTile> ();

		// The map: an inactive camera looking down, and the object that logs what is under the mouse.
		var map = Obj ("mapcamera", null, 0, 100, 0);
		map.transform.rotation = Quaternion.Euler (90, 0, 0);
		map.AddComponent<Camera> ();
		map.SetActive (false);
		Obj ("ag").AddComponent<ag> ().mapcam = map;

		// The dinosaur, far off, and a deer.
		var dino = Obj ("Dinosaur", null, -60, 0, 60);
		dino.AddComponent<NavMeshAgent> ();
		dino.AddComponent<Animation> ();
		var dinoState = dino.AddComponent<EnemyDinoState> ();
		dinoState.idleClip = Clip ("idle", 1);
		dinoState.roarClip = Clip ("roar", 2);
		dinoState.walkClip = Clip ("walk", 1);
		dinoState.runClip = Clip ("run", 1);
		dinoState.biteClip = Clip ("bite", 1);
		dinoState.dieClip = Clip ("die", 2);
		dinoState.PlayerBlood = Host.Prefab (Obj ("PlayerBlood"));
		var deer = Obj ("deer", null, -10, 0, 10);
		Box (deer, new Vector3 (1, 1, 1.5f), new Vector3 (0, 0.5f, 0));
		deer.AddComponent<Rigidbody> ();
		Clips (deer, "4LegsDeath");
		deer.AddComponent<dienow> ();
	}
}

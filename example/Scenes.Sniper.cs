using System.Linq;
using UnityEngine;
using NS = NWEEMENYAI.Status;

public static partial class Scenes
{
	// ---- 3: sniper missions ----

	/// <summary>The sniper rifle's bullet prefab, which the rifle (a script outside this code) instantiates.</summary>
	public static GameObject SniperBullet;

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

		Box (Obj ("Ground", null, 0, -0.5f, 0), new Vector3 (2000, 1, 2000));
		sniperPlayer = manager.player = Obj ("Player", null, default(Vector3), "Player");
		Box (sniperPlayer, new Vector3 (1, 2, 1), Vector3.up);
		manager.playerpositions = Enumerable.Range (1, 8).Select (m => Obj ("position" + m, null, 100 * m, 0, 0)).ToArray ();
		manager.level9helicopter = Obj ("helicopter", null, 800, 30, 60);
		manager.level9helicopter.SetActive (false);

		// The soldiers' bullet (its own mover is not in this code) and gunfire sound.
		enemyBullet = Obj ("enemybullet");
		enemyBullet.AddComponent<Rigidbody> ();
		Box (enemyBullet, Vector3.one * 0.1f);
		Host.Prefab (enemyBullet);
		fireSound = Obj ("firesound", null, default(Vector3), "BulletSound");
		Box (fireSound, Vector3.one, default(Vector3), true);
		Host.Prefab (fireSound);

		// Each mission's group stands 40 ahead of its player position; the commander's way out
		// is the escape trigger around his hidingpoint.
		manager.enemieslevel1 = Squad (1, 0, NS.holdingcaptive);
		manager.enemieslevel2 = Squad (2, 0, NS.firing, NS.firing);
		var commander = Soldier<NWEEMENYAI> (3, 0, "commander");
		commander.cruttentStatus = NS.petrol;
		commander.hidingpoint.transform.localPosition = new Vector3 (0, 0, 20);
		var escape = Obj ("escape", null, commander.hidingpoint.transform.position);
		Box (escape, new Vector3 (6, 4, 6), Vector3.up * 2, true);
		var ending = escape.AddComponent<level3ending> ();
		ending.mainpanel = manager.mainpanel;
		ending.missionpasspanel = manager.missionpasspanel;
		ending.missionfailpanel = manager.missionfailpanel;
		manager.enemieslevel3 = Squad (3, 1, NS.relaxedpetrol).Prepend (commander.gameObject).ToArray ();
		manager.enemieslevel4 = Squad (4, 0, NS.changeingposition, NS.changeingposition);
		manager.enemieslevel5 = Squad (5, 1, NS.changeingposition, NS.idel).Prepend (Soldier<EnemyAi> (5, 0).gameObject).ToArray ();
		var hunter = Soldier<newenemyai> (6, 0);
		hunter.cruttentStatus = newenemyai.Status.petrol;
		manager.enemieslevel6 = Squad (6, 1, NS.relaxedpetrol).Prepend (hunter.gameObject).ToArray ();
		manager.enemieslevel7 = Squad (7, 0, NS.idel, NS.petrol, NS.changeingposition);
		manager.enemieslevel8 = Squad (8, 0, NS.relaxedpetrol, NS.idel, NS.petrol, NS.changeingposition);

		// The rifle's bullet: the camera orbits the first child, the shell.
		var bullet = Obj ("sniperbullet", null, default(Vector3), "Bullet");
		bullet.AddComponent<Rigidbody> ().useGravity = false;
		Box (bullet, Vector3.one * 0.1f);
		var flight = bullet.AddComponent<Bullet> ();
		flight.force = 5000;
		Obj ("shell", bullet);
		flight.camera = Obj ("camera", bullet, 0, 0.3f, -1);
		flight.camera.AddComponent<Camera> ();
		flight.camera.AddComponent<actioncamera> ();
		flight.camera.AddComponent<bulletcamrotate> ();
		SniperBullet = Host.Prefab (bullet);
	}

	static GameObject[] Squad (int mission, int first, params NS[] states)
	{
		return states.Select ((state, k) => {
			var soldier = Soldier<NWEEMENYAI> (mission, first + k);
			soldier.cruttentStatus = state;
			return soldier.gameObject;
		}).ToArray ();
	}

	/// <summary>
	/// Soldier k of a mission in its own rig (the parent the mission manager removes), 12 apart:
	/// agent, every clip the soldier scripts play, collider, firing positions, bullet, two
	/// petrol points 3 either side and a hidingpoint 3 behind.
	/// </summary>
	static T Soldier<T> (int mission, int k, string name = null) where T : MonoBehaviour, new()
	{
		name = name ?? "soldier" + mission + (k + 1);
		var rig = Obj (name + " rig", null, 100 * mission + 12 * k, 0, 40);
		var g = Obj (name, rig);
		g.AddComponent<NavMeshAgent> ();
		Clips (g, "CrouchRun", "RelaxedWalk", "Idle", "Standing", "Crouch", "StandingFire", "Run", "Move_Walk225", "Move_Sprint450");
		Box (g, new Vector3 (0.63f, 1, 0.79f), new Vector3 (0, 0.5f, 0.15f));
		var main = Obj ("firingpositionmain", g, 0, 1.4f, 0.4f);
		dynamic s = g.AddComponent<T> ();
		s.firingpositionmain = main;
		s.firingposition = Obj ("firingposition", main);
		s.bullet = enemyBullet;
		s.firingrate = 1f;
		s.accuracy = 2f;
		s.targettag = "Player";
		s.petrolpoints = new[] { Obj ("point1", rig, -3, 0, 0), Obj ("point2", rig, 3, 0, 0) };
		if (!(s is EnemyAi)) {
			s.hidingpoint = Obj ("hidingpoint", rig, 0, 0, 3);
			s.standwhilepetroltime = 2f;
		}
		if (s is newenemyai) {
			s.enemyhead = Obj ("head", g, 0, 1.7f, 0);
			s.target = sniperPlayer.transform;
			s.firesoundobj = fireSound;
		}
		return (T)s;
	}
}

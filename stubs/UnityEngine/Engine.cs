// Stand-in for Unity's player loop and services (UnityEngine): Time, Input, Application,
// PlayerPrefs, Debug, coroutines, and Host, the host-side scene loader and frame runner that the
// example and the tests drive. A plain replacement that lets the game's scripts run; not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float resumeAt; public int frame; public bool dead; }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static bool building;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		/// <summary>The scene builders by build index; each creates its scene's objects.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action> ();
		public static bool QuitRequested { get; internal set; }

		/// <summary>Clears the engine's state (time, input, objects) for a fresh run.</summary>
		public static void Reset ()
		{
			objects.Clear (); pendingDestroy.Clear (); invokes.Clear (); routines.Clear ();
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.Clear ();
			Physics.contacts.Clear ();
			Application.pendingLevel = -1; Application.pendingAsync = null;
			QuitRequested = false;
			Random.seed = 12345;
			PlayerPrefs.values = null;
			AdmobAd.instance = null;
		}

		/// <summary>Keeps an object and its children outside the scene, as a prefab.</summary>
		public static GameObject Prefab (GameObject g)
		{
			g.prefab = true;
			objects.Remove (g);
			foreach (Transform child in g.transform) Prefab (child.gameObject);
			return g;
		}

		public static void Load (int index)
		{
			foreach (var g in objects.ToList ()) DestroyNow (g);
			objects.Clear (); pendingDestroy.Clear (); invokes.Clear (); routines.Clear ();
			Physics.contacts.Clear ();
			Application.loadedLevel = index;
			building = true;
			try { Scenes[index] (); } finally { building = false; }
			Wake (objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ());
			// As in the engine, the new scene's Start runs before any input can reach it.
			StartAll (ActiveScripts ().ToList ());
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt (seconds / 0.02f) && !QuitRequested; i++) Frame ();
		}

		public static void Frame ()
		{
			Time.frameCount++;
			// Every frame moves time on by exactly 0.02 seconds times timeScale, so deltaTime
			// never varies, unlike Unity, where it follows the real frame time.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = ActiveScripts ().ToList ();
			StartAll (scripts);
			foreach (var s in scripts) if (s.started && Runs (s)) Send (s, "Update");
			foreach (var r in routines.ToList ()) Resume (r);
			routines.RemoveAll (r => r.dead);
			foreach (var call in invokes.Where (c => c.at <= Time.time).ToList ()) {
				invokes.Remove (call);
				if (call.owner) Send (call.owner, call.method);
			}
			foreach (var s in scripts) if (s.started && Runs (s)) Send (s, "LateUpdate");
			// Physics steps once a frame here, and no script is ever sent FixedUpdate, which Unity
			// calls on its own fixed timestep.
			Physics.Step ();
			var rendered = ActiveScripts ().ToList ();
			foreach (var cam in ActiveComponents ().OfType<Camera> ().Where (c => c.enabled).ToList ()) {
				Camera.current = cam;
				foreach (var s in rendered) if (Runs (s)) Send (s, "OnWillRenderObject");
			}
			foreach (var entry in pendingDestroy.Where (e => e.Value <= Time.time + 1e-4f).ToList ()) {
				pendingDestroy.Remove (entry);
				DestroyNow (entry.Key);
			}
			Input.EndFrame ();
			Application.EndFrame ();
		}

		static void StartAll (List<MonoBehaviour> scripts)
		{
			foreach (var s in scripts)
				if (!s.started && Runs (s)) { s.started = true; Send (s, "Start"); }
		}

		static bool Runs (MonoBehaviour s) { return s.Alive && s.enabled && s.gameObject.activeInHierarchy; }

		internal static IEnumerable<GameObject> Active () { return objects.Where (g => g.activeInHierarchy).ToList (); }
		internal static IEnumerable<Component> ActiveComponents () { return Active ().SelectMany (g => g.components.Where (c => c.Alive)).ToList (); }
		static IEnumerable<MonoBehaviour> ActiveScripts () { return ActiveComponents ().OfType<MonoBehaviour> (); }
		internal static IEnumerable<MonoBehaviour> ScriptsBelow (GameObject g)
		{
			return g.components.OfType<MonoBehaviour> ().Concat (g.transform.children.SelectMany (c => ScriptsBelow (c.gameObject))).ToList ();
		}

		internal static void Wake (IEnumerable<MonoBehaviour> scripts)
		{
			foreach (var m in scripts.ToList ()) {
				if (!m.Alive || !m.gameObject.activeInHierarchy) continue;
				if (!m.awoken) { m.awoken = true; Send (m, "Awake"); }
				if (m.enabled) Send (m, "OnEnable");
			}
		}

		internal static void Disable (MonoBehaviour m)
		{
			Send (m, "OnDisable");
			foreach (var r in routines.Where (r => r.owner == (object)m)) r.dead = true;
		}

		/// <summary>Calls a script's message by reflection, public or private; logs and goes on after an exception.</summary>
		public static bool Send (MonoBehaviour m, string message, params object[] args)
		{
			var key = (m.GetType (), message, args.Length);
			if (!methods.TryGetValue (key, out var method)) {
				for (var t = m.GetType (); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (mi => mi.Name == message && mi.GetParameters ().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return false;
			try {
				if (method.Invoke (m, args) is IEnumerator routine) StartCoroutine (m, routine);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
			}
			return true;
		}

		/// <summary>Sends a message to every script on an active object.</summary>
		public static void SendToObject (GameObject g, string message, params object[] args)
		{
			if (!g.activeInHierarchy) return;
			foreach (var m in g.components.OfType<MonoBehaviour> ().ToList ()) if (m.Alive) Send (m, message, args);
		}

		static void LogException (Exception e)
		{
			Console.WriteLine (e.GetType ().Name + ": " + e.Message);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step (r)) routines.Add (r);
			// The returned Coroutine is not tied to the routine, so a routine that yields it falls
			// to the one-frame case in Resume and goes on next frame, while Unity waits until the
			// nested coroutine has finished.
			return new Coroutine ();
		}

		static bool Step (Routine r)
		{
			try {
				if (!r.body.MoveNext ()) return false;
			} catch (Exception e) {
				LogException (e);
				return false;
			}
			r.wait = r.body.Current;
			r.frame = Time.frameCount;
			if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
			return true;
		}

		static void Resume (Routine r)
		{
			if (r.dead) return;
			if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.dead = true; return; }
			bool ready = r.wait is WaitForSeconds ? Time.time >= r.resumeAt - 1e-4f
				: r.wait is AsyncOperation op ? op.isDone : r.frame < Time.frameCount;
			if (ready && !Step (r)) r.dead = true;
		}

		static void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g) {
				foreach (Transform child in g.transform) DestroyNow (child.gameObject);
				foreach (var m in g.components.OfType<MonoBehaviour> ().Where (m => m.awoken).ToList ()) Send (m, "OnDestroy");
				if (g.transform.parent) g.transform.parent.children.Remove (g.transform);
				objects.Remove (g);
				foreach (var c in g.components) c.destroyed = true;
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
			obj.destroyed = true;
		}

		internal static GameObject Clone (GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject root = CloneTree (source, null, map);
			root.name += "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (var copy in map.Values.OfType<Component> ().Where (c => !(c is Transform)))
				for (var t = copy.GetType (); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var value = f.GetValue (copy);
						if (value is Object o && map.TryGetValue (o, out var mapped)) f.SetValue (copy, mapped);
						else if (value is Object[] array) {
							var remapped = (Object[])array.Clone ();
							for (int i = 0; i < remapped.Length; i++)
								if (!(remapped[i] is null) && map.TryGetValue (remapped[i], out var m)) remapped[i] = m;
							f.SetValue (copy, remapped);
						}
					}
			if (!building) Wake (ScriptsBelow (root));
			return root;
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject (source.name) { tag = source.tag };
			g.SetActiveQuietly (source.activeSelf);
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			foreach (var c in source.components.Where (c => !(c is Transform))) {
				var copy = c.CloneShallow ();
				g.Attach (copy);
				copy.OnCloned ();
				map[c] = copy;
			}
			foreach (Transform child in source.transform) CloneTree (child.gameObject, g.transform, map);
			return g;
		}
	}

	public class Coroutine { }
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>
	/// Only these key codes exist here, unlike Unity's full set, so Enum.Parse on any other key
	/// name throws.
	/// </summary>
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, Delete }

	public static class Input
	{
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode> (), keysDown = new HashSet<KeyCode> ();
		static readonly HashSet<string> held = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 mousePosition;

		public static bool GetKey (KeyCode key) { return keysHeld.Contains (key) || keysDown.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		public static bool GetButton (string name) { return held.Contains (name); }
		public static bool GetButtonDown (string name) { return down.Contains (name); }
		public static bool GetButtonUp (string name) { return up.Contains (name); }
		/// <summary>
		/// An axis reads exactly as set during the frame it was set and 0 after, with none of the
		/// smoothing that Unity's input settings can apply.
		/// </summary>
		public static float GetAxis (string name) { return axes.TryGetValue (name, out var v) ? v : 0f; }

		// Host side: a key pressed for one frame, a button held until released, an axis for one frame.
		public static void PressKey (KeyCode key) { keysDown.Add (key); }
		public static void HoldButton (string name) { held.Add (name); down.Add (name); }
		public static void ReleaseButton (string name) { held.Remove (name); up.Add (name); }
		public static void SetAxis (string name, float value) { axes[name] = value; }

		internal static void EndFrame () { keysDown.Clear (); down.Clear (); up.Clear (); axes.Clear (); }
		internal static void Clear () { EndFrame (); keysHeld.Clear (); held.Clear (); mousePosition = Vector3.zero; }
	}

	public static class Application
	{
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingAsync;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) { pendingLevel = index; }
		/// <summary>
		/// Progress here only counts frames, 0.2 per frame up to 0.9: an operation started in some
		/// frame reads 0.2, 0.4, 0.6, 0.8 and 0.9 at the ends of that frame and the next four, and
		/// at the end of the sixth it becomes 1 and done, and the level loads.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (int index) { return pendingAsync = new AsyncOperation { level = index }; }
		public static void Quit () { PlayerPrefs.Save (); Host.QuitRequested = true; }
		/// <summary>
		/// Only prints the address; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }

		internal static void EndFrame ()
		{
			if (pendingAsync != null) {
				var op = pendingAsync;
				if (op.progress < 0.9f) op.progress = Mathf.Min (0.9f, op.progress + 0.2f);
				else { op.progress = 1f; op.isDone = true; pendingAsync = null; pendingLevel = op.level; }
			}
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Host.Load (level);
			}
		}
	}

	/// <summary>Saved ints in a plain text file (PLAYERPREFS_FILE, or jungle-prefs.txt in the temp folder).</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept here, as key=value lines split at the last equals sign; Unity also
		/// has floats and strings and stores prefs per platform.
		/// </summary>
		internal static Dictionary<string, int> values;
		static bool dirty;
		static string FilePath {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? Path.Combine (Path.GetTempPath (), "jungle-prefs.txt"); }
		}
		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (FilePath))
						foreach (var line in File.ReadAllLines (FilePath).Where (l => l.Contains ('=')))
							values[line.Substring (0, line.LastIndexOf ('='))] = int.Parse (line.Substring (line.LastIndexOf ('=') + 1));
				}
				return values;
			}
		}
		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static int GetInt (string key) { return Values.TryGetValue (key, out var v) ? v : 0; }
		public static void SetInt (string key, int value) { Values[key] = value; dirty = true; }
		public static void DeleteAll () { Values.Clear (); dirty = true; }
		public static void Save ()
		{
			if (dirty) File.WriteAllLines (FilePath, Values.Select (p => p.Key + "=" + p.Value));
			dirty = false;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The attribute is ignored: unlike Unity, adding a component here adds none of the
		/// components it requires.
		/// </summary>
		public RequireComponent (Type type) { }
	}
}

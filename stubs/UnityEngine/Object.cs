// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. A plain replacement that lets the game's scripts run; not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Provides the objects, components and transforms the game's scripts use, and hands lifetime,
	/// activation, invokes and searches to Host. As in Unity, a destroyed object compares equal to
	/// null. Transforms keep no scale, so world positions come only from each parent's position and
	/// rotation, unlike Unity, where a parent's scale also applies.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		static int lastId;
		internal readonly int id = ++lastId;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !(o is null) && o.Alive; }
		public override bool Equals (object o) { return o is Object other ? this == other : false; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (obj) Host.pendingDestroy.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Host.Clone (source, position, rotation);
			return original is GameObject ? copy : copy.GetComponent (original.GetType ());
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			var found = Host.ActiveComponents ().Where (c => type.IsInstanceOfType (c)).ToArray ();
			var result = (Object[])Array.CreateInstance (type, found.Length);
			Array.Copy (found, result, found.Length);
			return result;
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return (T[])FindObjectsOfType (typeof(T)); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Host.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return !prefab && !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == active || Host.building) { active = value; return; }
			var before = Host.ScriptsBelow (this).Where (m => m.gameObject.activeInHierarchy).ToList ();
			active = value;
			if (value)
				Host.Wake (Host.ScriptsBelow (this).Where (m => m.gameObject.activeInHierarchy));
			else
				foreach (var m in before) Host.Disable (m);
		}

		internal void SetActiveQuietly (bool value) { active = value; }

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			Attach (c);
			if (c is MonoBehaviour m && !Host.building && activeInHierarchy) Host.Wake (new[] { m });
			return c;
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && c.Alive); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }
		/// <summary>
		/// This searches inactive children too, unlike Unity, whose GetComponentInChildren returns
		/// a component only from an active object unless asked to include inactive ones.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component
		{
			var own = GetComponent<T> ();
			if (own) return own;
			foreach (Transform child in transform) {
				var found = child.gameObject.GetComponentInChildren<T> ();
				if (found) return found;
			}
			return null;
		}

		public Camera camera { get { return GetComponent<Camera> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		/// <summary>
		/// Only an exact name matches here, unlike Unity, where a name with slashes such as "a/b"
		/// is read as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return Host.Active ().FirstOrDefault (g => g.name == name); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		/// <summary>
		/// A tag that no object has gives null in this stub. Unity throws when asked for a tag that
		/// is not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Host.Active ().FirstOrDefault (g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.Active ().Where (g => g.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Alive { get { return !destroyed && !(gameObject is null) && !gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }

		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }

		// Lets engine components deep-copy their own collections when an object is instantiated.
		internal virtual void OnCloned () { }
		internal Component CloneShallow () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (this is MonoBehaviour m && gameObject.activeInHierarchy) {
					if (value) Host.Wake (new[] { m }); else Host.Disable (m);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine); }
		public void Invoke (string methodName, float time) { Host.invokes.Add (new Host.Invocation { owner = this, method = methodName, at = Time.time + time }); }
		public bool IsInvoking (string methodName) { return Host.invokes.Exists (c => c.owner == this && c.method == methodName); }
		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll (c => c.owner == this && c.method == methodName); }
		public static void print (object message) { Debug.Log (message); }

		internal override void OnCloned () { awoken = started = false; }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (!(parentTransform is null)) parentTransform.children.Remove (this);
				parentTransform = value is null || !value ? null : value;
				if (!(parentTransform is null)) parentTransform.children.Add (this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		/// <summary>
		/// Only a direct child's exact name matches, unlike Unity's Transform.Find, which also
		/// follows a path written with slashes.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault (c => c.name == name); }
		public Transform FindChild (string name) { return Find (name); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		/// <summary>
		/// No scale is applied to the point, unlike Unity, whose TransformPoint scales it by the
		/// transform's scale before rotating and moving it.
		/// </summary>
		public Vector3 TransformPoint (Vector3 point) { return position + rotation * point; }
		public Vector3 TransformPoint (float x, float y, float z) { return TransformPoint (new Vector3 (x, y, z)); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 point)
		{
			if (point != position) rotation = Quaternion.LookRotation (point - position);
		}
		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler (x, y, z); }
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}

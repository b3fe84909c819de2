// Stand-in for Unity's animation, audio, camera and rendering components (UnityEngine): they keep
// the state the scripts set and read; nothing is drawn or heard. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		string playing;
		public AnimationClip clip;

		public void AddClip (AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip (string name) { return name != null && clips.TryGetValue (name, out var c) ? c : null; }
		/// <summary>
		/// Play only records the clip name and clip length is never read, so IsPlaying and
		/// isPlaying stay true until another clip plays; in Unity a clip that does not loop stops
		/// at its end.
		/// </summary>
		public bool IsPlaying (string name) { return playing == name; }
		public bool isPlaying { get { return playing != null; } }
		public bool Play ()
		{
			if (!clip) return false;
			if (!clips.ContainsKey (clip.name)) clips[clip.name] = clip;
			return Play (clip.name);
		}
		public bool Play (string animation)
		{
			if (GetClip (animation) == null) return false;
			playing = animation;
			return true;
		}

		internal override void OnCloned () { clips = new Dictionary<string, AnimationClip> (clips); }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
	}

	public enum HumanBodyBones { Hips, Head, LeftHand, RightHand }

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		Dictionary<int, float> weights = new Dictionary<int, float> ();
		Dictionary<int, KeyValuePair<int, float>> states = new Dictionary<int, KeyValuePair<int, float>> ();

		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { return floats.TryGetValue (name, out var v) ? v : 0f; }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out var v) && v; }
		public void SetLayerWeight (int layer, float weight) { weights[layer] = weight; }
		public float GetLayerWeight (int layer) { return weights.TryGetValue (layer, out var v) ? v : 0f; }

		// Stands in for the controller asset: the host puts a layer into a state, whose normalized
		// time then rises by 1 a second.
		public void Play (string stateName, int layer) { states[layer] = new KeyValuePair<int, float> (StringToHash (stateName), Time.time); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			if (!states.TryGetValue (layer, out var s)) return new AnimatorStateInfo ();
			return new AnimatorStateInfo { nameHash = s.Key, normalizedTime = Time.time - s.Value };
		}

		/// <summary>
		/// A bone here is the first descendant, searched depth first, whose name equals the enum
		/// name, or null; Unity reads the humanoid avatar's bone map instead.
		/// </summary>
		public Transform GetBoneTransform (HumanBodyBones bone) { return FindBelow (transform, bone.ToString ()); }
		static Transform FindBelow (Transform t, string name)
		{
			foreach (Transform child in t) {
				var found = child.name == name ? child : FindBelow (child, name);
				if (found) return found;
			}
			return null;
		}
		/// <summary>
		/// This is always one unit above the transform, not the body's centre of mass as in Unity.
		/// </summary>
		public Vector3 bodyPosition { get { return transform.position + Vector3.up; } }

		public static int StringToHash (string name)
		{
			unchecked {
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		internal override void OnCloned ()
		{
			floats = new Dictionary<string, float> (floats);
			bools = new Dictionary<string, bool> (bools);
			weights = new Dictionary<int, float> (weights);
			states = new Dictionary<int, KeyValuePair<int, float>> (states);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing here ever sets isPlaying back to false, while Unity's turns false once the clip
		/// ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public static Camera current;
		public float fieldOfView = 60f;

		// For an 800x600 screen.
		public Ray ScreenPointToRay (Vector3 position)
		{
			float tan = Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3 ((position.x / 400f - 1f) * tan * 800f / 600f, (position.y / 300f - 1f) * tan, 1f);
			return new Ray (transform.position, transform.rotation * local);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4> ();
		public void SetVector (string name, Vector4 vector) { vectors[name] = vector; }
		public Vector4 GetVector (string name) { return vectors.TryGetValue (name, out var v) ? v : new Vector4 (); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Bounds bounds;
	}

	public class SkinnedMeshRenderer : Renderer { }
}

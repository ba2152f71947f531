// A plain stand-in for the Unity engine, not the engine itself: the frame loop, input, time, levels and assets.
// Engine, Input's Set* members, Application.AddLevel and Resources.Add are the host's side: the example and the
// tests call them where the engine and its scenes would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new ();
		internal static bool inFrame;
		class Routine { public MonoBehaviour b; public IEnumerator e; public float until; }
		static List<Routine> routines = new ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new ();
		static GameObject pressed;

		/// <summary>
		/// Runs physics after Update and LateUpdate, with no FixedUpdate, and calls OnGUI once each
		/// frame. Unity steps physics before Update and may call OnGUI several times a frame.
		/// </summary>
		public static void Frame () {
			inFrame = true;
			foreach (var b in Live<MonoBehaviour> ()) if (b.enabled && !b.started && !b.destroyed) {
				b.started = true;
				var r = new Routine { b = b, e = Call (b, "Start") as IEnumerator };
				if (r.e != null && Step (r)) routines.Add (r);
			}
			Each ("Update");
			routines.RemoveAll (r => r.b.destroyed || Time.time > r.until && !Step (r));
			Each ("LateUpdate");
			foreach (var r in Live<Rigidbody> ()) r.transform.position += r.velocity * Time.deltaTime;
			foreach (var j in Live<FixedJoint> ()) if (j.connectedBody) j.connectedBody.transform.position = j.transform.position + j.transform.rotation * j.offset;
			Contacts ();
			if (Input.GetMouseButtonDown (0)) pressed = Pointed ();
			if (Input.GetButtonUp ("mouse0") && pressed && Pointed () == pressed) pressed.SendMessage ("OnMouseUpAsButton");
			GUI.drawn.Clear ();
			Each ("OnGUI");
			Time.time += Time.deltaTime;
			Input.Next ();
			inFrame = false;
			Application.Load ();
		}
		static bool Step (Routine r) {
			if (!r.e.MoveNext ()) return false;
			r.until = Time.time + (r.e.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}
		internal static List<T> Live<T> () => scene.SelectMany (g => g.components).OfType<T> ().ToList ();
		static void Each (string name) { foreach (var b in Live<MonoBehaviour> ()) if (b.enabled && b.started && !b.destroyed) Call (b, name); }
		internal static object Call (MonoBehaviour b, string name, object value = null) {
			var m = b.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length > 0 ? new[] { value } : null, null);
		}
		static void Contacts () {
			var boxes = Live<BoxCollider> ();
			var now = new HashSet<(BoxCollider, BoxCollider)> (from a in boxes from b in boxes where a != b && a.Overlaps (b) select (a, b));
			foreach (var (a, b) in now)
				if (a.isTrigger || b.isTrigger) a.gameObject.SendMessage ("OnTriggerStay", b);
				else if (!touching.Contains ((a, b)) && (a.rigidbody || b.rigidbody)) a.gameObject.SendMessage ("OnCollisionEnter", new Collision { relativeVelocity = Velocity (a) - Velocity (b) });
			foreach (var (a, b) in touching) if (!now.Contains ((a, b)) && (a.isTrigger || b.isTrigger) && !a.destroyed) a.gameObject.SendMessage ("OnTriggerExit", b);
			touching = now;
		}
		static Vector3 Velocity (Collider c) => c.rigidbody ? c.rigidbody.velocity : Vector3.zero;
		static GameObject Pointed () => Camera.main && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out var hit) ? hit.collider.gameObject : null;
	}

	public static class Input {
		static HashSet<string> now = new (), was = new ();
		static Dictionary<string, float> axes = new ();
		public static Vector3 mousePosition;
		public static void SetButton (string name, bool down) { if (down) now.Add (name); else now.Remove (name); }
		public static void SetKey (KeyCode key, bool down) => SetButton ("" + key, down);
		public static void SetMouseButton (int button, bool down) => SetButton ("mouse" + button, down);
		public static void SetAxis (string name, float value) => axes[name] = value;
		public static bool GetButton (string name) => now.Contains (name);
		public static bool GetButtonDown (string name) => now.Contains (name) && !was.Contains (name);
		public static bool GetButtonUp (string name) => !now.Contains (name) && was.Contains (name);
		/// <summary>
		/// Returns the set value at once, without the smoothing Unity applies to keyboard axes.
		/// </summary>
		public static float GetAxis (string name) => axes.GetValueOrDefault (name);
		public static bool GetKey (KeyCode key) => GetButton ("" + key);
		public static bool GetMouseButtonDown (int button) => GetButtonDown ("mouse" + button);
		internal static void Next () => was = new (now);
	}
	public enum KeyCode { R, LeftShift }
	/// <summary>
	/// Every frame advances exactly 0.02 s, where Unity's deltaTime varies from frame to frame.
	/// </summary>
	public static class Time { public static float deltaTime = 0.02f, time; }
	/// <summary>
	/// Screen size is a fixed 800 x 600 here, rather than the size of the real window as in Unity.
	/// </summary>
	public static class Screen { public static int width = 800, height = 600; public static bool lockCursor; }

	public static class Application {
		static List<(string name, Action build)> levels = new ();
		static int next = -1;
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void AddLevel (string name, Action build) { levels.RemoveAll (l => l.name == name); levels.Add ((name, build)); }
		public static void LoadLevel (string name) => LoadLevel (levels.FindIndex (l => l.name == name));
		public static void LoadLevel (int index) { next = index; if (!Engine.inFrame) Load (); }
		internal static void Load () {
			if (next < 0) return;
			foreach (var g in Engine.scene.ToList ()) if (!g.transform.root.gameObject.kept) Object.Destroy (g);
			(loadedLevelName, var build) = levels[loadedLevel = next];
			next = -1;
			build ();
		}
	}
	public static class Resources {
		static Dictionary<string, Object> assets = new ();
		public static void Add (string path, Object asset) { assets[path] = asset; if (asset is GameObject g) foreach (var t in g.Tree ()) Engine.scene.Remove (t); }
		/// <summary>
		/// The type argument is ignored, where Unity's Resources.Load returns only an asset of the
		/// given type.
		/// </summary>
		public static Object Load (string path, Type type) => assets.GetValueOrDefault (path);
	}
	public class WaitForSeconds { internal float seconds; public WaitForSeconds (float seconds) => this.seconds = seconds; }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { internal Type type; public RequireComponent (Type type) => this.type = type; }
}

namespace UnityScript.Lang {
	// UnityScript's growable array, as Control keeps its toys in it.
	public class Array : System.Collections.Generic.List<object> {
		public void Push (object value) => Add (value);
		public int length => Count;
	}
}

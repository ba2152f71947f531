// A plain stand-in for the Unity engine, not the engine itself: objects, components and the transform tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) => o != null && !o.destroyed;
		/// <summary>
		/// Destruction takes effect at once, within the call, whereas Unity defers Destroy to the
		/// end of the current frame.
		/// </summary>
		public static void Destroy (Object o) {
			if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove (c); }
			if (!(o is GameObject g)) return;
			g.transform.p?.kids.Remove (g.transform);
			foreach (var t in g.Tree ().ToList ()) { t.destroyed = true; Engine.scene.Remove (t); t.components.ForEach (k => k.destroyed = true); }
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var g = Copy ((GameObject) original, null);
			g.transform.position = position; g.transform.rotation = rotation;
			return g;
		}
		static GameObject Copy (GameObject o, Transform parent) {
			var g = new GameObject (o.name) { tag = o.tag };
			var t = g.transform; t.parent = parent; t.lp = o.transform.lp; t.lr = o.transform.lr; t.localScale = o.transform.localScale;
			// Components are copied with MemberwiseClone, a shallow copy, so lists and arrays in
			// the copy are shared with the original. Unity's Instantiate gives the copy its own
			// serialized values.
			foreach (var c in o.components) if (!(c is Transform)) g.components.Add (c.Clone (g));
			foreach (var k in o.transform.kids) Copy (k.gameObject, t);
			return g;
		}
		public static void DontDestroyOnLoad (Object o) => ((GameObject) o).kept = true;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new ();
		internal bool kept;
		public GameObject (string name = "New Game Object") { this.name = name; transform = AddComponent<Transform> (); Engine.scene.Add (this); }
		internal IEnumerable<GameObject> Tree () => transform.kids.SelectMany (k => k.gameObject.Tree ()).Prepend (this);
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		public T GetComponent<T> () => (T) (object) GetComponent (typeof (T));
		public Component GetComponentInChildren (Type type) => Tree ().Select (g => g.GetComponent (type)).FirstOrDefault (c => c != null);
		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true)) if (GetComponent (r.type) == null) AddComponent (r.type);
			var c = (Component) Activator.CreateInstance (type); c.gameObject = this; components.Add (c); return c;
		}
		public T AddComponent<T> () where T : Component => (T) AddComponent (typeof (T));
		/// <summary>
		/// A message nobody handles passes silently, where Unity's SendMessage by default logs an
		/// error when no receiver is found.
		/// </summary>
		public void SendMessage (string name, object value = null) { foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) Engine.Call (b, name, value); }
		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.FirstOrDefault (g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (g => g.tag == tag).ToArray ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public Renderer renderer => GetComponent<Renderer> ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponentInChildren (Type type) => gameObject.GetComponentInChildren (type);
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => GetComponent<AudioSource> ();
		public GUIText guiText => GetComponent<GUIText> ();
		public Camera camera => GetComponent<Camera> ();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem> ();
		internal Component Clone (GameObject g) { var c = (Component) MemberwiseClone (); c.gameObject = g; if (c is MonoBehaviour m) m.started = false; return c; }
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; }

	public class Transform : Component {
		internal Vector3 lp; internal Quaternion lr = Quaternion.identity; internal Transform p; internal List<Transform> kids = new ();
		public Vector3 localScale = new (1, 1, 1);
		public Vector3 position { get => p ? p.position + p.rotation * lp : lp; set => lp = p ? p.rotation.Inverse * (value - p.position) : value; }
		public Quaternion rotation { get => p ? p.rotation * lr : lr; set => lr = p ? p.rotation.Inverse * value : value; }
		public Transform parent { get => p; set { var (a, b) = (position, rotation); p?.kids.Remove (this); p = value; p?.kids.Add (this); position = a; rotation = b; } }
		public Transform root => p ? p.root : this;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 lossyScale => p ? Vector3.Scale (p.lossyScale, localScale) : localScale;
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public void RotateAroundLocal (Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis);
		public void RotateAround (Vector3 axis, float angle) => rotation = Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis) * rotation;
		public void LookAt (Vector3 target) => rotation = Quaternion.LookRotation (target - position);
	}
}

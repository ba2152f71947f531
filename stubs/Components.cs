// A plain stand-in for the Unity engine, not the engine itself: physics, sound, animation, rendering and GUI parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Ray { public Vector3 origin, direction; public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; } }
	public struct RaycastHit { public Vector3 point, normal; public Collider collider; }
	public static class Physics {
		/// <summary>
		/// Only BoxColliders are hit, tested as axis-aligned boxes that ignore rotation, whereas
		/// Unity's Raycast hits every collider type in its real orientation.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = default;
			float best = float.MaxValue;
			foreach (var c in Engine.Live<BoxCollider> ()) {
				var (lo, hi) = c.Bounds ();
				float near = 0, far = best;
				var n = Vector3.zero;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i], t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
					if (d == 0) { if (o <= lo[i] || o >= hi[i]) near = float.MaxValue; continue; }
					if (Math.Min (t1, t2) > near) { near = Math.Min (t1, t2); n = new Vector3 (i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0) * -Math.Sign (d); }
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (n.magnitude == 0 || near > far) continue;
				best = near;
				hit = new RaycastHit { point = ray.origin + ray.direction * near, normal = n, collider = c };
			}
			return hit.collider != null;
		}
	}
	public class Collider : Component { public bool isTrigger; }
	public class BoxCollider : Collider {
		public Vector3 center, size = new (1, 1, 1);
		internal (Vector3, Vector3) Bounds () {
			var c = transform.position + Vector3.Scale (center, transform.lossyScale); var s = Vector3.Scale (size, transform.lossyScale) * .5f;
			return (c - s, c + s);
		}
		internal bool Overlaps (BoxCollider other) {
			var ((a, b), (c, d)) = (Bounds (), other.Bounds ());
			for (int i = 0; i < 3; i++) if (b[i] <= c[i] || d[i] <= a[i]) return false;
			return true;
		}
	}
	public class Collision { public Vector3 relativeVelocity; }
	/// <summary>
	/// Nothing here or in the engine applies gravity, mass or constraints, and collisions are not
	/// resolved. A body only moves by its velocity each frame, unlike a Unity Rigidbody.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyInterpolation interpolation;
		public RigidbodyConstraints constraints;
		public float mass = 1;
		public void MovePosition (Vector3 position) => transform.position = position;
		public void MoveRotation (Quaternion rotation) => transform.rotation = rotation;
	}
	public enum RigidbodyConstraints { None, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }
	public enum RigidbodyInterpolation { None, Interpolate }
	public class FixedJoint : Component {
		Rigidbody body; internal Vector3 offset;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
		public Rigidbody connectedBody { get => body; set { body = value; offset = transform.rotation.Inverse * (value.transform.position - transform.position); } }
	}
	public class CharacterController : Component {
		public bool isGrounded;
		/// <summary>
		/// Grounds at y = 0 whatever colliders are around, whereas Unity's CharacterController is
		/// stopped by colliders.
		/// </summary>
		public void Move (Vector3 motion) { var p = transform.position + motion; isGrounded = p.y <= 0; if (isGrounded) p.y = 0; transform.position = p; }
	}
	public class Animator : Component {
		Dictionary<string, object> values = new ();
		public void SetBool (string name, bool value) => values[name] = value;
		public void SetFloat (string name, float value) => values[name] = value;
		public void SetLayerWeight (int layer, float weight) => values["layer " + layer] = weight;
		public bool GetBool (string name) => values.GetValueOrDefault (name) is true;
		public float GetFloat (string name) => values.GetValueOrDefault (name) as float? ?? 0;
		public float GetLayerWeight (int layer) => GetFloat ("layer " + layer);
	}
	public class AudioSource : Component {
		public AudioClip clip;
		public List<AudioClip> played = new ();
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Records each clip in played instead of playing audio as Unity does.
		/// </summary>
		public void Play () { isPlaying = true; played.Add (clip); }
		public void Stop () => isPlaying = false;
		public void PlayOneShot (AudioClip clip) => played.Add (clip);
	}
	public class AudioClip : Object { }
	public class ParticleSystem : Component { public int particleCount; public void Emit (int count) => particleCount += count; }
	public class Renderer : Component { public bool enabled = true; public Material material = new (); }
	public class Material : Object { public Color color = Color.white; }
	public class LineRenderer : Renderer {
		Vector3[] points = new Vector3[2];
		public void SetPosition (int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition (int index) => points[index];
	}
	public class GUIText : Behaviour {
		public string text;
		public Vector2 pixelOffset;
		public Rect GetScreenRect () { var lines = (text ?? "").Split ('\n'); return new Rect (pixelOffset.x, pixelOffset.y, 8 * lines.Max (l => l.Length), 16 * lines.Length); }
	}
	public class GUITexture : Behaviour { public Rect pixelInset; }
	public class TextMesh : Component { public string text; }
	public class Projector : Behaviour { public float orthographicSize; }
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main => (Camera) GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent (typeof (Camera));
		public Ray ScreenPointToRay (Vector3 point) {
			float t = (float) Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			return new Ray (transform.position, transform.rotation * new Vector3 ((2 * point.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * point.y / Screen.height - 1) * t, 1));
		}
	}
	public static class GUI { public static List<Rect> drawn = new (); public static void DrawTexture (Rect position, Texture image) => drawn.Add (position); }
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D (int width, int height) { this.width = width; this.height = height; } }
}

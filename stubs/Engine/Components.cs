// Stand-in for the Unity engine (the host): physics, camera, animation, audio and rendering components.
// No renderer and no simulation beyond this: a rigidbody's forces change its velocities, each fixed step moves it,
// wheels and rays are tested against colliders' bounds; the host's `hit` delivers contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotationY = 32, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		static Vector3 Change(Vector3 f, ForceMode mode, float mass)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(f, mode, mass); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		/// <summary>
		/// Torque is divided by mass here, not by an inertia tensor as in Unity.
		/// </summary>
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(t, mode, mass); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		/// <summary>
		/// Position is set at once, whereas Unity's MovePosition moves the body during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void AddExplosionForce(float force, Vector3 at, float radius, float upwards)
		{
			Vector3 d = transform.position - at;
			// The upwards value adds a tenth of itself to the up part of the push direction, where
			// Unity instead lowers the explosion centre by it.
			if (d.magnitude <= radius) AddForce((d.normalized + Vector3.up * upwards * 0.1f) * force * (1 - d.magnitude / radius));
		}
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public bool SweepTest(Vector3 direction, out RaycastHit hit, float distance)
		{
			// Casts a ray from the body's position only, unlike Unity, which sweeps the body's
			// collider shapes.
			return Physics.Cast(new Ray(transform.position, direction), out hit, distance, gameObject, false);
		}
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			// Wheels on the ground drive and brake the body along its forward, carry it and stop its spin.
			foreach (WheelCollider w in GetComponentsInChildren<WheelCollider>())
			{
				if (!w.enabled || !w.isGrounded) continue;
				Vector3 along = w.transform.forward;
				float speed = Vector3.Dot(velocity, along);
				float push = w.motorTorque / Math.Max(w.radius, 0.01f) / mass * dt;
				float brake = Math.Min(Math.Abs(speed), w.brakeTorque / Math.Max(w.radius, 0.01f) / mass * dt) * Math.Sign(speed);
				velocity += along * (push - brake);
				if (velocity.y < 0) velocity.y = 0;
				angularVelocity = Vector3.zero;
			}
			velocity *= Math.Max(0, 1 - drag * dt);
			angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			// A single rotation flag such as FreezeRotationY stops nothing here, unlike Unity,
			// which locks that axis.
			if ((constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation) angularVelocity = Vector3.zero;
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.Euler(angularVelocity * dt * Mathf.Rad2Deg) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center, size = Vector3.one;
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; } }
		/// <summary>
		/// The box keeps world axes and ignores the transform's rotation, unlike Unity's bounds,
		/// which enclose the rotated collider.
		/// </summary>
		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z))); } }
	}
	public class BoxCollider : Collider { }

	public struct WheelHit { public Collider collider; public Vector3 point, normal; public float force; }
	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, radius = 0.5f, suspensionDistance = 0.2f;
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit r;
			if (!Physics.Cast(new Ray(transform.position, Vector3.down), out r, radius + suspensionDistance, transform.root.gameObject, false)) return false;
			hit.collider = r.collider; hit.point = r.point; hit.normal = r.normal; hit.force = 1;
			return true;
		}
		public bool isGrounded { get { WheelHit h; return GetGroundHit(out h); } }
		public float rpm
		{
			get
			{
				Rigidbody rb = attachedRigidbody;
				return rb == null || !isGrounded ? 0 : Vector3.Dot(rb.velocity, transform.forward) / (2 * (float)Math.PI * radius) * 60;
			}
		}
	}

	public class FixedJoint : Component { public float breakForce = float.PositiveInfinity; }
	public class HingeJoint : Component { }

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> ignored = new HashSet<int>();
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { if (ignore) ignored.Add(a * 32 + b); else ignored.Remove(a * 32 + b); }
		// The first enabled collider whose bounds the ray meets within distance, leaving out the colliders under `self`;
		// queries meet triggers (Unity's default), wheels do not; at equal distance the one made first (a root before its children).
		internal static bool Cast(Ray ray, out RaycastHit hit, float distance, GameObject self, bool triggers)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || g.isAsset || !g.activeInHierarchy || self != null && g.transform.root == self.transform.root) continue;
				foreach (Collider c in g.components.OfType<Collider>())
				{
					float d;
					if (!c.enabled || c.isTrigger && !triggers || c is WheelCollider || !c.bounds.IntersectRay(ray, out d) || d > best || d == best && hit.collider != null) continue;
					best = d;
					// The normal is the reversed ray direction, not the surface normal of the face
					// that was hit, as Unity gives.
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
				}
			}
			return hit.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity) { return Cast(ray, out hit, distance, null, true); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity) { return Cast(new Ray(origin, direction), out hit, distance, null, true); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
		public static Camera mainCamera { get { return main; } }
		// The offset from the camera of a screen point at depth 1 (perspective) or on the camera plane (orthographic).
		Vector3 Offset(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height, nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return transform.right * (nx * h * aspect) + transform.up * (ny * h);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return orthographic ? transform.position + Offset(p) + transform.forward * p.z : transform.position + (transform.forward + Offset(p)) * p.z;
		}
		public void DoClear() { }
		public Ray ScreenPointToRay(Vector3 p)
		{
			return orthographic ? new Ray(transform.position + Offset(p), transform.forward) : new Ray(transform.position, transform.forward + Offset(p));
		}
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } }
	public class Material : Object { public Texture mainTexture; public Color color = Color.white; }
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { }
	public static class QualitySettings { public static int antiAliasing; }
	public class Projector : Behaviour { public float fieldOfView = 60; }
	public class ParticleEmitter : Component { public bool emit = true, enabled = true; public void Emit(int count) { } }

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, playOnAwake = true, isPlaying, mute;
		/// <summary>
		/// Play only sets a flag that stays set until Stop, and PlayOneShot does nothing, unlike
		/// Unity, whose isPlaying turns false when a clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c, float volume = 1) { }
	}
	public static class AudioListener { public static float volume = 1; }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public class AnimationState { public string name; public float speed = 1, time, length = 1; public WrapMode wrapMode; }
	// Keeps which clip plays; events in clips are sent by the player through the host.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public string playing;
		/// <summary>
		/// An unknown name creates a new state here, where Unity gives null.
		/// </summary>
		public AnimationState this[string name] { get { if (!states.ContainsKey(name)) states[name] = new AnimationState { name = name }; return states[name]; } }
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { playing = "default"; return true; }
		public bool Play(string name) { playing = name; this[name].time = 0; return true; }
		public bool IsPlaying(string name) { return playing == name; }
		/// <summary>
		/// CrossFade switches at once, with no blending as in Unity.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Rewind(string name) { this[name].time = 0; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}
}

// Stand-in for the game engine (its 4.x scripting API): the built-in components, and a plain
// physics step. Bodies move on a flat road with no gravity and keep their height; wheels drive,
// brake and steer their body; overlapping triggers send OnTriggerEnter; renderers ahead of the
// main camera within its range are visible.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float farClipPlane = 1000;

		/// <summary>The first enabled camera of the running scene.</summary>
		public static Camera main
		{
			get
			{
				// Any enabled camera qualifies here, the first one found. Unity's Camera.main
				// takes only an enabled camera tagged MainCamera.
				foreach (Component c in Host.LiveComponents())
					if (c is Camera && ((Camera)c).enabled)
						return (Camera)c;
				return null;
			}
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float drag;
		public float mass = 1;
		internal Vector3 mForce;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>Pushes the body during the next fixed step; a kinematic body ignores it.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			// The position is ignored, so no turning force results. Unity also applies torque when
			// the point is away from the centre of mass.
			mForce = mForce + force;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The body this collider moves with: the nearest Rigidbody on it or above it.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}
	}

	/// <summary>A wheel: motor torque speeds its body along the body's forward, brake torque slows
	/// it, the steer angle turns the body's heading.</summary>
	public sealed class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.35f;
		internal float mRpm;

		public float rpm { get { return mRpm; } }
	}

	public sealed class CharacterController : Collider
	{
		public bool SimpleMove(Vector3 speed)
		{
			// Moves along x and z with no gravity or collision, and always returns true. Unity's
			// SimpleMove applies gravity and returns whether the controller is grounded.
			transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		internal bool mVisible;
	}

	public sealed class SkinnedMeshRenderer : Renderer { }

	public sealed class Material : Object
	{
		readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			mOffsets.TryGetValue(propertyName, out offset);
			return offset;
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public sealed class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;

		public void Play() { isPlaying = clip != null; }
	}

	public sealed class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	internal static class Physics
	{
		static HashSet<(Collider, Collider)> mTouching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { mTouching.Clear(); }

		internal static void Step(float dt)
		{
			List<Component> live = Host.LiveComponents();
			foreach (Component c in live)
				if (c is Rigidbody && !c.mDestroyed)
					Move((Rigidbody)c, dt);
			Contacts(live);
		}

		static void Move(Rigidbody body, float dt)
		{
			if (body.isKinematic)
			{
				body.mForce = Vector3.zero;
				return;
			}
			body.velocity = body.velocity + body.mForce / body.mass * dt;
			body.mForce = Vector3.zero;
			Transform t = body.transform;
			WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>();
			if (wheels.Length > 0)
			{
				float speed = Vector3.Dot(body.velocity, Flat(t.forward));
				float steer = 0;
				foreach (WheelCollider w in wheels)
				{
					if (!w.enabled)
						continue;
					float perTorque = 1 / (body.mass * w.radius);
					speed += w.motorTorque * perTorque * dt;
					speed = Mathf.MoveTowards(speed, 0, w.brakeTorque * perTorque * dt);
					if (Mathf.Abs(w.steerAngle) > Mathf.Abs(steer))
						steer = w.steerAngle;
				}
				// The heading turns as a bike's would with a wheelbase of 1.5.
				Vector3 e = t.eulerAngles;
				e.y += Mathf.Rad2Deg * speed * Mathf.Tan(steer * Mathf.Deg2Rad) / 1.5f * dt;
				t.eulerAngles = e;
				Vector3 forward = Flat(t.forward) * speed;
				body.velocity = new Vector3(forward.x, body.velocity.y, forward.z);
				foreach (WheelCollider w in wheels)
					w.mRpm = speed / (2 * Mathf.PI * w.radius) * 60;
			}
			body.velocity = body.velocity * Mathf.Max(0, 1 - body.drag * dt);
			t.position = t.position + new Vector3(body.velocity.x, 0, body.velocity.z) * dt;
		}

		static Vector3 Flat(Vector3 v)
		{
			return new Vector3(v.x, 0, v.z).normalized;
		}

		static void Contacts(List<Component> live)
		{
			List<Collider> colliders = new List<Collider>();
			foreach (Component c in live)
				if (c is Collider && !(c is WheelCollider) && ((Collider)c).enabled && !c.mDestroyed && c.gameObject.IsLive)
					colliders.Add((Collider)c);
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (!ReferenceEquals(ra, null) && ReferenceEquals(ra, rb))
						continue;
					bool moving = ra != null && !ra.isKinematic || rb != null && !rb.isKinematic;
					if (!moving || !Overlap(a, b))
						continue;
					touching.Add((a, b));
					if (!mTouching.Contains((a, b)))
						entered.Add((a, b));
				}
			}
			mTouching = touching;
			foreach ((Collider a, Collider b) in entered)
			{
				if (a != null && b != null)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
			Vector3 s = (a.size + b.size) / 2;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
		}

		internal static void UpdateVisibility()
		{
			Camera camera = Camera.main;
			float cameraZ = camera == null ? 0 : camera.transform.position.z;
			foreach (Component c in Host.LiveComponents())
			{
				Renderer r = c as Renderer;
				if (r == null || c.mDestroyed || !c.gameObject.IsLive)
					continue;
				float ahead = r.transform.position.z - cameraZ;
				bool visible = camera != null && r.enabled && ahead > 0 && ahead <= camera.farClipPlane;
				if (visible != r.mVisible)
				{
					r.mVisible = visible;
					r.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}
	}
}

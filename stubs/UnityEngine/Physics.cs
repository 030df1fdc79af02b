// Stand-in for the Unity engine's physics: a device with no simulation. Raycasts hit enabled
// BoxColliders (oriented world boxes) on active scene objects in the asked layers. Each frame the
// device raises OnTriggerEnter/OnTriggerExit and OnCollisionEnter on the scripts of two objects
// whose boxes start (or stop) overlapping, under the engine's rules: a trigger pair needs a
// Rigidbody on one side, a collision pair a non-kinematic Rigidbody on one side. Messages go to
// the scripts on the collider's object and on its Rigidbody's object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public struct LayerMask
	{
		// The project's layers: the engine's built-in ones and the game's user layers from 8.
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
			string[] user = { "MGUI", "MGUIMask", "car", "carUI", "collectables", "gibs", "groundPlane", "harmless", "obstacles", "road", "skybox" };
			Array.Copy(builtIn, s_Names, builtIn.Length);
			Array.Copy(user, 0, s_Names, 8, user.Length);
		}

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m = new LayerMask();
			m.m_Mask = intVal;
			return m;
		}

		public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }

		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : ""; }

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					Rigidbody rb = t.m_GameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// The world box (center, unit axes, half extents); false for colliders that are not boxes.
		internal virtual bool GetBox(out Vector3 c, out Vector3[] axes, out Vector3 half)
		{
			c = transform.position;
			axes = null;
			half = Vector3.zero;
			return false;
		}

		public Bounds bounds
		{
			get
			{
				Vector3 c, half;
				Vector3[] axes;
				// A collider that is not a box, such as a SphereCollider, gets an empty box at its
				// object's position in this stub, while Unity gives the real world-space bounds of
				// its shape.
				if (!GetBox(out c, out axes, out half)) return new Bounds(c, Vector3.zero);
				Vector3 ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 a = axes[i] * half[i];
					ext += new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
				}
				return new Bounds(c, ext * 2f);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// Like the engine, a box added to an object with a mesh fits the mesh's bounds.
		internal override void OnAttached()
		{
			MeshFilter mf = m_GameObject.GetComponent<MeshFilter>();
			if (mf != null && mf.sharedMesh != null)
			{
				center = mf.sharedMesh.bounds.center;
				size = mf.sharedMesh.bounds.size;
			}
		}

		internal override bool GetBox(out Vector3 c, out Vector3[] axes, out Vector3 half)
		{
			Transform t = transform;
			Quaternion r = t.rotation;
			c = t.TransformPoint(center);
			axes = new Vector3[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
			Vector3 s = Vector3.Scale(size, t.lossyScale) * 0.5f;
			half = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool detectCollisions { get; set; } = true;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		/// <summary>
		/// Moves the transform at once in this stub, whereas Unity moves the body and updates the
		/// transform only after the next physics step.
		/// </summary>
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>
		/// AddForce and AddTorque do nothing in this stub, so velocity changes only when it is set.
		/// Unity applies them to the body in the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddTorque(Vector3 torque) { }
		public void AddTorque(Vector3 torque, ForceMode mode) { }
	}

	public class CharacterJoint : Component
	{
		public float breakForce { get; set; } = float.PositiveInfinity;
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		static bool Usable(Collider c)
		{
			return !c.m_Destroyed && c.enabled && c.m_GameObject.inScene && c.m_GameObject.activeInHierarchy;
		}

		static bool RaycastBox(Collider col, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, half;
			Vector3[] axes;
			if (!col.GetBox(out c, out axes, out half)) return false;
			Vector3 d = ray.origin - c;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int hitAxis = 0;
			float hitSign = 1f;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(d, axes[i]);
				float r = Vector3.Dot(ray.direction, axes[i]);
				if (Mathf.Abs(r) < 1e-9f)
				{
					if (Mathf.Abs(o) > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o) / r, t2 = (half[i] - o) / r;
				float sign = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
				if (t1 > tMin) { tMin = t1; hitAxis = i; hitSign = sign; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			// A ray that starts inside the box does not hit it, as in the engine.
			if (tMin < 0f || tMin > maxDistance) return false;
			hit.distance = tMin;
			hit.point = ray.origin + ray.direction * tMin;
			hit.normal = axes[hitAxis] * hitSign;
			hit.collider = col;
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider col in EngineCore.s_Colliders)
			{
				if (!Usable(col) || (layerMask & (1 << col.m_GameObject.layer)) == 0) continue;
				RaycastHit h;
				if (RaycastBox(col, ray, maxDistance, out h)) hits.Add(h);
			}
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (RaycastHit h in RaycastAll(ray, maxDistance, layerMask))
			{
				if (!any || h.distance < hitInfo.distance) hitInfo = h;
				any = true;
			}
			return any;
		}

		// ---- the contact device ----

		sealed class Entry
		{
			public Collider col;
			public Rigidbody rb;
			public Vector3 c, half;
			public Vector3[] axes;
			public Bounds aabb;
			public bool active;   // a trigger or on a moving body: can start a pair with anything
		}

		sealed class Pair
		{
			public Entry a, b;
			public bool trigger;
		}

		static Dictionary<long, Pair> s_Touching = new Dictionary<long, Pair>();

		internal static void Reset() { s_Touching.Clear(); }

		static bool Overlap(Entry a, Entry b)
		{
			if (!a.aabb.Intersects(b.aabb)) return false;
			// Separating axis test of two oriented boxes.
			List<Vector3> tests = new List<Vector3>(15);
			tests.AddRange(a.axes);
			tests.AddRange(b.axes);
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					Vector3 x = Vector3.Cross(a.axes[i], b.axes[j]);
					if (x.sqrMagnitude > 1e-10f) tests.Add(x.normalized);
				}
			Vector3 d = b.c - a.c;
			foreach (Vector3 axis in tests)
			{
				float ra = 0f, rb = 0f;
				for (int i = 0; i < 3; i++)
				{
					ra += a.half[i] * Mathf.Abs(Vector3.Dot(a.axes[i], axis));
					rb += b.half[i] * Mathf.Abs(Vector3.Dot(b.axes[i], axis));
				}
				if (Mathf.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
			}
			return true;
		}

		static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

		// Whether the engine would report contacts between the two: null for none, else trigger or not.
		static bool? Kind(Entry a, Entry b)
		{
			if (a.rb != null && (object)a.rb == b.rb) return null;
			if (a.col.isTrigger || b.col.isTrigger) return a.rb != null || b.rb != null ? (bool?)true : null;
			return Dynamic(a.rb) || Dynamic(b.rb) ? (bool?)false : null;
		}

		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		internal static void Step()
		{
			List<Entry> entries = new List<Entry>();
			foreach (Collider col in EngineCore.s_Colliders)
			{
				if (!Usable(col)) continue;
				Entry e = new Entry();
				if (!col.GetBox(out e.c, out e.axes, out e.half)) continue;
				e.col = col;
				e.rb = col.attachedRigidbody;
				if (e.rb != null && !e.rb.detectCollisions) continue;
				e.aabb = col.bounds;
				e.active = col.isTrigger || Dynamic(e.rb);
				entries.Add(e);
			}
			entries.Sort((p, q) => p.aabb.min.x.CompareTo(q.aabb.min.x));

			// Sort and sweep on x; a pair needs at least one active entry.
			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			List<Pair> started = new List<Pair>();
			List<Entry> openAll = new List<Entry>(), openActive = new List<Entry>();
			foreach (Entry e in entries)
			{
				float minX = e.aabb.min.x;
				openAll.RemoveAll(o => o.aabb.max.x < minX);
				openActive.RemoveAll(o => o.aabb.max.x < minX);
				foreach (Entry o in e.active ? openAll : openActive)
				{
					bool? kind = Kind(o, e);
					if (kind == null || !Overlap(o, e)) continue;
					Pair p = new Pair();
					p.a = o;
					p.b = e;
					p.trigger = kind.Value;
					long key = Key(o.col, e.col);
					now[key] = p;
					if (!s_Touching.ContainsKey(key)) started.Add(p);
				}
				openAll.Add(e);
				if (e.active) openActive.Add(e);
			}

			List<Pair> ended = new List<Pair>();
			foreach (KeyValuePair<long, Pair> kv in s_Touching)
				if (!now.ContainsKey(kv.Key)) ended.Add(kv.Value);
			s_Touching = now;

			// Only enters, and the trigger exits below, are sent here. Unity also sends
			// OnTriggerStay and OnCollisionStay while a pair touches, and OnCollisionExit when a
			// collision pair separates.
			foreach (Pair p in started)
			{
				if (p.trigger)
				{
					Deliver(p.a.col, "OnTriggerEnter", p.b.col);
					Deliver(p.b.col, "OnTriggerEnter", p.a.col);
				}
				else
				{
					Deliver(p.a.col, "OnCollisionEnter", MakeCollision(p.a, p.b));
					Deliver(p.b.col, "OnCollisionEnter", MakeCollision(p.b, p.a));
				}
			}
			foreach (Pair p in ended)
			{
				if (!p.trigger || !Usable(p.a.col) || !Usable(p.b.col)) continue;
				Deliver(p.a.col, "OnTriggerExit", p.b.col);
				Deliver(p.b.col, "OnTriggerExit", p.a.col);
			}
		}

		static Collision MakeCollision(Entry self, Entry other)
		{
			Collision c = new Collision();
			c.collider = other.col;
			c.rigidbody = other.rb;
			Vector3 vSelf = self.rb != null ? self.rb.velocity : Vector3.zero;
			Vector3 vOther = other.rb != null ? other.rb.velocity : Vector3.zero;
			c.relativeVelocity = vSelf - vOther;
			// A single contact is placed at the middle of the overlap of the two world boxes, with
			// its normal along the line between their centres. Unity reports the actual contact
			// points of the shapes.
			ContactPoint cp = new ContactPoint();
			Vector3 lo = Vector3.Max(self.aabb.min, other.aabb.min), hi = Vector3.Min(self.aabb.max, other.aabb.max);
			cp.point = (lo + hi) * 0.5f;
			cp.normal = (self.c - other.c).normalized;
			cp.thisCollider = self.col;
			cp.otherCollider = other.col;
			c.contacts = new ContactPoint[] { cp };
			return c;
		}

		static void Deliver(Collider col, string message, object arg)
		{
			if (col.m_Destroyed) return;
			GameObject go = col.m_GameObject;
			Rigidbody rb = col.attachedRigidbody;
			SendAll(go, message, arg);
			if (rb != null && rb.m_GameObject != go) SendAll(rb.m_GameObject, message, arg);
		}

		// Physics messages also reach disabled scripts, as in the engine.
		static void SendAll(GameObject go, string message, object arg)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Destroyed) EngineCore.Send(b, message, arg);
			}
		}
	}
}

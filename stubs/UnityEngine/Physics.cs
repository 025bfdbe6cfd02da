// Stand-in for Unity's physics: rigidbodies integrate their velocity, every collider counts as a
// sphere around its object, and overlaps send collision and trigger messages. No collision
// response. Pairs are found through a grid, never by testing every pair.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		[NonSerialized] Vector3 force, impulse, torque;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse)
				impulse += f;
			else
				force += f;
		}

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * f, mode); }
		public void AddRelativeTorque(Vector3 t) { torque += transform.rotation * t; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		// Pushes away from position, weaker toward the edge of radius and nothing beyond it.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			// upwardsModifier is ignored here, while Unity lowers the explosion centre by it; and
			// a zero radius gives no force away from the centre here, where Unity applies the full
			// force at any distance.
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance > explosionRadius)
				return;
			AddForce(away.normalized * explosionForce * (1 - distance / explosionRadius));
		}

		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				// No gravity is added here; in Unity a body with useGravity set also falls.
				velocity += force / mass * dt + impulse / mass;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				// Only the Z position freeze is applied; Unity also honours the X and Y position
				// freezes and the rotation freezes.
				if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
					velocity.z = 0;
				transform.position += velocity * dt;
				angularVelocity += torque / mass * dt;
				angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
				if (angularVelocity.sqrMagnitude > 1e-8f)
					transform.rotation = (Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation).Normalized();
			}
			force = impulse = torque = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		public bool enabled = true;
		public bool isTrigger;

		internal virtual float Radius { get { return 0.5f; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null)
						return t.rigidbody;
				return null;
			}
		}

		internal bool Live { get { return enabled && !IsDestroyed && gameObject.activeInHierarchy; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius { get { return radius; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override float Radius { get { return Mathf.Max(size.x, Mathf.Max(size.y, size.z)) / 2; } }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;

		public GameObject gameObject { get { return collider.attachedRigidbody != null ? collider.attachedRigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		const float cellSize = 8;
		static List<Collider> colliders = new List<Collider>();
		static List<Rigidbody> bodies = new List<Rigidbody>();
		static List<Collider> recent = new List<Collider>();
		static Dictionary<long, List<Collider>> grid = new Dictionary<long, List<Collider>>();
		static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
		static HashSet<long> ignored = new HashSet<long>();

		internal static void Clear()
		{
			colliders = new List<Collider>();
			bodies = new List<Rigidbody>();
			recent = new List<Collider>();
			grid = new Dictionary<long, List<Collider>>();
			contacts = new Dictionary<long, Collider[]>();
			ignored = new HashSet<long>();
		}

		internal static void Track(Component c)
		{
			if (c is Collider)
			{
				colliders.Add((Collider)c);
				recent.Add((Collider)c);
			}
			else if (c is Rigidbody)
				bodies.Add((Rigidbody)c);
		}

		static long PairKey(Collider a, Collider b)
		{
			return a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
		}

		static long Cell(int x, int y) { return (long)x << 32 | (uint)y; }

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (ignore)
				ignored.Add(PairKey(a, b));
			else
				ignored.Remove(PairKey(a, b));
		}

		static void Rebuild()
		{
			colliders.RemoveAll(c => c.IsDestroyed);
			grid.Clear();
			recent.Clear();
			foreach (Collider c in colliders)
			{
				if (!c.Live)
					continue;
				Vector3 p = c.transform.position;
				float r = c.Radius;
				for (int x = Mathf.FloorToInt((p.x - r) / cellSize); x <= Mathf.FloorToInt((p.x + r) / cellSize); x++)
					for (int y = Mathf.FloorToInt((p.y - r) / cellSize); y <= Mathf.FloorToInt((p.y + r) / cellSize); y++)
					{
						List<Collider> cell;
						if (!grid.TryGetValue(Cell(x, y), out cell))
							grid[Cell(x, y)] = cell = new List<Collider>();
						cell.Add(c);
					}
			}
		}

		static bool Overlaps(Collider a, Collider b)
		{
			float r = a.Radius + b.Radius;
			return (a.transform.position - b.transform.position).sqrMagnitude < r * r;
		}

		static bool Moving(Collider c)
		{
			Rigidbody body = c.attachedRigidbody;
			return body != null && !body.isKinematic;
		}

		// Moves the rigidbodies, then sends OnCollisionEnter once per new contact, or the trigger
		// messages where either side is a trigger.
		internal static void Step()
		{
			bodies.RemoveAll(b => b.IsDestroyed);
			foreach (Rigidbody body in bodies.ToArray())
				if (body.gameObject.activeInHierarchy)
					body.Integrate(Time.deltaTime);
			Rebuild();
			Dictionary<long, Collider[]> current = new Dictionary<long, Collider[]>();
			foreach (List<Collider> cell in grid.Values)
				for (int i = 0; i < cell.Count; i++)
					for (int j = i + 1; j < cell.Count; j++)
					{
						Collider a = cell[i], b = cell[j];
						long key = PairKey(a, b);
						if (current.ContainsKey(key) || ignored.Contains(key) || a.gameObject == b.gameObject)
							continue;
						if ((Moving(a) || Moving(b)) && Overlaps(a, b))
							current[key] = new[] { a, b };
					}
			foreach (KeyValuePair<long, Collider[]> pair in current)
			{
				Collider a = pair.Value[0], b = pair.Value[1];
				bool trigger = a.isTrigger || b.isTrigger;
				bool known = contacts.ContainsKey(pair.Key);
				if (trigger)
				{
					Notify(a, b, known ? "OnTriggerStay" : "OnTriggerEnter", null);
				}
				else if (!known)
				{
					// A solid contact gets only OnCollisionEnter here; Unity also sends
					// OnCollisionStay while it lasts and OnCollisionExit when it ends.
					Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
					Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
					Notify(a, b, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb });
					Notify(b, a, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va });
				}
			}
			foreach (KeyValuePair<long, Collider[]> pair in contacts)
			{
				Collider a = pair.Value[0], b = pair.Value[1];
				if (!current.ContainsKey(pair.Key) && (a.isTrigger || b.isTrigger) && a.Live && b.Live)
					Notify(a, b, "OnTriggerExit", null);
			}
			contacts = current;
		}

		// A trigger message goes both ways; a collision message only to self's side.
		static void Notify(Collider self, Collider other, string message, Collision collision)
		{
			if (collision != null)
			{
				SendTo(self, message, collision);
				return;
			}
			SendTo(self, message, other);
			if (self.Live && other.Live)
				SendTo(other, message, self);
		}

		static void SendTo(Collider self, string message, object argument)
		{
			if (!self.Live)
				return;
			Engine.Send(self.gameObject, message, argument);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject && !body.IsDestroyed)
				Engine.Send(body.gameObject, message, argument);
		}

		static HashSet<Collider> Near(Vector3 min, Vector3 max)
		{
			HashSet<Collider> found = new HashSet<Collider>(recent);
			for (int x = Mathf.FloorToInt((min.x - cellSize) / cellSize); x <= Mathf.FloorToInt((max.x + cellSize) / cellSize); x++)
				for (int y = Mathf.FloorToInt((min.y - cellSize) / cellSize); y <= Mathf.FloorToInt((max.y + cellSize) / cellSize); y++)
				{
					List<Collider> cell;
					if (grid.TryGetValue(Cell(x, y), out cell))
						found.UnionWith(cell);
				}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> result = new List<Collider>();
			Vector3 extent = new Vector3(radius, radius, radius);
			foreach (Collider c in Near(position - extent, position + extent))
			{
				float r = radius + c.Radius;
				if (c.Live && (c.transform.position - position).sqrMagnitude < r * r)
					result.Add(c);
			}
			return result.ToArray();
		}

		// True when the segment enters a collider's sphere; one it starts inside is not hit.
		public static bool Linecast(Vector3 start, Vector3 end)
		{
			Vector3 min = new Vector3(Mathf.Min(start.x, end.x), Mathf.Min(start.y, end.y), 0);
			Vector3 max = new Vector3(Mathf.Max(start.x, end.x), Mathf.Max(start.y, end.y), 0);
			Vector3 segment = end - start;
			foreach (Collider c in Near(min, max))
			{
				if (!c.Live)
					continue;
				Vector3 centre = c.transform.position;
				float r = c.Radius;
				if ((start - centre).sqrMagnitude < r * r)
					continue;
				float t = segment.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(centre - start, segment) / segment.sqrMagnitude) : 0;
				if ((start + segment * t - centre).sqrMagnitude < r * r)
					return true;
			}
			return false;
		}
	}
}

// Stand-in for the Unity engine, not the engine itself: plain physics, one step a frame, with colliders as boxes along the axes.
// Gravity, velocity, impulses, triggers, collisions pushed out along the shallowest axis, and rays; no friction, bounce, turning or continuous detection.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints { FreezePositionY = 4 }

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// The velocity changes at once in this stub, where Unity applies a force during the next
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += force * ((mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime) / mass);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		// the rigidbody on this object or the nearest above it
		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class LayerMask {
		// the project's layers, by number
		public static List<string> layers = new List<string> { "Default" };
		public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
	}

	public static class Physics {
		static bool[,] ignored = new bool[32, 32];
		static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		static List<BoxCollider> Boxes() {
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is BoxCollider && ((BoxCollider)c).enabled) boxes.Add((BoxCollider)c);
			return boxes;
		}

		static Vector3 Center(BoxCollider b) { return b.transform.position + b.center; }

		/// <summary>
		/// Unlike Unity, this stub does not normalize direction, so distance is counted in lengths
		/// of direction, and it reports a hit when the origin lies inside a box.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) {
			foreach (BoxCollider b in Boxes()) {
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				float near = 0, far = distance;
				for (int k = 0; k < 3; k++) {
					float low = Center(b)[k] - b.size[k] / 2, high = low + b.size[k];
					if (direction[k] == 0) {
						if (origin[k] < low || origin[k] > high) far = -1;
					} else {
						float t1 = (low - origin[k]) / direction[k], t2 = (high - origin[k]) / direction[k];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				if (near <= far) return true;
			}
			return false;
		}

		internal static void Reset() { contacts.Clear(); }

		/// <summary>
		/// It runs once per Engine.Frame whatever Time.deltaTime is, where Unity runs as many fixed
		/// steps as the elapsed time needs. Stay messages and OnCollisionExit are never sent here.
		/// </summary>
		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			foreach (GameObject g in Engine.objects) {
				Rigidbody r = g.rigidbody;
				if (r == null || r.isKinematic || !g.activeInHierarchy) continue;
				if ((r.constraints & RigidbodyConstraints.FreezePositionY) != 0) r.velocity.y = 0;
				else if (r.useGravity) r.velocity.y -= 9.81f * dt;
				g.transform.position += r.velocity * dt;
			}

			List<BoxCollider> boxes = Boxes();
			List<Rigidbody> bodies = boxes.ConvertAll(b => b.attachedRigidbody);
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == rb || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					Rigidbody moving = ra != null && !ra.isKinematic ? ra : rb != null && !rb.isKinematic ? rb : null;
					bool trigger = a.isTrigger || b.isTrigger;
					if ((!trigger && moving == null) || !Touching(a, b)) continue;
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!trigger) PushOut(moving, moving == ra ? a : b, moving == ra ? b : a);
					if (contacts.Contains(pair)) continue;
					if (trigger) messages.Add(() => { Report(a, "OnTriggerEnter", b); Report(b, "OnTriggerEnter", a); });
					else messages.Add(() => { Report(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject }); Report(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject }); });
				}
			foreach (Tuple<BoxCollider, BoxCollider> pair in contacts)
				if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)) {
					BoxCollider a = pair.Item1, b = pair.Item2;
					messages.Add(() => { Report(a, "OnTriggerExit", b); Report(b, "OnTriggerExit", a); });
				}
			contacts = now;
			foreach (Action m in messages) m();
		}

		// overlapping, or touching within a hundredth
		static bool Touching(BoxCollider a, BoxCollider b) {
			Vector3 d = Center(a) - Center(b);
			for (int k = 0; k < 3; k++)
				if (Math.Abs(d[k]) > (a.size[k] + b.size[k]) / 2 + 0.01f) return false;
			return true;
		}

		static void PushOut(Rigidbody body, BoxCollider mine, BoxCollider other) {
			Vector3 d = Center(mine) - Center(other);
			int axis = 0;
			float least = float.MaxValue;
			for (int k = 0; k < 3; k++) {
				float depth = (mine.size[k] + other.size[k]) / 2 - Math.Abs(d[k]);
				if (depth <= 0) return;
				if (depth < least) { least = depth; axis = k; }
			}
			Vector3 move = new Vector3();
			move[axis] = d[axis] < 0 ? -least : least;
			body.transform.position += move;
			body.velocity[axis] = 0;
		}

		// to the collider's object and to its rigidbody's object
		static void Report(BoxCollider c, string message, object arg) {
			if (c.gameObject.destroyed) return;
			Engine.Send(c.gameObject, message, arg);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject) Engine.Send(r.gameObject, message, arg);
		}
	}
}

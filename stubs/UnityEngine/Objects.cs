// Stand-in for the Unity engine, not the engine itself: its objects, components and scripts' base classes, only the members the scripts and the example call.
// Nothing is drawn or heard: a Renderer only has the size the scene gives it, an AudioSource only knows whether it plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		public GameObject gameObject;
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public Transform transform { get { return (Transform)gameObject.components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component {
			return (T)gameObject.components.Find(c => c is T);
		}

		public T[] GetComponents<T>() where T : Component {
			return gameObject.components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		// the first on this object or on its active children
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null && child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
			return found;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = Clone((GameObject)original, null, clones);
			// references inside the clone point at the clone's own parts
			foreach (Object o in clones.Values)
				for (Type t = o.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue(o) as Object;
						if (v != null && clones.ContainsKey(v)) f.SetValue(o, clones[v]);
					}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake(clone);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> clones) {
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.layer = original.layer;
			g.active = original.active;
			g.transform.parent = parent;
			g.transform.local = original.transform.local;
			g.transform.rotation = original.transform.rotation;
			clones[original] = g;
			foreach (Component c in original.components.GetRange(1, original.components.Count - 1)) {
				Component copy = (Component)c.MemberwiseClone();
				g.components.Add(copy);
				clones[c] = copy;
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, g.transform, clones);
			return g;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) {
			if (obj != null) obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			gameObject = this;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName); }

		public static GameObject Find(string name) {
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// This matches any tag string and gives null when no active object has it, unlike Unity,
		/// which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
	}

	public class Transform : Component {
		internal Vector3 local;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		// world rotation; a child does not turn with its parent
		public Quaternion rotation = Quaternion.identity;

		// children follow their parent; a new parent keeps the world position
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			// A child's world position is its parent's position plus the local offset, with the
			// parent's rotation ignored, unlike Unity, which turns the offset with its parent.
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

		/// <summary>
		/// This adds axis times angle to the Euler angles, while Unity turns about the axis in the
		/// object's own frame, so the two can differ once the object is already turned.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) { rotation = Quaternion.Euler(rotation.eulerAngles + axis * angle); }

		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Renderer : Component {
		public Bounds bounds;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Component {
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		// a trigger stays set: there is no state machine to take it
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { bool v; parameters.TryGetValue(name, out v); return v; }
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class GUIText : Component {
		public string text;
	}
}

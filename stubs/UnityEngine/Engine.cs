// Stand-in for the Unity engine, not the engine itself: application, input, time and log, and the part the Unity player plays as host:
// scenes loaded by name, one frame advanced with the input names held, and the messages it sends to the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Escape }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time {
		// the frame's length, which a test may set to play another machine; physics steps at the fixed one
		public static float deltaTime = 0.02f;
		/// <summary>
		/// Fixed at 0.02 and read-only here; in Unity it defaults to 0.02 but can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		// the named scene replaces the loaded one at the end of the frame
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void Quit() { Engine.quit = true; }
	}

	// answered from the names held in this frame and the one before
	public static class Input {
		internal static Dictionary<string, float> held = new Dictionary<string, float>(), before = held;

		static float Value(Dictionary<string, float> names, string name) { float v; names.TryGetValue(name, out v); return v; }
		public static float GetAxis(string axisName) { return Value(held, axisName); }
		/// <summary>
		/// Same value as GetAxis here; in Unity GetAxis smooths keyboard input and GetAxisRaw does
		/// not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return Value(held, axisName); }
		public static bool GetButtonDown(string buttonName) { return Value(held, buttonName) != 0 && Value(before, buttonName) == 0; }
		public static bool GetButtonUp(string buttonName) { return Value(held, buttonName) == 0 && Value(before, buttonName) != 0; }
		/// <summary>
		/// Reads the input name that matches the key rather than the keyboard, so a test holds
		/// "Escape" as a name.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return GetButtonUp(key.ToString()); }
	}

	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// the loaded scene's objects
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string next;
		static bool loading;
		static List<Tuple<MonoBehaviour, IEnumerator, float>> routines = new List<Tuple<MonoBehaviour, IEnumerator, float>>();

		public static void Load(string scene) {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			routines.Clear();
			Physics.Reset();
			next = null;
			Application.loadedLevelName = scene;
			loading = true;
			scenes[scene]();
			loading = false;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) Wake(g);
		}

		// a prefab: kept out of the scene, to be instantiated
		public static void KeepOut(GameObject prefab) {
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) KeepOut(child.gameObject);
		}

		// a bare name is held at 1, "Name=-1" gives an axis its value
		public static void Frame(params string[] names) {
			Input.before = Input.held;
			Input.held = new Dictionary<string, float>();
			foreach (string name in names) {
				string[] parts = name.Split('=');
				Input.held[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
			}
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours().FindAll(b => b.enabled && !b.started)).Count > 0)
				foreach (MonoBehaviour b in waiting) { b.started = true; Send(b, "Start"); }
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started) Send(b, "Update");
			Time.time += Time.deltaTime;
			foreach (Tuple<MonoBehaviour, IEnumerator, float> r in routines.ToArray())
				if (r.Item3 <= Time.time && routines.Remove(r) && !r.Item1.gameObject.destroyed) Resume(r.Item1, r.Item2);
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled) Send(b, "OnGUI");
			foreach (GameObject g in objects.ToArray())
				if (g.destroyAt <= Time.time) Kill(g);
			if (next != null) Load(next);
		}

		static void Kill(GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Kill(child.gameObject);
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(Tuple.Create(owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}

		// Awake and OnEnable, once, when an object of the scene is active with its fields set
		internal static void Wake(GameObject g) {
			if (loading || !g.activeInHierarchy || !objects.Contains(g)) return;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.awake) continue;
				b.awake = true;
				Send(b, "Awake");
				if (b.enabled) Send(b, "OnEnable");
			}
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		// to every script on the object, enabled or not, as Unity does
		internal static void Send(GameObject g, string message, object arg = null) {
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) Send((MonoBehaviour)c, message, arg);
		}

		static void Send(MonoBehaviour b, string message, object arg = null) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				// Unity logs a script's exception and goes on
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}

// Stands in for the Unity engine's player loop, scene loading and physics step: the one static
// world the scripts' objects live in. Only the host (the example and the tests) calls it directly:
// it registers scene builders, loads the first scene, feeds Input and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		const float fixedStep = 0.02f;
		/// <summary>The builders of the scenes that Application.LoadLevel may load, by name.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<(MonoBehaviour mb, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static bool building;
		internal static string pending;
		internal static double time;
		static double unstepped;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the world, the prefs and the input, and seeds Random.</summary>
		public static void Reset (int seed = 0) {
			objects.Clear();
			kept.Clear();
			doomed.Clear();
			invokes.Clear();
			touching.Clear();
			pending = null;
			quit = false;
			time = unstepped = 0;
			Time.timeScale = 1f;
			Input.acceleration = new Vector3();
			PlayerPrefs.DeleteAll();
			Random.InitState(seed);
		}

		/// <summary>Every object but those kept by DontDestroyOnLoad goes, and the scene is built.</summary>
		public static void Load (string name) {
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.Log("Level '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject g in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList()) { Remove(g); }
			int first = objects.Count;
			building = true;
			build();
			building = false;
			foreach (GameObject g in objects.Skip(first).Where(o => o.transform.parent == null && o.activeSelf).ToList()) { Wake(g); }
			Flush();
		}

		public static void Step (int frames = 1) {
			for (int i = 0; i < frames && !quit; i++) { Frame(); }
		}

		static void Frame () {
			ForAll(mb => { mb.started = true; Call(mb, "Start"); }, false);
			for (unstepped += fixedStep * Time.timeScale; unstepped > fixedStep * 0.5; unstepped -= fixedStep) {
				Time.deltaTime = fixedStep;
				ForAll(mb => Call(mb, "FixedUpdate"));
				Physics();
			}
			Time.deltaTime = fixedStep * Time.timeScale;
			ForAll(mb => Call(mb, "Update"));
			time += Time.deltaTime;
			foreach (var due in invokes.Where(v => v.at <= time + 1e-6).OrderBy(v => v.at).ToList()) {
				// A call that an earlier one in this frame cancelled is no longer listed and does not run.
				if (invokes.Remove(due) && !due.mb.gameObject.gone) { Call(due.mb, due.method); }
			}
			Input.keysDown.Clear();
			Input.touches.Clear();
			Input.mouseDown = false;
			Flush();
			if (pending != null) {
				string name = pending;
				pending = null;
				Load(name);
			}
		}

		/// <summary>Runs f on each enabled MonoBehaviour of the active objects, started or not yet.</summary>
		static void ForAll (Action<MonoBehaviour> f, bool started = true) {
			foreach (GameObject g in objects.ToList()) {
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
					if (mb.enabled && mb.started == started && g.activeInHierarchy) { f(mb); }
				}
			}
		}

		/// <summary>Calls the method by name, private too, with the value when it takes one.</summary>
		internal static bool Call (MonoBehaviour mb, string method, object value = null) {
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m)) {
				methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m == null) { return false; }
			m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}

		/// <summary>Calls the method on every MonoBehaviour of the object; false when none has it.</summary>
		internal static bool Tell (GameObject g, string method, object value) {
			bool heard = false;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) { heard |= Call(mb, method, value); }
			return heard;
		}

		/// <summary>Awake (the first time) and OnEnable, for the object and its active children.</summary>
		internal static void Wake (GameObject g) {
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) { Wake(mb); }
			foreach (Transform c in g.transform.children.ToList()) {
				if (c.gameObject.activeSelf) { Wake(c.gameObject); }
			}
		}

		internal static void Wake (MonoBehaviour mb) {
			if (!mb.awake) {
				mb.awake = true;
				Call(mb, "Awake");
			}
			if (mb.enabled) { Call(mb, "OnEnable"); }
		}

		/// <summary>OnDisable, for the object and the children that were active with it.</summary>
		internal static void Sleep (GameObject g) {
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
				if (mb.enabled) { Call(mb, "OnDisable"); }
			}
			foreach (Transform c in g.transform.children.ToList()) {
				if (c.gameObject.activeSelf) { Sleep(c.gameObject); }
			}
		}

		static void Flush () {
			foreach (GameObject g in doomed.ToList()) { Remove(g); }
			doomed.Clear();
		}

		static void Remove (GameObject g) {
			if (g.gone) { return; }
			if (g.activeInHierarchy) { Sleep(g); }
			g.transform.parent?.children.Remove(g.transform);
			Forget(g);
		}

		static void Forget (GameObject g) {
			g.gone = true;
			objects.Remove(g);
			kept.Remove(g);
			foreach (Transform c in g.transform.children) { Forget(c.gameObject); }
		}

		/// <summary>Moves the bodies, then tells both sides of each trigger overlap that begins.</summary>
		static void Physics () {
			List<GameObject> active = objects.Where(g => g.activeInHierarchy).ToList();
			foreach (Rigidbody body in active.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic)) {
				if (body.useGravity) { body.velocity = body.velocity + new Vector3(0f, -9.81f * fixedStep, 0f); }
				if (body.velocity.magnitude > 0f) { body.transform.position = body.transform.position + body.velocity * fixedStep; }
			}
			List<Collider> colliders = active.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i], colliders[j])) { now.Add((colliders[i], colliders[j])); }
				}
			}
			foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList()) {
				Tell(a.gameObject, "OnTriggerEnter", b);
				Tell(b.gameObject, "OnTriggerEnter", a);
			}
			touching = new HashSet<(Collider, Collider)>(now.Where(p => Touches(p.Item1) && Touches(p.Item2)));
		}

		/// <summary>A collider turned off or hidden leaves the overlap, and meets anew when back.</summary>
		static bool Touches (Collider c) => c.enabled && c.gameObject.activeInHierarchy;

		static bool Overlap (Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 s = a.transform.lossyScale + b.transform.lossyScale;
			return Math.Abs(d.x) * 2f < Math.Abs(s.x) && Math.Abs(d.y) * 2f < Math.Abs(s.y) && Math.Abs(d.z) * 2f < Math.Abs(s.z);
		}
	}
}

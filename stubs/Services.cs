// Stands in for the Unity engine's services (Time, Input, PlayerPrefs, Application, Screen,
// SleepTimeout, AudioListener, Debug). The host feeds the input frame by frame and names the prefs
// file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		/// <summary>The frame's step times timeScale in Update, the fixed step in FixedUpdate.</summary>
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		/// <summary>The host's input for the coming frame; the tilt stays until it is changed.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static bool mouseDown;
		public static Vector3 acceleration;

		public static int touchCount => touches.Count;

		public static Touch GetTouch (int index) => touches[index];

		public static bool GetKeyDown (KeyCode key) => keysDown.Contains(key);

		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static bool HasKey (string key) => prefs.ContainsKey(key);
		public static int GetInt (string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat (string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }

		public static void DeleteAll () {
			prefs.Clear();
			file = null;
		}

		/// <summary>The host names the file that keeps the values between runs, and reads it.</summary>
		public static void Load (string path) {
			DeleteAll();
			file = path;
			if (!File.Exists(path)) { return; }
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3)) {
				prefs[p[0]] = p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)int.Parse(p[2]);
			}
		}

		public static void Save () {
			if (file == null) { return; }
			File.WriteAllLines(file, prefs.Select(p => p.Key + (p.Value is float f ? "\tf\t" + f.ToString(CultureInfo.InvariantCulture) : "\ti\t" + p.Value)));
		}
	}

	public static class Application {
		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel (string name) {
			Engine.pending = name;
		}

		public static void Quit () {
			Engine.quit = true;
		}

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL (string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Debug {
		/// <summary>The engine's log: a line on standard error.</summary>
		public static void Log (object message) {
			Console.Error.WriteLine(message);
		}
	}
}

// Stand-in for the Unity engine: the frame loop and scene loading that the host drives, and the
// engine's static services (time, screen, input, saved preferences, resources, log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// The host's side: it names how each scene is built and advances the frames.
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string loading;
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wake;
			public int frame;
		}

		internal static void Step(Routine r) {
			if (!r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.wake = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0f);
		}

		public static void Frame(float step) {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
			foreach (var b in live) if (b) b.Awaken();
			foreach (var b in live) {
				if (b && b.enabled && !b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (var b in live) if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) b.Call("Update");
			foreach (var r in routines.ToList()) {
				if (!r.owner) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.wake) Step(r);
			}
			Input.EndFrame();
			if (loading != null) {
				var name = loading;
				loading = null;
				foreach (var o in objects.ToList()) if (!o.Kept) Object.Destroy(o);
				Application.loadedLevelName = name;
				scenes[name]();
			}
		}

		// Empties the world, for a new start of the host.
		public static void Reset() {
			foreach (var o in objects.ToList()) Object.Destroy(o);
			routines.Clear();
			loading = null;
			Application.loadedLevelName = "";
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.mouseDown = false;
			Input.keys.Clear();
			Input.touches.Clear();
			Input.EndFrame();
			PlayerPrefs.path = null;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor => false;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) {
			if (Engine.scenes.ContainsKey(name)) Engine.loading = name;
			else Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build");
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 1280 by 800 in this stub, where Unity reports the real display.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
		public static ScreenOrientation orientation;
	}

	// The host sets what is pressed for a frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static readonly List<KeyCode> keys = new List<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		static List<KeyCode> before = new List<KeyCode>();

		internal static void EndFrame() => before = keys.ToList();

		/// <summary>
		/// In this stub it is true in every frame mouseDown is set, while Unity's is true only in
		/// the frame the button goes down.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !before.Contains(key);
		public static bool anyKey => keys.Count > 0 || mouseDown;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];

		/// <summary>
		/// This stub gives -1, 0 or 1 at once from the arrow keys, while Unity smooths keyboard
		/// axes over several frames.
		/// </summary>
		public static float GetAxis(string axisName) {
			if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.DownArrow);
			if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.LeftArrow);
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1f : 0f) - (GetKey(minus) ? 1f : 0f);
	}

	// Kept in the file that the host names (one "key=value" a line), in memory when none is named.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static string path {
			get => file;
			set {
				file = value;
				values.Clear();
				if (file == null || !File.Exists(file)) return;
				foreach (var line in File.ReadAllLines(file)) {
					int at = line.LastIndexOf('=');
					values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
				}
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);

		/// <summary>
		/// Each SetInt writes the whole file at once in this stub, where Unity writes preferences
		/// to disk only on quit or PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) {
			values[key] = value;
			Save();
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}

		static void Save() {
			if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
		}
	}

	// Looks in Resources/ beside the built program: a .prefab is a GameObject template, any other
	// file an audio clip.
	public static class Resources {
		public static Object Load(string path) {
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			var found = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
			if (found == null) return null;
			if (Path.GetExtension(found) == ".prefab") return new GameObject(path, false);
			return new AudioClip { name = path };
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

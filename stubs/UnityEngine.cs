// Stand-in for the Unity engine (4.x API): only the members that src/ and example/Host.cs call.
// No rendering, physics or real audio: objects, components, the life cycle, a frame loop,
// PlayerPrefs in a file and Resources in a folder, both beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		static int frame;
		static List<(int due, MonoBehaviour target, string method)> invokes = new List<(int, MonoBehaviour, string)>();
		bool started;

		public void Invoke(string methodName, float time) {
			invokes.Add((frame + Frames(time), this, methodName));
		}

		// How many 0.02 s frames make up a time.
		internal static int Frames(float seconds) {
			// Unity frames vary in length; here every frame is 0.02 s, so a time rounds to whole
			// frames, 0.3 s to 15.
			return (int)Math.Round(seconds / 0.02f);
		}

		internal static void Call(object target, string method, params object[] args) {
			// Does nothing when the method is missing, where Unity's SendMessage logs an error for
			// a message with no receiver.
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
		}

		// A new scene: no object, pending Invoke or key press of an earlier one is left.
		internal static void NewScene() {
			GameObject.scene.Clear();
			invokes.Clear();
			Input.down = KeyCode.None;
			AudioListener.volume = 1;
			Application.quit = false;
		}

		// One 0.02 s frame: Start once, then Update, on enabled behaviours of active objects; then due Invoke calls.
		internal static void Frame() {
			var live = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in live) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			frame++;
			foreach (var due in invokes.Where(i => i.due <= frame).ToList()) {
				invokes.Remove(due);
				Call(due.target, due.method);
			}
			Input.down = KeyCode.None;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name) {
			return scene.Find(g => g.activeSelf && g.name == name);
		}

		/// <summary>
		/// Deactivating sends no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling) {
				SendMessage("OnEnable");
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unity runs Awake, and OnEnable on an active object, inside AddComponent; this stub
			// calls neither.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Sends to every component even on an inactive object, while Unity sends no messages to
		/// inactive objects.
		/// </summary>
		public void SendMessage(string methodName, params object[] value) {
			foreach (var c in components.ToList()) {
				MonoBehaviour.Call(c, methodName, value);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public bool fixedAngle;

		// Mass 1: an impulse adds the force to the velocity, a force adds it over one 0.02 s step.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			// Velocity changes only here; unlike Unity's physics, nothing simulates gravity or
			// motion between frames.
			float step = mode == ForceMode2D.Impulse ? 1 : 0.02f;
			velocity = new Vector2(velocity.x + force.x * step, velocity.y + force.y * step);
		}
	}

	public class BoxCollider2D : Behaviour {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public record struct Vector2(float x, float y) {
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public override string ToString() { return $"({x}, {y})"; }
	}

	public record struct Vector3(float x, float y, float z);

	public record struct Color(float r, float g, float b, float a = 1) {
		public override string ToString() { return $"({r}, {g}, {b})"; }
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine($"sound {clip.name}, volume {AudioListener.volume}");
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read() {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue) {
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources {
		// A Texture named by the path when Resources/path.* is beside the program, else null.
		public static Object Load(string path) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			return Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length > 0 ? new Texture { name = path } : null;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode down;

		public static bool GetKeyDown(KeyCode key) {
			return down == key;
		}
	}

	public static class Application {
		internal static bool quit;

		public static void Quit() {
			Console.WriteLine("quit");
			quit = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
	}
}

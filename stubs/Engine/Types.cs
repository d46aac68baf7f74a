// Stands in for the Unity engine's value types, input, time, camera, PlayerPrefs, renderers and 2D physics components.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color cyan { get { return new Color (0, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		public static Color magenta { get { return new Color (1, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Clamp (float v, float min, float max) { return Math.Clamp (v, min, max); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application {
		// No browser here: the address is printed and kept for the host.
		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
			Engine.LastURL = url;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen {
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 800;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		internal static void Clear () {
			mouseDown = false;
			keys.Clear ();
			touches = new Touch[0];
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint (Vector3 v) {
			Vector3 p = transform.position;
			return new Vector3 (p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s) { return ViewportToWorldPoint (new Vector3 (s.x / Screen.width, s.y / Screen.height, s.z)); }

		public Vector3 WorldToScreenPoint (Vector3 w) {
			Vector3 p = transform.position;
			return new Vector3 (((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
		}
	}

	// Kept in memory; Save also writes the file that the host names in Engine.PrefsFile, read back when it is named.
	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out string v) ? int.Parse (v) : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value.ToString (); }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out string v) ? v : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }

		public static void Save () {
			if (Engine.PrefsFile != null) {
				List<string> lines = new List<string> ();
				foreach (KeyValuePair<string, string> pair in values) {
					lines.Add (pair.Key + "=" + pair.Value);
				}
				File.WriteAllLines (Engine.PrefsFile, lines);
			}
		}

		internal static void Load (string file) {
			values.Clear ();
			if (file != null && File.Exists (file)) {
				foreach (string line in File.ReadAllLines (file)) {
					int split = line.IndexOf ('=');
					values[line.Substring (0, split)] = line.Substring (split + 1);
				}
			}
		}
	}

	// Art is not shipped: a sprite is a blank placeholder with a name.
	public class Sprite : Object {
		public Sprite (string name) { this.name = name; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = isActiveAndEnabled; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; } = true;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public bool isKinematic;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3 (value.x, value.y, transform.position.z); }
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		internal Vector2 WorldHalf { get { Vector3 s = transform.lossyScale; return new Vector2 (Math.Abs (size.x * s.x) / 2, Math.Abs (size.y * s.y) / 2); } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max (Math.Abs (s.x), Math.Abs (s.y)); } }
	}

	public class Collision2D {
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}

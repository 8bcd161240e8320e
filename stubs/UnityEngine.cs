// Stand-in for the Unity engine: only the members that src/ calls, and Engine, the frame loop and
// scene list that the host (example/) drives. Nothing is drawn; what a player would see or hear is
// printed. Boxes are axis-aligned from position and localScale; a rotation is kept, not applied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Engine {
		public static float step = 0.02f;
		public static bool quit;
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static int next = -1;
		static Action<int> build;
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>Starts over at scene 0; builder makes the objects of scene n when it loads.</summary>
		public static void Start (Action<int> builder) {
			build = builder;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			Input.acceleration = default;
			next = 0;
			Load ();
		}

		static void Load () {
			scene.Clear ();
			routines.Clear ();
			touching.Clear ();
			Time.timeSinceLevelLoad = 0;
			int n = next;
			next = -1;
			build (n);
		}

		/// <summary>A prefab: a GameObject that is not in the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab (string name) {
			var go = new GameObject (name);
			scene.Remove (go);
			return go;
		}

		public static void Wait (float seconds) {
			for (int i = (int)Math.Round (seconds / step); i > 0 && !quit; i--)
				Frame ();
		}

		public static void Frame (bool tap = false, bool escape = false) {
			Input.tap = tap;
			Input.escape = escape;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (int i = 0; i < scene.Count; i++)
				foreach (var s in Scripts (scene [i]).Where (s => !s.started)) {
					s.started = true;
					Send (s, "Start");
				}
			foreach (var go in scene.ToArray ())
				foreach (var s in Scripts (go).Where (s => s.started))
					Send (s, "Update");
			// Any two active objects with a Collider2D get OnTriggerEnter2D, each about the other,
			// once when their boxes begin to overlap; Unity sends trigger messages only when a
			// collider is a trigger and the pair has a Rigidbody2D.
			var boxes = scene.Where (g => g.activeSelf).Select (g => g.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Overlap (boxes [i].transform, boxes [j].transform) && now.Add ((boxes [i], boxes [j])) && !touching.Contains ((boxes [i], boxes [j]))) {
						foreach (var s in Scripts (boxes [i].gameObject)) Send (s, "OnTriggerEnter2D", boxes [j]);
						foreach (var s in Scripts (boxes [j].gameObject)) Send (s, "OnTriggerEnter2D", boxes [i]);
					}
			touching = now;
			foreach (var r in routines.ToArray ())
				if (Time.time >= r.at) {
					routines.Remove (r);
					Step (r.owner, r.routine);
				}
			scene.RemoveAll (doomed.Contains);
			doomed.Clear ();
			if (next >= 0)
				Load ();
		}

		static IEnumerable<MonoBehaviour> Scripts (GameObject go) => go.activeSelf ? go.components.OfType<MonoBehaviour> ().ToArray () : new MonoBehaviour [0];

		static bool Overlap (Transform a, Transform b) =>
			Math.Abs (a.position.x - b.position.x) < (Math.Abs (a.localScale.x) + Math.Abs (b.localScale.x)) / 2
			&& Math.Abs (a.position.y - b.position.y) < (Math.Abs (a.localScale.y) + Math.Abs (b.localScale.y)) / 2;

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			// Only a destroyed owner ends a routine here; in Unity a coroutine also stops when its
			// GameObject is deactivated.
			if (scene.Contains (owner.gameObject) && routine.MoveNext ())
				routines.Add ((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>Calls a script's method by name, as Unity does; what it throws is printed, as Unity logs it.</summary>
		public static void Send (MonoBehaviour script, string method, params object [] args) {
			try {
				script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class Object {
		public virtual string name { get; set; }

		public static GameObject Instantiate (GameObject original) => Instantiate (original, original.transform.position, original.transform.rotation);

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components) {
				// MemberwiseClone shares reference fields between original and copy and keeps
				// started, so a clone of a started script gets no Start; Unity remaps references
				// inside the copied object and starts each copy.
				var k = c.Copy ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			return copy;
		}

		public static void Destroy (GameObject obj) => Engine.doomed.Add (obj);

		public static T FindObjectOfType<T> () where T : Component =>
			Engine.scene.Where (g => g.activeSelf).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			Engine.scene.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new () {
			// No Awake is sent; Unity calls Awake on a new MonoBehaviour within AddComponent.
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public Component GetComponent (string type) => components.FirstOrDefault (c => c.GetType ().Name == type);
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print (object message) => Debug.Log (message);
		public void StartCoroutine (IEnumerator routine) => Engine.Step (this, routine);
	}

	public enum Space { World, Self }

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		/// <summary>
		/// relativeTo and rotation are ignored and the move is in world axes; in Unity the default
		/// Space.Self moves along the object's own rotated axes.
		/// </summary>
		public void Translate (Vector3 translation, Space relativeTo = Space.Self) => position = position + translation;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one => new Vector2 (1, 1);
		public static Vector2 right => new Vector2 (1, 0);
		public static Vector2 operator * (Vector2 v, float f) => new Vector2 (v.x * f, v.y * f);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public static class Mathf {
		public static float Clamp01 (float value) => Math.Clamp (value, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Round (float f) => MathF.Round (f);
		public static int RoundToInt (float f) => (int)MathF.Round (f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		/// <summary>
		/// Never returns max; Unity's float Range can return either end.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Time {
		public static float deltaTime, time, timeSinceLevelLoad, timeScale = 1;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 acceleration;
		internal static bool tap, escape;
		public static bool GetMouseButtonDown (int button) => button == 0 && tap;
		public static bool GetKeyDown (KeyCode key) => key == KeyCode.Escape && escape;
	}

	public class Camera : Component {
		public float orthographicSize = 5, aspect = 9f / 16;
		/// <summary>
		/// Takes the first Camera on any active object, whatever its tag; Unity's Camera.main is
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Object.FindObjectOfType<Camera> ();
	}

	public class Collider2D : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public float volume = 1;
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Debug.Log ("Sound: " + clip.name);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Handheld {
		public static void Vibrate () => Debug.Log ("Vibrate");
	}

	public static class Application {
		public static void OpenURL (string url) => Debug.Log ("Open URL: " + url);

		public static void Quit () {
			Debug.Log ("Quit");
			Engine.quit = true;
		}
	}

	/// <summary>Kept in a plain text file in the working folder, one key and value a line.</summary>
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('\t', 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		static void Set (string key, object value) {
			Values [key] = Convert.ToString (value, CultureInfo.InvariantCulture);
			File.WriteAllLines (file, Values.Select (p => p.Key + "\t" + p.Value));
		}

		public static string GetString (string key) => Values.TryGetValue (key, out var v) ? v : "";
		public static int GetInt (string key) => int.TryParse (GetString (key), out var v) ? v : 0;
		public static float GetFloat (string key) => float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
		public static void SetString (string key, string value) => Set (key, value);
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetFloat (string key, float value) => Set (key, value);

		public static void DeleteAll () {
			Values.Clear ();
			File.Delete (file);
		}
	}

	public static class Social {
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore (score, board, callback);
		public static void ReportProgress (string achievement, double progress, Action<bool> callback) => Active.ReportProgress (achievement, progress, callback);
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ReportProgress (string achievement, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene (int sceneBuildIndex) => Engine.next = sceneBuildIndex;
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class Slider : Component { public float value; }
	public class Toggle : Component { public bool isOn; }
}

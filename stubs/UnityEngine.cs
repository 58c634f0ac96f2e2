// Stand-in for the Unity engine: only the members that the scripts call, a plain player loop, and one
// printed line for each change a player would see or hear. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's side of the stand-in: scene builders by name, and one frame at a time.</summary>
	public static class Engine {
		public const float step = 0.1f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static string nextScene;
		static bool building;
		static double now;
		static List<(double due, Object owner, Action act)> timers = new List<(double, Object, Action)> ();

		internal static void show (string line) {
			if (!building) Console.WriteLine (line);
		}

		internal static void after (float delay, Object owner, Action act) {
			timers.Add ((now + delay, owner, act));
		}

		static List<MonoBehaviour> behaviours () {
			return objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void begin () {
			foreach (MonoBehaviour b in behaviours ())
				if (b && !b.awake && b.gameObject.activeInHierarchy) b.enable ();
			foreach (MonoBehaviour b in behaviours ())
				if (b && b.awake && !b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.call ("Start");
				}
		}

		/// <summary>Awake and OnEnable, Start, Update, then what is due on scaled time; a pending scene loads last.</summary>
		public static void Frame () {
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			begin ();
			foreach (MonoBehaviour b in behaviours ())
				if (b && b.started && b.gameObject.activeInHierarchy) b.call ("Update");
			foreach (var t in timers.Where (t => t.due <= now + 1e-4).ToList ()) {
				timers.Remove (t);
				if (t.owner) t.act ();
			}
			if (nextScene != null) {
				foreach (GameObject g in objects) g.kill ();
				objects.Clear ();
				timers.Clear ();
				building = true;
				scenes[nextScene] ();
				building = false;
				show ("scene " + nextScene);
				nextScene = null;
				begin ();
			}
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Only this conversion treats a destroyed object as gone; == is not overloaded here, so a
		/// destroyed object still compares unequal to null, unlike Unity.
		/// </summary>
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Casts to GameObject, so destroying a component throws InvalidCastException when the
		/// timer fires, unlike Unity, which removes just that component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			Engine.after (t, obj, () => {
				GameObject go = (GameObject)obj;
				foreach (GameObject g in Engine.objects.Where (g => g.transform.under (go.transform)).ToList ()) {
					g.kill ();
					Engine.objects.Remove (g);
				}
				Engine.show (go.name + " destroyed");
			});
		}

		public static T FindObjectOfType<T> () {
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () {
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// The Transform is not put in components, so GetComponent&lt;Transform&gt;() gives null in
		/// this stub, unlike Unity.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void kill () {
			destroyed = true;
			components.ForEach (c => c.destroyed = true);
		}

		/// <summary>
		/// Hiding calls no OnDisable in this stub, unlike Unity, which calls it on each enabled
		/// behaviour below.
		/// </summary>
		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			Engine.show (name + (value ? " shown" : " hidden"));
			if (!value || !activeInHierarchy) return;
			foreach (GameObject g in Engine.objects.ToList ())
				if (g.activeInHierarchy && g.transform.under (transform))
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) b.enable ();
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInParent<T> () {
			T found = GetComponent<T> ();
			return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T> ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently here, unlike Unity, which logs an
		/// error for a message with no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ()) b.call (methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation;

		public Transform root { get { return parent == null ? this : parent.root; } }

		internal bool under (Transform top) {
			return this == top || (parent != null && parent.under (top));
		}
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		internal void call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal void enable () {
			if (!awake) {
				awake = true;
				call ("Awake");
			}
			call ("OnEnable");
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}

		public void Invoke (string methodName, float time) {
			Engine.after (time, this, () => call (methodName));
		}

		public void StartCoroutine (IEnumerator routine) {
			if (gameObject.activeInHierarchy && routine.MoveNext ())
				Engine.after ((routine.Current as WaitForSeconds)?.seconds ?? 0, this, () => StartCoroutine (routine));
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public class Collider : Component {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;

		public void Play () {
			Engine.show (gameObject.name + " plays " + clip.name);
		}

		/// <summary>
		/// Empty here, so nothing stops or prints, unlike Unity, which halts playback.
		/// </summary>
		public void Stop () {
		}

		public void PlayOneShot (AudioClip clip) {
			Engine.show (gameObject.name + " plays " + clip.name);
		}
	}

	public class Animator : Component {
		public void Play (string stateName) {
		}
	}

	public class CanvasGroup : Component {
		public float alpha;
		public bool interactable, blocksRaycasts;
	}

	/// <summary>Kept in memory for the program's run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out object v) ? (int)v : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Mathf {
		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Random {
		public static int Range (int minInclusive, int maxExclusive) {
			return System.Random.Shared.Next (minInclusive, maxExclusive);
		}
	}
}

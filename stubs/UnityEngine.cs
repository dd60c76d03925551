// Stand-in for the Unity engine (UnityEngine), which no registry serves. It runs the game's scripts as
// the engine does: objects and their components, Awake, Start and Update, coroutines, Invoke and Destroy
// on game time, scenes (SceneManagement.cs), PlayerPrefs in a plain file and key input. It does no
// physics, rendering or sound: those parts hold their state, and what a player would see or hear is
// logged as a line. Positions and rotations are kept in world space; a parent does not carry its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: it starts it afresh and runs its frames.</summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		public static int frameCount;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public Object owner;
			public IEnumerator body;
			public float wakeAt;
			public int frame;
		}

		public static void Reset ()
		{
			objects.Clear ();
			routines.Clear ();
			frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1;
			SceneManager.active = SceneManager.pending = null;
			Input.Release ();
		}

		/// <summary>Awake and Start of new behaviours, every Update, the coroutines that are due, then a scene load.</summary>
		public static void Frame ()
		{
			frameCount++;
			// Every frame advances game time by a fixed 0.02 seconds times timeScale, whereas
			// Unity's deltaTime follows the real frame time.
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			// Unity calls Awake when an object is created or first activated, even if the
			// behaviour is disabled. Here Awake waits for the next frame and for enabled, and runs
			// just before Start in that same frame.
			List<MonoBehaviour> ready = Behaviours ().Where (b => !b.started && b.enabled).ToList ();
			foreach (MonoBehaviour b in ready) {
				b.started = true;
				b.Call ("Awake");
			}
			foreach (MonoBehaviour b in ready)
				if (b.Call ("Start") is IEnumerator start)
					b.StartCoroutine (start);
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.enabled && b.Runs)
					b.Call ("Update");
			foreach (Routine r in routines.ToList ())
				if (r.owner != null && !r.owner.Runs)
					routines.Remove (r); // its behaviour went or was deactivated
				else if (r.frame < frameCount && Time.time >= r.wakeAt)
					Advance (r);
			SceneManager.Load ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		internal static void StartRoutine (Object owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Advance (r);
		}

		internal static void StopRoutine (IEnumerator body)
		{
			routines.RemoveAll (r => r.body == body);
		}

		static void Advance (Routine r)
		{
			r.frame = frameCount;
			if (!r.body.MoveNext ())
				routines.Remove (r);
			else
				r.wakeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}
	}

	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		internal virtual bool Runs => !destroyed;

		public static implicit operator bool (Object exists)
		{
			return exists != null && !exists.destroyed;
		}

		/// <summary>Copies the object (or a component's object) with its components; given a component, returns the copy's.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Children are not copied, since Transform.Copy drops them, unlike Unity, which clones
			// the whole hierarchy under the original.
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject (from.name + "(Clone)") { tag = from.tag, active = from.active };
			foreach (Component c in from.components)
				c.Copy (copy);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.components.First (c => c.GetType () == original.GetType ());
		}

		public static void Destroy (Object obj, float t = 0)
		{
			if (obj == null)
				return;
			// With no delay the object is removed at once, so later code in the same frame already
			// sees it destroyed; Unity defers destruction until after the current Update loop.
			if (t > 0)
				Engine.StartRoutine (null, DestroyLater (obj, t));
			else
				obj.Remove ();
		}

		static IEnumerator DestroyLater (Object obj, float t)
		{
			yield return new WaitForSeconds (t);
			obj.Remove ();
		}

		internal virtual void Remove ()
		{
			destroyed = true;
		}

		public static T[] FindObjectsOfType<T> (bool includeInactive = false)
		{
			return Engine.objects.Where (o => includeInactive || o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToArray ();
		}

		public static T FindObjectOfType<T> ()
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Any object is marked as kept, child or not; Unity applies this only to root objects.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Add (c);
			return c;
		}

		internal void Add (Component c)
		{
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> ()
		{
			return transform.children.Where (c => c.gameObject.activeInHierarchy)
				.Select (c => c.gameObject.GetComponentInChildren<T> ()).Prepend (GetComponent<T> ()).FirstOrDefault (c => c != null);
		}

		/// <summary>Calls the method of that name, private or not, on each behaviour of the object.</summary>
		public void SendMessage (string methodName, object value)
		{
			// A behaviour without the method is skipped silently, even when no behaviour has it;
			// Unity by default requires a receiver and logs an error otherwise.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				b.Call (methodName, value);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag (string tag)
		{
			// Any string is accepted as a tag; Unity throws for a tag not defined in the project.
			return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);
		}

		internal override void Remove ()
		{
			if (destroyed)
				return;
			base.Remove ();
			Engine.objects.Remove (this);
			components.ForEach (c => c.destroyed = true);
			transform.children.ToList ().ForEach (c => c.gameObject.Remove ());
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Copy (GameObject to)
		{
			Component c = (Component)MemberwiseClone ();
			to.Add (c);
			return c;
		}

		internal override void Remove ()
		{
			base.Remove ();
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override bool Runs => !destroyed && gameObject.activeInHierarchy;

		internal object Call (string method, params object[] args)
		{
			return GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (this, args);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Engine.StopRoutine (routine);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				Call (methodName);
				yield return new WaitForSeconds (repeatRate);
			}
		}

		internal override Component Copy (GameObject to)
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy (to);
			b.started = false;
			return b;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public void Translate (Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate (Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler (eulers);
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position);
		}

		internal override Component Copy (GameObject to)
		{
			Transform t = (Transform)base.Copy (to);
			t.children = new List<Transform> ();
			t.parentTransform = null;
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100, 100), pivot = new Vector2 (0.5f, 0.5f);

		/// <summary>Bottom left, top left, top right, bottom right, around the pivot.</summary>
		public void GetLocalCorners (Vector3[] fourCornersArray)
		{
			float left = -pivot.x * sizeDelta.x, bottom = -pivot.y * sizeDelta.y;
			fourCornersArray [0] = new Vector3 (left, bottom, 0);
			fourCornersArray [1] = new Vector3 (left, bottom + sizeDelta.y, 0);
			fourCornersArray [2] = new Vector3 (left + sizeDelta.x, bottom + sizeDelta.y, 0);
			fourCornersArray [3] = new Vector3 (left + sizeDelta.x, bottom, 0);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		static Quaternion AngleAxis (float degrees, float x, float y, float z)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (x * s, y * s, z * s, (float)Math.Cos (half));
		}

		/// <summary>Turns about z, then x, then y, as the engine does.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, 0, 1, 0) * AngleAxis (x, 1, 0, 0) * AngleAxis (z, 0, 0, 1);
		}

		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);

		/// <summary>Faces along forward, upright.</summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			double toDegrees = 180 / Math.PI;
			return Euler ((float)(-Math.Atan2 (forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z)) * toDegrees),
				(float)(Math.Atan2 (forward.x, forward.z) * toDegrees), 0);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}

		public override string ToString () => $"({x}, {y}, {z}, {w})";
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		public static void OpenURL (string url) => Debug.Log ("url: " + url);
	}

	public enum KeyCode { None, LeftArrow, RightArrow }

	public static class Input
	{
		static KeyCode held;
		static int downFrame;

		/// <summary>The host's side: the key goes down in the next frame and stays held until Release.</summary>
		public static void Hold (KeyCode key)
		{
			held = key;
			downFrame = Engine.frameCount + 1;
		}

		public static void Release () => held = KeyCode.None;

		public static bool GetKey (KeyCode key) => key != KeyCode.None && key == held;
		public static bool GetKeyDown (KeyCode key) => GetKey (key) && Engine.frameCount == downFrame;
	}

	/// <summary>Saved values, kept as key=value lines in the file that the host opens.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static void Open (string path)
		{
			file = path;
			values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
		}

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out int value) ? value : defaultValue;

		public static void SetInt (string key, int value)
		{
			if (values.TryGetValue (key, out int old) && old == value)
				return;
			values [key] = value;
			// Each change rewrites the whole file at once, whereas Unity writes saved values on
			// PlayerPrefs.Save or when the application quits.
			if (file != null)
				File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag, mass = 1;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
			Debug.Log ("effect: " + gameObject.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void Play () => Played (gameObject.name);
		public void PlayOneShot (AudioClip clip) => Played (clip.name);

		void Played (string sound)
		{
			if (enabled && !mute)
				Debug.Log ("sound: " + sound);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public void SetBool (string name, bool value) => Debug.Log ("animation: " + gameObject.name + " " + name + " " + value);
	}

	public class NavMeshPath
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent)
		{
		}
	}
}

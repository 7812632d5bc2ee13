// Stand-in for the Unity engine: only the members that the game's scripts call, and Engine.Step,
// through which a host plays the engine's part frame by frame. No scenes, rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Animation animation => GetComponent<Animation> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls neither OnEnable nor OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public static void print (object message) => Debug.Log (message);

		public void Invoke (string methodName, float time) => Engine.Later (this, time, () => Send (methodName));

		// Runs the routine to its next yield, and the rest once what it yielded has passed.
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.Later (this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine (routine));
		}

		internal void Send (string message) => GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
	}

	public class GameObject
	{
		internal readonly List<Component> components = new List<Component> ();
		public string name, tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name = "")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeSelf && component is MonoBehaviour script)
				Wake (script);
			return component;
		}

		static void Wake (MonoBehaviour script)
		{
			if (!script.awake)
			{
				script.awake = true;
				script.Send ("Awake");
			}
			if (script.enabled)
				script.Send ("OnEnable");
		}

		public void SetActive (bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				if (value)
					Wake (script);
				else if (script.enabled)
					script.Send ("OnDisable");
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		public static GameObject FindWithTag (string tag) => FindGameObjectWithTag (tag);
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 position;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) => children [index];
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public enum PlayMode { StopAll }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public bool enabled;
	}

	// Each clip name is a clip; a playing clip's state is enabled. Enumerates the clips used so far.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		/// <summary>
		/// An unknown clip name makes a new state here, where Unity's indexer gives null.
		/// </summary>
		public AnimationState this [string name] => states.TryGetValue (name, out AnimationState state) ? state : states [name] = new AnimationState { name = name };

		/// <summary>
		/// Any name plays and true comes back. Unity returns false when the animation has no clip
		/// of that name.
		/// </summary>
		public bool Play (string animation, PlayMode mode)
		{
			foreach (AnimationState state in states.Values)
				state.enabled = false;
			return this [animation].enabled = true;
		}

		public void Stop (string name) => this [name].enabled = false;
		public bool IsPlaying (string name) => this [name].enabled;
		public IEnumerator GetEnumerator () => states.Values.GetEnumerator ();
	}

	public class GUITexture : Behaviour
	{
	}

	public class LensFlare : Behaviour
	{
		public float brightness;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Space }

	public static class Input
	{
		// The keys that the host holds down.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) => held.Contains (key);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static string GetString (string key) => prefs.TryGetValue (key, out object value) && value is string text ? text : "";
		public static int GetInt (string key) => prefs.TryGetValue (key, out object value) && value is int number ? number : 0;
		public static void SetString (string key, string value) => prefs [key] = value;
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static void Save () { }
		public static void DeleteAll () => prefs.Clear ();
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		// There are no scenes: the old level's objects are dropped, and the host makes the new one's.
		public static AsyncOperation LoadLevelAsync (string levelName)
		{
			// The switch happens at once, inside this call. Unity's async load finishes on later
			// frames, and loadedLevelName changes only then.
			foreach (GameObject o in Engine.objects.ToList ())
				o.SetActive (false);
			Engine.objects.Clear ();
			loadedLevelName = levelName;
			return new AsyncOperation ();
		}
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<(float due, MonoBehaviour owner, Action run)> timers = new List<(float, MonoBehaviour, Action)> ();

		internal static void Later (MonoBehaviour owner, float seconds, Action run) => timers.Add ((Time.time + seconds, owner, run));

		static bool Live (MonoBehaviour script) => script.gameObject.activeSelf;

		// One frame: Start before a script's first Update, Update, then the Invoke calls and
		// coroutine steps whose time has come. Scripts on inactive objects get none of them.
		public static void Step (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started && s.enabled && Live (s)))
			{
				script.started = true;
				script.Send ("Start");
			}
			foreach (MonoBehaviour script in scripts.Where (s => s.started && s.enabled && Live (s)))
				script.Send ("Update");
			foreach (var timer in timers.Where (t => t.due <= Time.time).OrderBy (t => t.due).ToList ())
			{
				timers.Remove (timer);
				if (Live (timer.owner))
					timer.run ();
			}
		}
	}
}

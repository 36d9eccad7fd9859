// Stand-in for the Unity engine, which cannot be had here: only what the game's scripts call. It runs
// their life cycle as the engine does and prints each effect that leaves the program as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// True for any non-null reference, whereas Unity's operator also gives false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
	}

	public class GameObject : Object
	{
		private static readonly List<GameObject> all = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject()
		{
			components.Add(transform = new Transform { gameObject = this });
			all.Add(this);
		}

		/// <summary>
		/// Matches the exact name only, whereas Unity's Find also accepts a slash-separated path.
		/// </summary>
		public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.SetOn(activeInHierarchy);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Sync();
		}

		// The object first, then each child in turn: Awake (first time) and OnEnable, or OnDisable.
		private void Sync()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.SetOn(activeInHierarchy);
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.Sync();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
		private readonly List<(float time, IEnumerator routine)> routines = new List<(float, IEnumerator)>();
		private bool on, awoken, started;

		internal void SetOn(bool value)
		{
			if (on == value)
				return;
			on = value;
			if (value && !awoken)
			{
				awoken = true;
				awake.Add(this);
				Call("Awake");
			}
			Call(value ? "OnEnable" : "OnDisable");
			if (!value)
				routines.Clear();
		}

		// Messages are private methods found by name.
		private void Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		internal void Tick()
		{
			if (!on)
				return;
			if (enabled)
			{
				if (!started)
					Call("Start");
				started = true;
				Call("Update");
			}
			var due = routines.FindAll(r => r.time <= Engine.time);
			routines.RemoveAll(due.Contains);
			foreach (var r in due)
				StartCoroutine(r.routine);
		}

		// Runs to the next yield; WaitForSeconds waits, anything else waits one frame.
		public void StartCoroutine(IEnumerator routine)
		{
			// Here any yield other than WaitForSeconds resumes on the next frame, even an
			// AsyncOperation, which Unity waits on until it finishes.
			if (routine.MoveNext())
				routines.Add((Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}

		public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

		private IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
		}
	}

	// Stand-in only: the host calls Frame once a frame and may press a key for the next one.
	public static class Engine
	{
		public static float time;
		public static void PressKey(KeyCode key) => Input.pressed.Add(key);

		public static void Frame(float seconds)
		{
			time += seconds;
			foreach (MonoBehaviour behaviour in MonoBehaviour.awake.ToList())
				behaviour.Tick();
			Input.pressed.Clear();
		}
	}

	public class AsyncOperation { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public enum KeyCode { Escape }

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play() => Console.WriteLine("play " + clip.name + (loop ? " (loop)" : ""));
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 here, whereas Unity reports the actual screen width.
		/// </summary>
		public static int width = 1080;
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Art and audio are not here: each load gives a blank placeholder named after its path.
	public static class Resources
	{
		/// <summary>
		/// Never null here, whereas Unity returns null when no asset lies at the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) => prefs.TryGetValue(key, out object value) ? (int)value : 0;
		public static string GetString(string key) => prefs.TryGetValue(key, out object value) ? (string)value : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		private static void Set(string key, object value)
		{
			prefs[key] = value;
			Console.WriteLine("save " + key + " = " + value);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction listeners;
		public void AddListener(UnityAction call) => listeners += call;
		public void Invoke() => listeners?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// Only prints here, whereas Unity loads the scene and unloads the current one.
			Console.WriteLine("load scene " + sceneName);
			return new AsyncOperation();
		}
	}
}

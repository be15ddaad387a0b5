// Stand-in for the Unity engine, which is not on these machines: only the members that the scripts in src/
// call, plus Engine and a few members that a host needs to build scenes and run frames. It draws nothing,
// and a position is kept as given: children do not follow their parents.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		// The object goes at the end of the frame, so the rest of the calling method still runs.
		public static void Destroy(Object obj) { Engine.destroyed.Add(obj); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		// Counted in scaled time; dropped when the object is gone by then.
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.clock + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Collider : Component { }

	public class Camera : Component
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { Debug.Log(gameObject.name + " plays " + clip?.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			var length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		// Like every load, it finishes at the end of the frame. Names match without regard to case.
		public static void LoadLevel(string name) { LoadLevel(Array.FindIndex(Engine.scenes, s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase))); }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Quit"); Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void DeleteAll() { values.Clear(); }

		// The host keeps the prefs in this file from now on, as a phone keeps them across restarts.
		public static void KeepIn(string path)
		{
			file = path;
			if (File.Exists(path))
				foreach (var p in File.ReadAllLines(path).Select(line => line.Split('\t')))
					values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
		}
		static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>
	/// The host's side of the engine: the scenes in build order, the loaded scene's objects and the frames.
	/// </summary>
	public static class Engine
	{
		public const float step = 0.02f;
		public static (string name, Action build)[] scenes = { };
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<(MonoBehaviour behaviour, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static int? pending;
		internal static double clock;

		/// <summary>Builds the scene, then runs Awake and then Start on the behaviours of its active objects.</summary>
		public static void Load(int index)
		{
			objects.Clear();
			invokes.Clear();
			Application.loadedLevel = index;
			scenes[index].build();
			foreach (var b in Behaviours()) Call(b, "Awake");
			foreach (var b in Behaviours()) Call(b, "Start");
		}

		public static List<MonoBehaviour> Behaviours() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList(); }

		/// <summary>Calls the named method, private or public, as Unity does; an exception is printed and play goes on.</summary>
		public static void Call(object target, string method, params object[] args)
		{
			try { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}

		public static void Press(KeyCode key) { Input.down.Add(key); }

		public static void Trigger(GameObject trigger, Collider other)
		{
			foreach (var b in trigger.GetComponents<MonoBehaviour>()) Call(b, "OnTriggerEnter", other);
		}

		/// <summary>Runs one frame: Update, due Invokes, then what was destroyed or loaded. Says whether a scene was loaded.</summary>
		public static bool Frame()
		{
			clock += Time.deltaTime;
			foreach (var b in Behaviours())
				if (b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var due in invokes.Where(i => i.at <= clock).ToList())
			{
				invokes.Remove(due);
				if (objects.Contains(due.behaviour.gameObject)) Call(due.behaviour, due.method);
			}
			foreach (var gone in destroyed.OfType<GameObject>())
			{
				gone.transform.parent = null;
				objects.RemoveAll(o => Within(o.transform, gone.transform));
			}
			destroyed.Clear();
			Input.down.Clear();
			if (pending is not int next) return false;
			pending = null;
			if (next < 0 || next >= scenes.Length)
			{
				Debug.Log("Scene couldn't be loaded: it is not in the build");
				return false;
			}
			Load(next);
			return true;
		}

		static bool Within(Transform t, Transform root) { return t != null && (t == root || Within(t.parent, root)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.UI.Extensions { }

namespace UnityEngine.Advertisements { }

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}

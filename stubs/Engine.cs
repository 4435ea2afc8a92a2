// Stand-in for the Unity engine (namespace UnityEngine): only the types and members that the
// game's scripts call, doing their plain work, and PlayerLoop, a small player loop for the start
// and the tests. Nothing is rendered, played or read from a device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a - b).sqrMagnitude);
	}

	/// <summary>Only handed from one transform to another here; nothing turns by it.</summary>
	public struct Quaternion { }
	public struct Color { }
	public struct Plane { }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity, Rad2Deg = (float)(180 / Math.PI), Deg2Rad = (float)(Math.PI / 180);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>The int form leaves max out.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Screen
	{
		/// <summary>As in the engine, a component's constructor and field initializers may not read the width.</summary>
		internal static bool building;
		public static int width => building ? throw new InvalidOperationException("get_width is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.") : 1920;
		public static int height => 1080;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The keys (KeyCode names or letters) and touches of the next frame, filled by the start.</summary>
		public static List<string> keys = new List<string>();
		public static List<Touch> touches = new List<Touch>();
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
		public static bool GetKeyDown(string name) => keys.Exists(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> all = new SortedDictionary<string, int>();
		public static int GetInt(string key) => all.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => all[key] = value;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>The level is loaded at the end of the frame.</summary>
		public static AsyncOperation LoadLevelAsync(int index) => PlayerLoop.loading = new AsyncOperation { level = index };
		public static void Quit() => PlayerLoop.quit = true;
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
	}

	public static class Resources
	{
		/// <summary>The game's art is not here: each resource loads as a blank texture of that name.</summary>
		public static Object Load(string path) => new Texture { name = path };
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame, in order; nothing is rendered.</summary>
		public static List<(Texture texture, Rect rect)> drawn = new List<(Texture, Rect)>();
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((image, position));
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add((obj, Time.time + t));
		/// <summary>A new object with the original's name at that place; the game clones only effects, so no component is copied.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	/// <summary>Art and sound carry only a name here.</summary>
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();

		/// <summary>The new object joins the loaded level.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject => this;
		public void SetActive(bool value) => activeSelf = value;

		public Component AddComponent(Type type)
		{
			Component component;
			Screen.building = true;
			try { component = (Component)Activator.CreateInstance(type); }
			finally { Screen.building = false; }
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SendMessage(string methodName, object value)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				PlayerLoop.Call(behaviour, methodName, value);
		}

		/// <summary>The look-ups see only the loaded level's active objects.</summary>
		public static GameObject Find(string name) => PlayerLoop.objects.Find(g => g.activeSelf && g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
	}

	public class Rigidbody : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Animator : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		/// <summary>Each clip played, in order; no sound is made.</summary>
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		/// <summary>A plain pinhole projection along the world's z axis; the camera's turn is not applied.</summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 d = point - transform.position;
			float focal = Screen.height / 2 / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2 + d.x * focal / d.z, Screen.height / 2 + d.y * focal / d.z, d.z);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>Writes to standard error, the player's log.</summary>
		public static void print(object message) => Console.Error.WriteLine(message);
		/// <summary>Runs the method after that many seconds of scaled time, unless the object is destroyed first.</summary>
		public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));
		/// <summary>Runs up to the first yield now, then one step a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				PlayerLoop.coroutines.Add((this, routine));
		}
	}

	/// <summary>
	/// Stands in for Unity's player loop: the start registers how each level is built, loads one, and
	/// runs frames, 60 a second. The keys and touches in Input last one frame.
	/// </summary>
	public static class PlayerLoop
	{
		public static Action<int> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static List<(Object target, float time)> destroys = new List<(Object, float)>();
		internal static AsyncOperation loading;

		/// <summary>The old level's objects go; statics and PlayerPrefs stay.</summary>
		public static void Load(int level)
		{
			objects.ToList().ForEach(Kill);
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			loading = null;
			Application.loadedLevel = level;
			build(level);
		}

		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			foreach (var b in Running())
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in Running())
				Call(b, "Update");
			foreach (var i in invokes.ToList())
				if (i.time <= Time.time) { invokes.Remove(i); if (!i.target.destroyed) Call(i.target, i.method); }
			foreach (var c in coroutines.ToList())
				if (c.owner.destroyed || !c.routine.MoveNext()) coroutines.Remove(c);
			foreach (var d in destroys.ToList())
				if (d.time <= Time.time) { destroys.Remove(d); Kill(d.target); }
			GUI.drawn.Clear();
			foreach (var b in Running())
				Call(b, "OnGUI");
			Input.keys.Clear();
			Input.touches.Clear();
			if (loading != null) { loading.progress = 1; Load(loading.level); }
		}

		/// <summary>The scripts of active objects that are enabled and not destroyed.</summary>
		static IEnumerable<MonoBehaviour> Running() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>())
			.Where(b => !b.destroyed && b.enabled && b.gameObject.activeSelf);

		internal static void Call(MonoBehaviour b, string method, params object[] args) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

		static void Kill(Object target)
		{
			target.destroyed = true;
			if (target is GameObject g) { objects.Remove(g); g.components.ForEach(c => c.destroyed = true); }
		}
	}
}

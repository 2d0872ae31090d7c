// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): only the members that the
// game's scripts and its host call. It renders nothing; Engine runs the frames that Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The player loop for the host: Begin registers the build list and loads scene 0, Step runs one frame.
	/// </summary>
	public static class Engine
	{
		static (string name, Action build)[] buildList = new (string, Action)[0];
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(Object owner, float due, Action action, string method)> timers = new List<(Object, float, Action, string)>();
		static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static bool building;
		internal static int pendingLoad = -1, frame;
		internal static float time;
		public static bool HasQuit { get; internal set; }

		public static void Begin(params (string name, Action build)[] scenes)
		{
			foreach (var o in objects.ToArray()) o.Kill();
			timers.Clear(); routines.Clear(); loads.Clear();
			pendingLoad = -1; time = 0; HasQuit = false; Time.timeScale = 1;
			buildList = scenes;
			Load(0);
		}

		internal static int IndexOf(string name)
		{
			int i = Array.FindIndex(buildList, s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return i;
		}

		static void Load(int index)
		{
			foreach (var o in objects.ToArray())
				if (o.transform.parent == null && !o.kept) o.Kill();
			Application.loadedLevel = index;
			SceneManager.active = new Scene { name = buildList[index].name };
			building = true;
			buildList[index].build();
			building = false;
			foreach (var o in objects.ToArray()) o.Wake();
		}

		internal static void After(float delay, Object owner, Action action, string method = null) => timers.Add((owner, time + delay, action, method));
		internal static bool Pending(Object owner, string method) => timers.Exists(t => t.owner == owner && t.method == method);

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, frame));
		}

		static IEnumerable<MonoBehaviour> Live() => objects.ToArray().Where(o => o.activeInHierarchy && o)
			.SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

		public static void Step(float seconds)
		{
			if (pendingLoad >= 0) { int next = pendingLoad; pendingLoad = -1; Load(next); }
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in Live().Where(b => !b.started && b)) { b.started = true; b.Send("Start"); }
			foreach (var b in Live().Where(b => b.started && b)) b.Send("Update");
			foreach (var r in routines.ToArray())
			{
				// Only an unfinished AsyncOperation holds a routine back here; every other yielded
				// value resumes it the next frame, whereas Unity also waits on yield instructions
				// such as WaitForSeconds.
				if (r.frame == frame || r.routine.Current is AsyncOperation op && !op.isDone) continue;
				if (!r.owner || !r.routine.MoveNext()) routines.Remove(r);
			}
			foreach (var b in Live().Where(b => b.started && b)) b.Send("LateUpdate");
			foreach (var t in timers.ToArray().Where(t => t.due <= time))
			{
				timers.Remove(t);
				if (t.owner) t.action();
			}
			foreach (var op in loads.ToArray())
			{
				// Progress here climbs 0.15 per second of step time up to 0.9, about six seconds,
				// rather than following real loading as in Unity; the scene activates on the first
				// frame after that while allowSceneActivation is set.
				if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + seconds * 0.15f);
				else if (op.allowSceneActivation)
				{
					loads.Remove(op);
					op.progress = 1; op.isDone = true;
					Load(op.scene);
				}
			}
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Destruction here is immediate, or comes after t seconds of game time, whereas Unity
		/// defers it to the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (!obj) return;
			if (t > 0) { Engine.After(t, obj, () => Destroy(obj)); return; }
			if (obj is GameObject go) go.Kill();
			else obj.destroyed = true;
		}

		/// <summary>
		/// Copies only the name, tag, active state, position and rotation; unlike Unity, it clones
		/// no components or children.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Matches the exact name only; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value && !Engine.building) Wake();
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (!Engine.building) Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => activeInHierarchy
			? components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray()
			: new T[0];

		/// <summary>Calls the named method, private or not, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no behaviour has is skipped silently here, while Unity's SendMessage
			// by default logs an error when nothing receives it.
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName, value);
		}

		/// <summary>Awakes, once, the behaviours of this object and its children that are active in the hierarchy.</summary>
		internal void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
			{
				b.awoken = true;
				b.Send("Awake");
			}
			foreach (var child in transform.children.ToArray()) child.gameObject.Wake();
		}

		internal void Kill()
		{
			if (destroyed) return;
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
			transform.SetParent(null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>Bottom left, top left, top right, bottom right, around the pivot.</summary>
		public void GetLocalCorners(Vector3[] corners)
		{
			float x0 = -pivot.x * sizeDelta.x, y0 = -pivot.y * sizeDelta.y, x1 = x0 + sizeDelta.x, y1 = y0 + sizeDelta.y;
			corners[0] = new Vector3(x0, y0, 0);
			corners[1] = new Vector3(x0, y1, 0);
			corners[2] = new Vector3(x1, y1, 0);
			corners[3] = new Vector3(x1, y0, 0);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal void Send(string methodName, object value = null)
		{
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void Invoke(string methodName, float time) => Engine.After(time, this, () => Send(methodName), methodName);

		public bool IsInvoking(string methodName) => Engine.Pending(this, methodName);

		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}

	public class ScriptableObject : Object { }

	public class AsyncOperation
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
		public static AsyncOperation LoadLevelAsync(string name) => SceneManager.LoadSceneAsync(name);
		/// <summary>
		/// Logs the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.HasQuit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which stores them on disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Plays nothing; isPlaying stays true for the clip's length of game time.</summary>
	public class AudioSource : Component
	{
		float until;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying => Engine.time < until;
		public void Play() => until = Engine.time + clip.length;
		public void PlayOneShot(AudioClip oneShot) => until = Engine.time + oneShot.length;
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material { get; } = new Material();
	}

	public class Collider : Component { }

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
	}

	public static class SceneManager
	{
		internal static Scene active;
		public static Scene GetActiveScene() => active;

		/// <summary>Takes effect at the next frame; an unknown name logs an error and loads nothing.</summary>
		public static void LoadScene(string sceneName)
		{
			int i = Engine.IndexOf(sceneName);
			if (i >= 0) Engine.pendingLoad = i;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			int i = Engine.IndexOf(sceneName);
			if (i < 0) return null;
			var op = new AsyncOperation { scene = i };
			Engine.loads.Add(op);
			return op;
		}
	}
}

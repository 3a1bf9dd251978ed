// Stand-in for the Unity player: the host's entry points (frames, keys, IMGUI clicks, reset) and
// the life cycle of scenes and behaviours, plus the engine's static services (time, input,
// screen, application, random, logging, saved preferences, JSON, resources, scene manager).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool loading;

		internal static int FrameCount { get; private set; }
		public static bool QuitAsked { get; internal set; }

		/// <summary>Takes every object out of play and puts the engine's state back as at startup.</summary>
		public static void Reset()
		{
			foreach (Transform t in roots.ToArray()) Destroy(t.gameObject);
			SceneManager.Reset();
			Time.timeScale = 1;
			Time.Advance(0, true);
			Input.held.Clear();
			GUI.drawn.Clear();
			GUI.clicks.Clear();
			GUI.slider = null;
			PlayerPrefs.store = null;
			Screen.width = 1920;
			Screen.height = 1080;
			Application.targetFrameRate = -1;
			AudioListener.volume = 1;
			FrameCount = 0;
			QuitAsked = false;
		}

		/// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		public static void Press(KeyCode key)
		{
			if (!Input.held.ContainsKey(key)) Input.held[key] = FrameCount + 1;
		}

		public static void Release(KeyCode key) { Input.held.Remove(key); }

		/// <summary>Clicks the IMGUI button with this text in the next OnGUI.</summary>
		public static void Click(string buttonText) { GUI.clicks.Add(buttonText); }

		/// <summary>Drags the IMGUI slider to this value in the next OnGUI.</summary>
		public static void Slide(float value) { GUI.slider = value; }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame(float seconds = 1 / 60f)
		{
			FrameCount++;
			Time.Advance(seconds, false);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			// FixedUpdate runs exactly once per frame here, whatever seconds is. Unity runs it as
			// many times as fixedDeltaTime fits into the elapsed time, which can be zero times or
			// several.
			Each("FixedUpdate");
			Each("Update");
			foreach (Component c in Live().SelectMany(g => g.components).ToList())
			{
				if (c is Animator a && a.enabled) a.Advance(Time.deltaTime);
				if (c is AudioSource s && s.enabled) s.Advance(seconds);
			}
			GUI.drawn.Clear();
			Each("OnGUI");
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Runs(b)) Call(b, message);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy); }

		internal static void Join(GameObject g)
		{
			objects.Add(g);
			roots.Add(g.transform);
		}

		/// <summary>Calls a message method, whatever its access; an exception in it is logged, as the engine does.</summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			MethodInfo m;
			var key = (c.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b && !loading && b.gameObject.inScene && b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			Refresh(b);
		}

		internal static void Refresh(MonoBehaviour b)
		{
			if (!b.awoken) return;
			bool on = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
			if (on == b.onEnabled) return;
			b.onEnabled = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void Activate(GameObject g)
		{
			if (loading || !g.inScene || !g.activeInHierarchy) return;
			foreach (GameObject o in g.Tree(true).ToList())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Wake(b);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (GameObject o in g.Tree(false).ToList())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Refresh(b);
		}

		/// <summary>
		/// Destruction happens at once, inside the call, and OnDisable and OnDestroy run before it
		/// returns. In Unity, Destroy takes effect only after the current Update loop.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				if (g.destroyed) return;
				List<GameObject> tree = g.Tree(false).ToList();
				foreach (GameObject x in tree) x.destroyed = true;
				List<Component> parts = tree.SelectMany(x => x.components).ToList();
				parts.ForEach(Retire);
				foreach (Component c in parts) c.destroyed = true;
				foreach (GameObject x in tree) objects.Remove(x);
				g.transform.Siblings().Remove(g.transform);
			}
			else if (o is Component c && !c.destroyed)
			{
				Retire(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		static void Retire(Component c)
		{
			if (!(c is MonoBehaviour b) || !b.awoken) return;
			if (b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable");
			}
			Call(b, "OnDestroy");
		}

		internal static void Load(string name)
		{
			foreach (Transform t in roots.ToArray())
				if (!t.gameObject.kept) Destroy(t.gameObject);
			int kept = objects.Count;
			SceneManager.active = new Scene { name = name };
			loading = true;
			try
			{
				SceneManager.Loaded();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject g in objects.Skip(kept).ToList()) Activate(g);
		}

		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			Activate(copy);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			if (parent != null) g.transform.SetParent(parent);
			var from = (RectTransform)source.transform;
			var to = (RectTransform)g.transform;
			to.localPosition = from.localPosition;
			to.rotation = from.rotation;
			to.localScale = from.localScale;
			to.sizeDelta = from.sizeDelta;
			map[source] = g;
			map[from] = to;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(g);
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray()) Clone(child.gameObject, to, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Object o && map.ContainsKey(o)) value = map[o];
					f.SetValue(to, value);
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }

		internal static void Advance(float seconds, bool restart)
		{
			deltaTime = seconds * timeScale;
			time = restart ? 0 : time + deltaTime;
		}
	}

	public enum KeyCode { Space, Escape, UpArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>Keys come from the host; there are no touches or mouse buttons here.</summary>
	public static class Input
	{
		internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out int frame) && frame == Engine.FrameCount; }

		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "egg-standin");

		public static int targetFrameRate = -1;
		public static bool isShowingSplashScreen { get { return false; } }

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			// Unity's persistentDataPath is read-only; here the host can set it, and the getter
			// creates the folder.
			set { dataPath = value; }
		}

		/// <summary>The game assembly's version, from its build file.</summary>
		public static string version
		{
			get
			{
				Assembly game = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "Assembly-CSharp");
				return game.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0];
			}
		}

		public static void Quit() { Engine.QuitAsked = true; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// NextDouble is always below 1, so max itself is never returned, whereas Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>Preferences kept in a file in persistentDataPath, read back on first use.</summary>
	public static class PlayerPrefs
	{
		internal class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
		}

		internal static Store store;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Values
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values.ints[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return Values.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { Values.floats[key] = value; }

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		/// <summary>
		/// The file is written only by Save or DeleteAll; unlike Unity, nothing writes it when the
		/// application quits.
		/// </summary>
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, options)); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// This uses System.Text.Json, which also writes public properties, whereas Unity's
		/// JsonUtility serializes only fields.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

		public static T FromJson<T>(string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException(e.Message, e);
			}
		}
	}

	/// <summary>Loads the placeholder files under Resources/ in the build output.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = Path.GetFileName(path);
			if (o is AudioClip clip)
			{
				byte[] wav = File.ReadAllBytes(file);
				clip.length = (wav.Length - 44f) / BitConverter.ToInt32(wav, 28);
			}
			return o;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static Scene active;

		public static int sceneCountInBuildSettings { get; set; }
		public static event UnityAction<Scene> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		/// <summary>
		/// The scene loads within this call, unlike Unity, where LoadScene completes in the next
		/// frame.
		/// </summary>
		public static void LoadScene(string sceneName) { Engine.Load(sceneName); }

		internal static void Loaded() { sceneLoaded?.Invoke(active); }

		internal static void Reset()
		{
			sceneLoaded = null;
			active = new Scene();
			sceneCountInBuildSettings = 0;
		}
	}
}

// Stand-in for the Unity player (Engine: frames, scene loading, Destroy and Instantiate at work) and for
// UnityEngine's Time, Application, Resources and Debug.
// Host-side: Engine.Reset, RegisterScene, LoadScene, frameTime, Step, Run, Objects, Log, Errors, quit,
// Engine.Prefab(go) (marks go as a prefab asset: out of the scene, kept across loads, copied active by
// Instantiate; mark it before adding components outside a scene builder) and Resources.Register(path, prefab).
// While a scene builder runs, Awake/OnEnable wait until it returns, as the fields of a scene file are set first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// This is always Android here, while Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// This only sets the flag that stops Run, and no OnApplicationQuit message is sent, unlike
		/// Unity.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources
	{
		internal static readonly List<KeyValuePair<string, GameObject>> prefabs = new List<KeyValuePair<string, GameObject>>();
		public static void Register(string path, GameObject prefab)
		{
			Engine.Prefab(prefab);
			prefabs.RemoveAll(p => p.Key == path && p.Value.name == prefab.name);
			prefabs.Add(new KeyValuePair<string, GameObject>(path, prefab));
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			return prefabs.Where(p => (p.Key == path || p.Key.StartsWith(path + "/")) && systemTypeInstance.IsInstanceOfType(p.Value)).Select(p => (Object)p.Value).ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
		/// <summary>
		/// This draws nothing, while Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> order = new List<string>();
		internal static string pendingLoad;
		internal static bool building;
		internal static int frame;
		static double time, real, sinceLoad;

		public static float frameTime = 1f / 30f;
		public static bool quit;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Errors = new List<Exception>();
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.transform.Root().gameObject.prefab).ToArray(); } }

		static Engine() { Reset(); }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) order.Add(name);
			scenes[name] = build;
		}
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		internal static void Write(string line)
		{
			Log.Add(line);
		}
		internal static void Exception(Exception e)
		{
			Errors.Add(e);
			Log.Add("Exception: " + e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g, false);
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			Collider.pairs.Clear();
			Resources.prefabs.Clear();
			Log.Clear();
			Errors.Clear();
			pendingLoad = null;
			quit = false;
			frame = 0;
			time = real = sinceLoad = 0;
			Time.timeScale = 1;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			SetTimes();
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
		static void SetTimes()
		{
			Time.time = (float)time;
			Time.realtimeSinceStartup = (float)real;
			Time.timeSinceLevelLoad = (float)sinceLoad;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)(seconds * 30); i > 0 && !quit; i--) Step();
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}
		static bool Ok(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		public static void Step()
		{
			frame++;
			Time.unscaledDeltaTime = frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			sinceLoad += Time.deltaTime;
			// Real time advances by frameTime per step, not by the wall clock as in Unity, so
			// realtimeSinceStartup is the number of steps times frameTime.
			real += frameTime;
			SetTimes();
			foreach (MonoBehaviour b in Live())
			{
				if (b.started || !Ok(b)) continue;
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in Live())
				if (b.started && Ok(b)) b.Call("Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.Ready()) c.Advance();
			routines.RemoveAll(c => c.done);
			foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToArray())
			{
				invokes.Remove(p);
				if (p.owner && !p.owner.Call(p.method)) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
			foreach (Animation a in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Animation>()).ToList())
				if (a.enabled && !a.destroyed) a.Tick(Time.deltaTime);
			foreach (MonoBehaviour b in Live())
				if (b.started && Ok(b)) b.Call("LateUpdate");
			// Trigger and collision messages come after LateUpdate, and FixedUpdate is never
			// called, while Unity runs FixedUpdate and the physics messages in its fixed step
			// before Update.
			Collider.Step();
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadScene(name);
			}
			Input.EndFrame();
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep && !g.prefab).ToArray()) DestroyNow(g);
			bool first = Application.loadedLevelName == "";
			Application.loadedLevelName = name;
			Application.loadedLevel = order.IndexOf(name);
			sinceLoad = 0;
			SetTimes();
			building = true;
			try { build(); }
			catch (Exception e) { Exception(e); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray())
						if (!b.awoken) b.Wake();
			// As in Unity, the first scene the player starts with gets no OnLevelWasLoaded.
			if (!first)
				foreach (GameObject g in objects.ToArray()) g.Send("OnLevelWasLoaded", Application.loadedLevel);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				if (g.activeInHierarchy) g.Activation(false);
				Kill(g, true);
				g.transform.SetParent(null);
			}
			else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
			else if (c != null)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken)
				{
					if (b.enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
					b.Call("OnDestroy");
					b.StopAllCoroutines();
				}
				c.destroyed = true;
				c.gameObject.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Kill(GameObject g, bool messages)
		{
			if (g.destroyed) return;
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject, messages);
			foreach (Component c in g.comps)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && messages && b.awoken) b.Call("OnDestroy");
				if (b != null) b.StopAllCoroutines();
				c.destroyed = true;
			}
			g.destroyed = true;
			objects.Remove(g);
		}

		// Instantiate: copies the hierarchy and its components; references into the copied hierarchy (also in
		// arrays and lists) are pointed at the copies.
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(src, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (Object o in map.Values)
			{
				Component c = o as Component;
				if (c == null || c is Transform) continue;
				foreach (FieldInfo f in Fields(c.GetType()))
				{
					object v = f.GetValue(c), n = Remap(v, map);
					if (!ReferenceEquals(v, n)) f.SetValue(c, n);
				}
				c.Cloned();
			}
			if (!building && copy.activeInHierarchy) copy.Activation(true);
			return map[original];
		}
		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, isStatic = src.isStatic, self = src.self };
			Transform st = src.transform, t = g.transform;
			map[src] = g;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.comps.Skip(1))
			{
				// MemberwiseClone copies every field, private and non-serialized ones too, and
				// leaves nested plain objects shared by the original and the copy, while Unity's
				// Instantiate copies only serialized fields and duplicates nested serializable
				// objects.
				Component k = (Component)memberwiseClone.Invoke(c, null);
				k.go = g;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform child in st.children) Copy(child.gameObject, map).transform.SetParent(t);
			return g;
		}
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			if (fields.TryGetValue(type, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fields[type] = l.ToArray();
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, r;
			if (o != null) return map.TryGetValue(o, out r) ? r : v;
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}
}

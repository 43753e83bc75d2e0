// Stand-in for the Unity 4 engine (UnityEngine): the frame loop, scene loading, Time, Application,
// Resources and PlayerPrefs. `Host` is not a Unity type: it is the side the host program (example/)
// drives, building scenes, running frames and printing what the engine would show or log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static TextWriter Out = Console.Out;
		/// <summary>Builds the named scene's objects; set by the host program.</summary>
		public static Action<string> SceneBuilder;
		public static bool quitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool building;
		static string pendingLevel;

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		public static void Print(string line) { Out.WriteLine(line); }
		public static void Register(string resourcePath, Object o) { resources[resourcePath] = o; }
		internal static Object Resource(string path) { return resources.TryGetValue(path, out Object o) ? o : null; }

		public static void Prefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
		}

		/// <summary>Destroys the current scene and builds the named one, then wakes its objects.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			Application.loadedLevelName = name;
			Print("scene: " + name);
			building = true;
			try { SceneBuilder(name); }
			finally { building = false; }
			foreach (GameObject go in objects.ToList()) WakeHierarchy(go);
		}
		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Runs one frame: Start, FixedUpdate, Update, timers and coroutines, built-in
		/// components and physics, LateUpdate, then destruction and scene loading.</summary>
		public static void Step()
		{
			foreach (MonoBehaviour b in Live()) if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame, just before Update, whereas Unity runs it
			// on its own fixed timestep (0.02 s by default), zero or several times in a frame.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Live()) if (b.started && Live(b)) Call(b, message);
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || !Due(i.due)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
				Call(i.owner, i.method);
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (coroutines.Contains(co) && Time.frameCount >= co.resumeFrame && Due(co.resumeAt) && (co.waitingOn == null || co.waitingOn.done)) Resume(co);
			}
			foreach (GameObject go in objects.ToList())
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
			Physics.Step();
			foreach (MonoBehaviour b in Live()) if (b.started && Live(b)) Call(b, "LateUpdate");
			foreach (var d in destroyQueue.ToList())
			{
				if (!Due(d.at)) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			Time.Advance();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		/// <summary>Whether a time is reached; a fixed frame's sum of sixtieths may fall a hair short.</summary>
		static bool Due(float at) { return Time.time >= at - 0.0001f; }

		static HashSet<Object> dying = new HashSet<Object>();
		static List<MonoBehaviour> Live()
		{
			dying = new HashSet<Object>(destroyQueue.Where(d => Due(d.at)).Select(d => d.obj));
			return objects.Where(go => go && go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}
		static bool Live(MonoBehaviour b)
		{
			return b && b.enabled && b.awoken && b.gameObject.activeInHierarchy && !dying.Contains(b.gameObject) && !dying.Contains(b);
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b && b.enabled) Call(b, "OnEnable");
			}
		}
		internal static void WakeHierarchy(GameObject go)
		{
			if (building || go.isPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) Wake(c);
			foreach (Transform child in go.transform) WakeHierarchy(child.gameObject);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
				go.destroyed = true;
				return;
			}
			if (obj is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
			obj.destroyed = true;
			coroutines.RemoveAll(co => co.owner == obj);
			invokes.RemoveAll(i => i.owner == obj);
		}

		internal static void Resume(Coroutine co)
		{
			try
			{
				if (co.owner && co.routine != null && co.routine.MoveNext())
				{
					object y = co.routine.Current;
					co.waitingOn = y as Coroutine;
					co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
					co.resumeFrame = Time.frameCount + 1;
					return;
				}
			}
			catch (Exception e) { Error(e, co.owner); }
			co.done = true;
			coroutines.Remove(co);
		}

		/// <summary>Calls the method on every MonoBehaviour of the object that has it; false when none has.</summary>
		public static bool Notify(GameObject go, string method, params object[] args)
		{
			bool received = false;
			if (!go || !go.activeInHierarchy) return false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (Find(b.GetType(), method, args.Length) == null) continue;
				received = true;
				Call(b, method, args);
			}
			return received;
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo Find(Type type, string method, int args)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (methods.TryGetValue((type, method, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				var m = t.GetMethods(all | BindingFlags.DeclaredOnly).Where(x => x.Name == method).ToList();
				found = m.FirstOrDefault(x => x.GetParameters().Length == args) ?? m.FirstOrDefault(x => x.GetParameters().Length == 0);
			}
			return methods[(type, method, args)] = found;
		}

		internal static object Call(MonoBehaviour b, string method, params object[] args) { return Call(true, b, method, args); }
		internal static object Call(bool startRoutine, MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), method, args.Length);
			if (m == null) return null;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (startRoutine && result is IEnumerator routine) b.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e) { Error(e.InnerException, b); }
			return null;
		}

		static void Error(Exception e, Object where)
		{
			Print("error: " + e.GetType().Name + ": " + e.Message + " (" + (where ? where.name : "?") + ")\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static bool PathMatches(Transform t, string path)
		{
			string[] parts = path.Split('/');
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
			{
				if (t == null || t.gameObject.name != parts[i]) return false;
			}
			return path.StartsWith("/") ? t == null : true;
		}

		/// <summary>Copies a GameObject, its children and its components' fields; references into the
		/// copied tree are pointed at the copies.</summary>
		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			WakeHierarchy(copy);
			return copy;
		}
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			go.activeSelf = source.activeSelf;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
		/// <summary>
		/// Copies every non-readonly instance field, private and non-serialized ones too, whereas
		/// Unity's Instantiate copies only serialized fields and leaves the others at their initial
		/// values.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Resets the saved values and reads them from the given file.</summary>
		public static void LoadPrefs(string path) { PlayerPrefs.Load(path); }
		/// <summary>A fresh start of the game: the clock from zero, as at the program's start.</summary>
		public static void ResetClock() { Time.Reset(); }
	}

	public static class Time
	{
		internal const float frame = 1f / 60f;
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Each frame lasts a fixed sixtieth of a second times timeScale, where Unity measures the
		/// real time each frame took; with timeScale 1, sixty steps add one second to time.
		/// </summary>
		public static float deltaTime { get { return frame * timeScale; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Reset() { time = 0; }
		internal static void Advance()
		{
			time += deltaTime;
			frameCount++;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static void Quit() { Host.quitRequested = true; PlayerPrefs.Save(); Host.Print("quit"); }
		/// <summary>
		/// Only prints the address; no browser opens, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("open URL: " + url); }
	}

	public static class Resources
	{
		/// <summary>
		/// Finds only objects the host registered under that exact path, not assets in Resources
		/// folders; any other path gives null, as a missing asset does in Unity.
		/// </summary>
		public static Object Load(string path) { return Host.Resource(path); }
		/// <summary>
		/// Nothing is unloaded; a coroutine that yields this operation resumes on the next frame,
		/// as for any value other than WaitForSeconds or Coroutine, where Unity waits for the
		/// unloading to end.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		static Dictionary<string, object> Values
		{
			get
			{
				// Prefs live in a tab-separated text file, named by the PLAYERPREFS environment
				// variable or else playerprefs.txt, instead of Unity's per-platform store; it is
				// read on first use.
				if (values == null) Load(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
				return values;
			}
		}
		internal static void Load(string file)
		{
			path = file;
			values = new Dictionary<string, object>();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = string.Join("\t", p.Skip(2));
				values[p[0]] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v.Replace("\\n", "\n");
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save()
		{
			if (values == null) return;
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ (p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString().Replace("\n", "\\n"))));
		}
	}
}

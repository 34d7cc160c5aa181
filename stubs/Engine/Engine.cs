// Stand-in for the Unity engine (the host): the player loop — scenes, script messages, coroutines, Invoke, Destroy.
// The host program fills Scenes and Prefab and drives Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> waiting;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		public static Func<string, GameObject> Prefab = path => null;
		public static string DataFolder = ".", AssetsFolder = "src/Assets", ServerAddress = "http://127.0.0.1:8765";
		public static string SceneName = "";
		public static int FrameCount;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static List<MonoBehaviour> pendingAwake;
		static string sceneToLoad;
		static AsyncOperation sceneOp;
		internal static bool buildingAsset;
		static float fixedAccum;

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		// Builds objects as a prefab asset: not in the scene, no messages until instantiated.
		public static GameObject Asset(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject go) && go) return go;
			buildingAsset = true;
			try { go = Prefab(path); }
			finally { buildingAsset = false; }
			if (go != null) prefabs[path] = go;
			return go;
		}

		public static GameObject[] Roots() { return objects.Where(g => !g.destroyed && !g.isAsset && g.transform.parent == null && g.active).ToArray(); }

		public static IEnumerable<MonoBehaviour> Behaviours(bool live)
		{
			return objects.ToArray().Where(g => !g.destroyed && !g.isAsset && (!live || g.activeInHierarchy))
				.SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => b && (!live || b.enabled && b.awoken)).ToArray());
		}

		// Components added while a scene or a clone is built wait until it is whole, as Unity's deserialisation does.
		public static void Build(Action build)
		{
			List<MonoBehaviour> outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			try { build(); }
			finally
			{
				List<MonoBehaviour> list = pendingAwake;
				pendingAwake = outer;
				foreach (MonoBehaviour b in list) Wake(b);
			}
		}
		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.isAsset) return;
			if (pendingAwake != null) pendingAwake.Add(b); else Wake(b);
		}
		static void Wake(MonoBehaviour b)
		{
			if (!b || b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled) Call(b, "OnEnable", null);
		}
		internal static void ActiveChanged(GameObject go)
		{
			bool on = go.activeInHierarchy;
			foreach (GameObject g in go.Tree(true).ToArray())
			{
				if (g != go && !g.active) continue;
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				{
					if (on && !b.awoken) { if (pendingAwake == null) Wake(b); else pendingAwake.Add(b); }
					else if (b.awoken && b.enabled) Call(b, on ? "OnEnable" : "OnDisable", null);
					if (!on) coroutines.RemoveAll(c => c.owner == b);
				}
			}
		}
		internal static void EnabledChanged(MonoBehaviour b, bool on)
		{
			if (!b.awoken) { if (on) Wake(b); return; }
			Call(b, on ? "OnEnable" : "OnDisable", null);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type s = t; m == null && s != null && s != typeof(MonoBehaviour); s = s.BaseType)
					m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}
		// Calls a script's message by name; an IEnumerator result runs as a coroutine, as Unity does.
		internal static object Invoke(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object arg = value;
			if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) arg = Convert.ChangeType(value, ps[0].ParameterType);
			if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
			return m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
		}
		internal static void Call(MonoBehaviour b, string name, object value)
		{
			try
			{
				object r = Invoke(b, name, value);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, name);
			}
			catch (Exception e) { Report(e); }
		}
		public static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("Exception: " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, method = method };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			while (!c.done && (c.waiting == null || c.waiting()))
			{
				c.waiting = null;
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); more = false; c.stack.Clear(); }
				if (!more)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds) { float until = Time.time + ((WaitForSeconds)y).seconds; int f = FrameCount; c.waiting = () => FrameCount > f && Time.time >= until; }
				else if (y is WWW) { WWW w = (WWW)y; c.waiting = () => w.isDone; }
				else if (y is AsyncOperation) { AsyncOperation o = (AsyncOperation)y; c.waiting = () => o.isDone; }
				else if (y is Coroutine) { Coroutine o = (Coroutine)y; c.waiting = () => o.done; }
				else if (y is IEnumerator) c.stack.Push((IEnumerator)y);
				else { int f = FrameCount; c.waiting = () => FrameCount > f; }
			}
		}

		internal static void Destroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		static void Remove(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) { if (c.gameObject.activeInHierarchy && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, "OnDisable", null); Call((MonoBehaviour)c, "OnDestroy", null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(x => x.owner == c);
				invokes.RemoveAll(x => x.owner == c);
				return;
			}
			foreach (GameObject g in go.Tree(true).Reverse().ToArray())
			{
				foreach (Component c in g.components.ToArray()) Remove(c);
				g.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent?.children.Remove(go.transform);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Any other Object is handed back as it is, unlike Unity's Instantiate, which copies
			// it.
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				bool asset = buildingAsset;
				buildingAsset = false;
				copy = CloneTree(src, map);
				buildingAsset = asset;
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map.ToArray())
					if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			});
			return original is Component ? map[original] : copy;
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.parent = g.transform;
			foreach (Component c in g.components) Added(c);
			return g;
		}
		/// <summary>
		/// Every instance field is copied, private ones included, and collections other than arrays
		/// of Objects stay shared, unlike Unity, which copies serialized fields only and gives the
		/// clone its own lists.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "awoken" || f.Name == "started") continue;
					object v = f.GetValue(from);
					if (v is Object && map.TryGetValue((Object)v, out Object m)) v = m;
					else if (v is Array && v.GetType().GetElementType().IsSubclassOf(typeof(Object)))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out m)) a.SetValue(m, i);
						v = a;
					}
					f.SetValue(to, v);
				}
		}

		public static void LoadScene(string name) { sceneToLoad = name; }
		internal static AsyncOperation LoadSceneAsync(string name) { sceneToLoad = name; return sceneOp = new AsyncOperation(); }
		static void SwapScene()
		{
			string name = Scenes.Keys.FirstOrDefault(k => string.Equals(k, sceneToLoad, StringComparison.OrdinalIgnoreCase)) ?? sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.isAsset && !g.destroyed && g.transform.parent == null && !g.keep) Remove(g);
			doomed.Clear();
			SceneName = name;
			Time.levelStart = Time.time;
			Console.WriteLine("[scene] " + name);
			if (Scenes.TryGetValue(name, out Action build)) Build(build);
			else Console.WriteLine("[scene] no scene named " + name);
			foreach (MonoBehaviour b in Behaviours(true)) Call(b, "OnLevelWasLoaded", null);
			if (sceneOp != null) { sceneOp.isDone = true; sceneOp = null; }
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				if (b && b.enabled && b.gameObject.activeInHierarchy && b.started) Call(b, message, null);
		}

		// One frame of the player loop, in Unity's order.
		public static void Frame()
		{
			if (sceneToLoad != null) SwapScene();
			foreach (MonoBehaviour b in Behaviours(true))
				if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start", null); }
			float dt = Time.frameTime * Time.timeScale;
			fixedAccum += dt;
			Time.inFixed = true;
			// Fixed steps per frame have no cap such as Unity's maximum delta time, so a long
			// frame runs every step it owes.
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6f && dt > 0)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (Rigidbody r in objects.ToArray().Where(g => !g.isAsset && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
					r.Step(Time.fixedDeltaTime);
			}
			Time.inFixed = false;
			Time.time += dt;
			Time.unscaledTime += Time.frameTime;
			Time.deltaTime = dt;
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner && c.owner.gameObject.activeInHierarchy) Step(c);
			foreach (Invocation i in invokes.ToArray())
				if (Time.time >= i.at && invokes.Contains(i))
				{
					if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, Time.frameTime);
					if (i.owner) Call(i.owner, i.method, null);
				}
			Each("LateUpdate");
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value) { doomed.Remove(d); Remove(d.Key); }
			FrameCount++;
			Input.EndFrame();
			PlayerPrefs.Flush();
		}
	}
}

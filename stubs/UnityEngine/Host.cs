// Stand-in for the engine's player loop (stand-in only; the engine has no such class). It keeps
// the one scene, dispatches the engine's messages to scripts by name, runs coroutines, clones and
// destroys objects and loads levels. Scenes aren't written: Host.LevelLoader lays out a level's
// objects. Leaves out: rendering, audio output, the editor, asset loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly object NoArg = new object();
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static string pendingLevel;
		static readonly Dictionary<string, int> levelIndex = new Dictionary<string, int>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		/// Lays out the objects of the level just loaded; empty by default, as scenes aren't written.
		public static Action<string> LevelLoader = delegate { };
		/// What the scripts logged with print and Debug.Log, and the errors the engine would log.
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static int FrameCount { get; private set; }

		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects = new List<GameObject>();
			coroutines = new List<Coroutine>();
			doomed = new List<KeyValuePair<Object, float>>();
			pendingLevel = null;
			levelIndex.Clear();
			Logs.Clear();
			Errors.Clear();
			LevelLoader = delegate { };
			FrameCount = 0;
			Time.Reset();
			// Each test starts from the same random sequence, whatever ran before it.
			Random.InitState(0);
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Network.Reset();
			Mouse.Reset();
			Physics.Reset();
			Application.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			AudioListener.volume = 1f;
			QualitySettings.shadowDistance = 0f;
			QualitySettings.level = 0;
			Cursor.visible = true;
		}

		/// Takes an object out of the scene, as a prefab asset is: no messages, not found.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in AllTransforms(go)) t.gameObject.inScene = false;
			return go;
		}

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < frames; i++) Frame(dt);
		}

		public static void Frame(float dt = 1f / 60f)
		{
			FrameCount++;
			Time.Advance(dt);
			Input.BeginFrame();
			StartPending();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.BeginFixed();
				foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.EndFixed();
			}
			StartPending();
			foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "Update");
			RunCoroutines(false);
			foreach (MonoBehaviour mb in Scripts()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "LateUpdate");
			Mouse.Step();
			Network.Step();
			RunCoroutines(true);
			EndOfFrame();
		}

		// ---- the scene ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static List<GameObject> Live()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects) if (!go.destroyed && go.inScene) live.Add(go);
			return live;
		}

		internal static List<MonoBehaviour> Scripts() { return All<MonoBehaviour>(); }

		internal static List<T> All<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) list.Add((T)c);
			return list;
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.gameObject.name == parts[i];
				}
				if (ok && (!path.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		static IEnumerable<Transform> AllTransforms(GameObject go)
		{
			yield return go.transform;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (Transform t in AllTransforms(c.gameObject)) yield return t;
		}

		// ---- lifecycle ----

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour && c.go.inScene && c.go.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabledValue && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (!go.inScene) return;
			foreach (Transform t in AllTransforms(go))
				foreach (Component c in t.gameObject.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (nowActive && t.gameObject.activeInHierarchy) Wake(mb);
					else if (!nowActive)
					{
						if (mb.enabledValue && mb.awoken) Call(mb, "OnDisable");
						StopCoroutines(mb);
					}
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !b.go.inScene || !b.go.activeInHierarchy) return;
			if (!mb.awoken) { Wake(mb); return; }
			Call(mb, b.enabledValue ? "OnEnable" : "OnDisable");
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (mb.started || !mb.isActiveAndEnabled) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 2 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		/// Calls a message method by name; an IEnumerator result runs as a coroutine.
		/// Returns whether the script has a method of that name.
		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo pick = null;
			object[] args = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
				{ pick = m; args = new object[] { arg }; break; }
				if (ps.Length == 0 && (pick == null || !hasArg)) { pick = m; args = new object[0]; }
			}
			if (pick == null)
			{
				LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": " +
					(hasArg ? "its parameter doesn't take a " + (arg == null ? "null" : arg.GetType().Name) : "the function requires a parameter"));
				return true;
			}
			Invoke(mb, pick, args);
			return true;
		}

		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
		}

		/// direction 0: the object only (SendMessage); 1: it and its children (Broadcast); -1: it and its parents (Upwards).
		internal static void Send(GameObject go, string name, object arg, SendMessageOptions options, int direction)
		{
			bool hasArg = arg != NoArg;
			if (!hasArg) arg = null;
			List<GameObject> targets = new List<GameObject>();
			if (direction > 0) foreach (Transform t in AllTransforms(go)) targets.Add(t.gameObject);
			else if (direction < 0)
			{
				for (Transform t = go.transform; t != null; t = t.parent) targets.Add(t.gameObject);
			}
			else targets.Add(go);
			bool received = false;
			foreach (GameObject target in targets)
			{
				if (target.destroyed || !target.activeInHierarchy) continue;
				foreach (Component c in target.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Call((MonoBehaviour)c, name, arg, hasArg)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void LogError(string message) { Errors.Add(message); }
		internal static void LogException(Exception e) { Errors.Add(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner) co.done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.resumeFrame > FrameCount || co.resumeAt > Time.time + 1e-5f) continue;
				Coroutine inner = co.waitFor as Coroutine;
				if (inner != null && !inner.done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.endOfFrame = false;
			co.resumeAt = 0f;
			co.resumeFrame = FrameCount + 1;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				// This stub also treats a yielded typeof(WaitForEndOfFrame) as an end-of-frame
				// wait, unlike Unity, which gives a yielded Type no meaning and resumes the
				// coroutine on the next frame.
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame || (y as Type) == typeof(WaitForEndOfFrame)) { co.endOfFrame = true; co.resumeFrame = FrameCount; }
				else if (y is Coroutine) co.waitFor = y;
				return;
			}
			co.done = true;
		}

		// ---- cloning and destruction ----

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null)
			{
				// An asset that is not a GameObject or component comes back as a fresh instance
				// with default fields and only its name copied, unlike Unity's Instantiate, which
				// copies the original's data (a cloned Material keeps its texture and colour
				// there).
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject clone = CloneTree(source, null, map, made);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) ((Component)pair.Key).CopyTo((Component)pair.Value, map);
			clone.transform.localPos = position;
			clone.transform.localRot = rotation;
			foreach (GameObject go in made)
			{
				go.inScene = true;
				objects.Add(go);
			}
			foreach (GameObject go in made)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed) Wake((MonoBehaviour)c);
			return comp != null ? (Object)map[comp] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			made.Add(go);
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			if (parent != null)
			{
				go.transform.parentT = parent;
				parent.children.Add(go.transform);
			}
			foreach (Transform child in source.transform.children)
				if (!child.destroyed) CloneTree(child.gameObject, go.transform, map, made);
			return go;
		}

		internal static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null && !array.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (array != null) return array.Clone();
			return value;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj == null) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void EndOfFrame()
		{
			List<KeyValuePair<Object, float>> due = doomed.FindAll(d => d.Value <= Time.time + 1e-5f);
			doomed.RemoveAll(d => d.Value <= Time.time + 1e-5f);
			foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			objects.RemoveAll(go => go.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in AllTransforms(go))
					foreach (Component c in t.gameObject.components) { c.destroyed = true; StopIf(c); }
				foreach (Transform t in AllTransforms(go)) t.gameObject.destroyed = true;
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				comp.destroyed = true;
				StopIf(comp);
				comp.go.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void StopIf(Component c) { if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c); }

		// ---- levels ----

		internal static void RequestLevel(string name) { pendingLevel = name; }

		static void Load(string name)
		{
			foreach (GameObject go in Live())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			// Level indices are handed out in the order levels are first loaded here, starting at
			// 0, so loadedLevel and the OnLevelWasLoaded argument can differ from the engine,
			// which uses each scene's index in the build settings.
			if (!levelIndex.ContainsKey(name)) levelIndex[name] = levelIndex.Count;
			Application.loadedLevelName = name;
			Application.loadedLevel = levelIndex[name];
			LevelLoader(name);
			foreach (MonoBehaviour mb in Scripts()) Call(mb, "OnLevelWasLoaded", levelIndex[name], true);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }
}

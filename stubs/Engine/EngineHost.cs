// Stand-in for the Unity engine: the host door (scenes, assets, frames, input, log) and the engine loop behind it (lifecycle, coroutines, destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Simulates the engine loop for the code that uses it. Scenes are registered as build actions
	/// and loaded after a frame's work, or at once when asked outside a frame. Each Frame call
	/// advances a fixed clock and runs Start, Update, Invoke, coroutines, LateUpdate, OnGUI, queued
	/// destroys and then pending loads. Lifecycle messages are found by name through reflection,
	/// and an IEnumerator result becomes a coroutine. The batch counter holds back Awake and
	/// OnEnable while a scene is built or a copy is made, and Refresh then walks the new objects.
	/// Instantiate copies a GameObject tree with its fields, pointing references inside the tree at
	/// the copies.
	/// </summary>
	public static class EngineHost
	{
		public static List<string> Log = new List<string>();
		public static Action<string> Echo;

		internal const float Step = 1f / 60f;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, List<ClipEvent>> clipEvents = new Dictionary<string, List<ClipEvent>>();

		// Live objects in creation order (prefabs included).
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		sealed class Load
		{
			public string name;
			public bool additive;
			public AsyncOperation op;
		}

		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Load> loads = new List<Load>();

		static int frameCount;
		static bool inFrame;
		static bool loading;
		// While above 0 (a scene being built, a copy being made) Awake/OnEnable wait until it drops back to 0.
		static int batch;

		/// <summary>
		/// The clock moves a fixed 1/60 s per Frame call, so time depends only on the frame count,
		/// unlike Unity, where Time.time follows real elapsed time.
		/// </summary>
		internal static double Now { get { return frameCount / 60.0; } }

		// ---- the host door ----

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// An inert placeholder prefab: no Awake/Update, not found by Find, survives LoadLevel; Instantiate makes a live copy.
		// Children parented to it before their components are added stay inert too.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		internal struct ClipEvent
		{
			public float time;
			public string function;
		}

		// Animation/Animator clip events: when a playing clip passes time, SendMessage(function) on its GameObject.
		public static void AddClipEvent(string clip, float time, string function)
		{
			List<ClipEvent> list;
			if (!clipEvents.TryGetValue(clip, out list)) clipEvents[clip] = list = new List<ClipEvent>();
			list.Add(new ClipEvent() { time = time, function = function });
		}

		internal static List<ClipEvent> ClipEvents(string clip)
		{
			List<ClipEvent> list;
			return clipEvents.TryGetValue(clip, out list) ? list : new List<ClipEvent>();
		}

		internal static void SendMessage(GameObject go, string methodName)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				IEnumerator ignored;
				if (c is MonoBehaviour && Call((MonoBehaviour)c, methodName, new object[0], out ignored)) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Destroys every object (kept ones and prefabs too; a level load asked meanwhile is dropped) and forgets scenes,
		// clip events, time, input; PlayerPrefs is read again from its file. The log stays.
		public static void Reset()
		{
			loading = true;
			foreach (GameObject go in objects.ToArray())
			{
				if ((object)go.transform.parentRaw == null) DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			coroutines.Clear();
			invokes.Clear();
			timedDestroys.Clear();
			destroyQueue.Clear();
			loads.Clear();
			scenes.Clear();
			clipEvents.Clear();
			frameCount = 0;
			batch = 0;
			inFrame = loading = false;
			Application.loadedLevelName = "";
			Input.Clear();
			PlayerPrefs.Reload();
		}

		// One frame: Start of new behaviours, Update, Invoke, coroutines, LateUpdate, OnGUI, destroys, then level loads.
		public static void Frame()
		{
			inFrame = true;
			try
			{
				frameCount++;
				Input.NextFrame();
				for (int pass = 0; pass < 100 && RunStarts(); pass++) { }
				Broadcast("Update");
				RunInvokes();
				RunCoroutines();
				Broadcast("LateUpdate");
				// OnGUI runs once per frame here, unlike Unity, which calls it several times per
				// frame, once for each GUI event such as layout and repaint.
				Broadcast("OnGUI");
				foreach (KeyValuePair<Object, double> t in timedDestroys.ToArray())
				{
					if (t.Value > Now + 1e-9) continue;
					timedDestroys.Remove(t);
					destroyQueue.Add(t.Key);
				}
				while (destroyQueue.Count > 0)
				{
					Object[] due = destroyQueue.ToArray();
					destroyQueue.Clear();
					foreach (Object o in due) DestroyNow(o);
				}
			}
			finally
			{
				inFrame = false;
			}
			RunLoads();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		public static void PointerDown(Vector2 screen) { Input.Queue(1, screen); }
		public static void PointerMove(Vector2 screen) { Input.Queue(0, screen); }
		public static void PointerUp() { Input.Queue(2, Vector2.zero); }

		public static void Pause(bool paused) { Message("OnApplicationPause", paused); }
		public static void Quit() { Message("OnApplicationQuit"); }

		public static void Report(string who, string what) { Append("[" + who + "] " + what); }

		internal static void Append(string line)
		{
			Log.Add(line);
			if (Echo != null) Echo(line);
		}

		// ---- level loads ----

		internal static void RequestLoad(string name, bool additive, AsyncOperation op)
		{
			loads.Add(new Load() { name = name, additive = additive, op = op });
			if (!inFrame) RunLoads();
		}

		static void RunLoads()
		{
			if (loading) return;
			loading = true;
			try
			{
				while (loads.Count > 0)
				{
					Load load = loads[0];
					loads.RemoveAt(0);
					LoadNow(load);
				}
			}
			finally
			{
				loading = false;
			}
		}

		static void LoadNow(Load load)
		{
			Action build;
			// The operation counts as done as soon as its load runs, within the requesting frame
			// or at once outside one, whereas in Unity an asynchronous load completes over later
			// frames.
			load.op.isDone = true;
			if (!scenes.TryGetValue(load.name, out build))
			{
				Debug.LogError("Level '" + load.name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!load.additive)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if ((object)go.transform.parentRaw == null && !go.kept && !go.prefab) DestroyNow(go);
				}
				Application.loadedLevelName = load.name;
			}
			batch++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogError("Building scene '" + load.name + "' failed: " + e);
			}
			finally
			{
				batch--;
			}
			if (batch == 0)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if ((object)go.transform.parentRaw == null) Refresh(go);
				}
			}
		}

		// ---- lifecycle ----

		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		// The method of that name and argument count on the most derived type (any visibility, inherited too).
		static MethodInfo Find(Type type, string name, int argc)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, argc);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		// Calls the method if the behaviour has it; an exception in it is logged, as Unity does.
		internal static bool Call(Behaviour b, string name, object[] args, out IEnumerator result)
		{
			result = null;
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] is IConvertible && ps[i].ParameterType.IsPrimitive && args[i].GetType() != ps[i].ParameterType)
				{
					args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
				}
			}
			try
			{
				result = m.Invoke(b, args) as IEnumerator;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		// A lifecycle message; one that returns IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
		static void Send(Behaviour b, string name, params object[] args)
		{
			IEnumerator routine;
			Call(b, name, args, out routine);
			MonoBehaviour mb = b as MonoBehaviour;
			if (routine != null && (object)mb != null && !mb.destroyed) mb.StartCoroutine(routine);
		}

		static void Message(string name, params object[] args)
		{
			foreach (Behaviour b in behaviours.ToArray())
			{
				if (b.awoken && !b.destroyed && b.go.activeInHierarchy) Send(b, name, args);
			}
		}

		static void Broadcast(string name)
		{
			foreach (Behaviour b in behaviours.ToArray())
			{
				if (b.started && b.onEnabled && !b.destroyed) Send(b, name);
			}
		}

		static bool RunStarts()
		{
			bool any = false;
			foreach (Behaviour b in behaviours.ToArray())
			{
				if (b.started || !b.onEnabled || b.destroyed) continue;
				b.started = any = true;
				Send(b, "Start");
			}
			return any;
		}

		// Brings one behaviour to the state its object asks for: Awake once the object is active, OnEnable/OnDisable
		// as it becomes enabled-and-active or not; an inactive object's coroutines stop.
		internal static void Sync(Behaviour b)
		{
			if (batch > 0 || b.destroyed || b.go.dying) return;
			bool active = b.go.activeInHierarchy && !b.go.IsPrefab;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				if (b.destroyed) return;
				active = b.go.activeInHierarchy && !b.go.IsPrefab;
			}
			bool want = active && b.isEnabled;
			if (want && !b.onEnabled)
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
			else if (!want && b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
			if (!active && b is MonoBehaviour) StopRoutines((MonoBehaviour)b);
		}

		internal static void Refresh(GameObject go)
		{
			if (batch > 0 || go.destroyed || go.dying) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour) Sync((Behaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.go);
		}

		internal static Component AddComponent(GameObject go, Type type, bool fill)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (c is Behaviour) behaviours.Add((Behaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
			if (fill) Fill(c, type, 0);
			if (c is Behaviour) Sync((Behaviour)c);
			return c;
		}

		// ---- coroutines and Invoke ----

		static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.routines) c.done = true;
			mb.routines.Clear();
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested, an ended nested one resumes its caller.
		internal static void Resume(Coroutine c)
		{
			c.frame = frameCount;
			while (!c.done)
			{
				if (c.stack.Count == 0)
				{
					c.done = true;
					c.owner.routines.Remove(c);
					return;
				}
				IEnumerator e = c.stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogError(ex.ToString());
					c.done = true;
					c.owner.routines.Remove(c);
					return;
				}
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				if (y is WaitForSeconds) c.until = Now + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= frameCount) return false;
			object y = c.wait;
			if (y is WaitForSeconds) return Now + 1e-5 >= c.until;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			if (y is WWW) return ((WWW)y).isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && Ready(c)) Resume(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation() { target = target, method = method, due = Now + time });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Now + 1e-9) continue;
				invokes.Remove(i);
				if (i.target.destroyed) continue;
				IEnumerator ignored;
				if (!Call(i.target, i.method, new object[0], out ignored))
				{
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				}
			}
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, double>(obj, Now + t));
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if ((object)go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree) g.dying = true;
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray()) Retire(c);
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				Transform parent = go.transform.parentRaw;
				if ((object)parent != null) parent.children.Remove(go.transform);
				go.transform.parentRaw = null;
			}
			else if ((object)comp != null)
			{
				Retire(comp);
				Forget(comp);
				comp.go.components.Remove(comp);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.go, tree);
		}

		// OnDisable and OnDestroy of a component that goes away.
		static void Retire(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b == null || b.destroyed) return;
			if (b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
			if (b is MonoBehaviour) StopRoutines((MonoBehaviour)b);
			if (b.awoken) Send(b, "OnDestroy");
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is Behaviour) behaviours.Remove((Behaviour)c);
			if (c is Collider) colliders.Remove((Collider)c);
		}

		// ---- Instantiate and the serializer ----

		// A GameObject (or a component's GameObject) is copied with its children and components; fields are copied
		// as Unity's serializer does, references into the copied tree pointing at the copies. Awake runs on the copy
		// once it is complete.
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).go;
			if ((object)source == null)
			{
				Object copy = original.ShallowCopy();
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			batch++;
			try
			{
				root = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component from = pair.Key as Component;
					if ((object)from == null || from is Transform) continue;
					CopyFields(from, pair.Value, from.GetType(), map, 0);
					Fill(pair.Value, from.GetType(), 0);
				}
				root.name = source.name + "(Clone)";
				root.transform.localPosition = place ? position : source.transform.position;
				root.transform.localRotation = place ? rotation : source.transform.rotation;
			}
			finally
			{
				batch--;
			}
			if (batch == 0) Refresh(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActiveQuiet(source.activeSelf);
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform t = copy.transform;
			t.parentRaw = parent;
			if ((object)parent != null) parent.children.Add(t);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component made = AddComponent(copy, c.GetType(), false);
				if (c is Behaviour) ((Behaviour)made).isEnabled = ((Behaviour)c).isEnabled;
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.go, t, map);
			return copy;
		}

		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		static bool IsCore(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);
		}

		static bool Marked(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// What Unity's serializer keeps: primitives, enums, strings, engine objects, structs, [Serializable] classes,
		// and one-dimensional arrays and Lists of those.
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Assembly == stubs || Marked(t);
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && Marked(t) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		// Fields a copy takes over: the serialized ones (public or [SerializeField]); for the stand-ins' own types,
		// every field not marked [NonSerialized]. The engine's own bookkeeping is never copied.
		static FieldInfo[] Fields(Type type, bool all)
		{
			Dictionary<Type, FieldInfo[]> cache = all ? copied : serialized;
			FieldInfo[] found;
			if (cache.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					bool kept = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
					if (kept || (all && t.Assembly == stubs)) list.Add(f);
				}
			}
			cache[type] = found = list.ToArray();
			return found;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(type, true)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			Delegate d = v as Delegate;
			if (d != null)
			{
				// Listeners on objects inside the copy are bound to their copies.
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
				{
					Object target = part.Target as Object;
					Object m;
					Delegate p = (object)target != null && map.TryGetValue(target, out m) ? Delegate.CreateDelegate(part.GetType(), m, part.Method) : part;
					result = Delegate.Combine(result, p);
				}
				return result;
			}
			if (depth > 7) return v;
			Array array = v as Array;
			if (array != null)
			{
				if (array.Rank != 1) return array.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (IsList(t))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
				return list;
			}
			if (Marked(t) && t.Assembly != typeof(object).Assembly)
			{
				object copy = New(t);
				CopyFields(v, copy, t, map, depth + 1);
				return copy;
			}
			return v;
		}

		static object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		// As Unity's serializer leaves them: a null string becomes "", a null array/List/[Serializable] class an empty one.
		static void Fill(object target, Type type, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(type, false))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsClass && !typeof(Object).IsAssignableFrom(t)) v = New(t);
					else continue;
					f.SetValue(target, v);
				}
				if (t.IsClass && t != typeof(string) && !t.IsArray && !IsList(t) && !typeof(Object).IsAssignableFrom(t)) Fill(v, t, depth + 1);
			}
		}
	}
}

// Stand-in for the Unity engine: the GameObject tree with its components, transforms, behaviours and MonoBehaviour coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Models the scene tree. Each GameObject owns its components, with its Transform added first,
	/// and registers itself with EngineHost. Activation changes, AddComponent, SetParent and
	/// enabled changes call into EngineHost so that Awake, OnEnable and OnDisable follow the
	/// object's state. Transform builds world values from local ones up the parent chain.
	/// MonoBehaviour coroutines are stepped by EngineHost each frame.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform _transform;
		bool _active = true;
		internal bool prefab;
		internal bool kept;
		internal bool dying;

		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag is set that
		/// is not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; (object)t != null; t = t.parentRaw)
				{
					if (!t.go._active) return false;
				}
				return true;
			}
		}

		// A placeholder prefab (EngineHost.Prefab) and everything under it stays inert.
		internal bool IsPrefab
		{
			get
			{
				for (Transform t = _transform; (object)t != null; t = t.parentRaw)
				{
					if (t.go.prefab) return true;
				}
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			EngineHost.Refresh(this);
		}

		internal void SetActiveQuiet(bool value) { _active = value; }

		public T AddComponent<T>() where T : Component { return (T)EngineHost.AddComponent(this, typeof(T), true); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		// Depth first, active objects only.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in _transform.children)
			{
				found = child.go.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { EngineHost.SendMessage(this, methodName); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// Active, non-prefab objects by name; "a/b/c" walks the children, a leading '/' asks for a root.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || go.name != parts[0] || go.IsPrefab) continue;
				if (name.StartsWith("/") && (object)go._transform.parentRaw != null) continue;
				Transform t = rest.Length == 0 ? go._transform : go._transform.Find(rest);
				if ((object)t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		/// <summary>
		/// The object and its parents are searched even when inactive, unlike Unity, whose
		/// GetComponentInParent&lt;T&gt;() returns only components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = go.transform; (object)t != null; t = t.parentRaw)
			{
				T found = t.go.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
	}

	// Local position/rotation/scale under the parent; world values are composed up the tree.
	public class Transform : Component, IEnumerable
	{
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return parentRaw; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == (object)parentRaw) return;
			Vector3 position = this.position;
			Quaternion rotation = this.rotation;
			Vector3 scale = lossyScale;
			if ((object)parentRaw != null) parentRaw.children.Remove(this);
			parentRaw = parent;
			if ((object)parent != null) parent.children.Add(this);
			if (worldPositionStays)
			{
				this.position = position;
				localRotation = (object)parent == null ? rotation : Quaternion.Inverse(parent.rotation) * rotation;
				localScale = (object)parent == null ? scale : Divide(scale, parent.lossyScale);
			}
			EngineHost.Refresh(go);
		}

		public Vector3 position
		{
			get { return (object)parentRaw == null ? localPosition : parentRaw.TransformPoint(localPosition); }
			set { localPosition = (object)parentRaw == null ? value : parentRaw.InverseTransformPoint(value); }
		}

		internal Quaternion rotation
		{
			get { return (object)parentRaw == null ? localRotation : parentRaw.rotation * localRotation; }
		}

		internal Vector3 lossyScale
		{
			get { return (object)parentRaw == null ? localScale : Vector3.Scale(parentRaw.lossyScale, localScale); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return (object)parentRaw == null ? local : parentRaw.localToWorldMatrix * local;
			}
		}

		internal Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return (object)parentRaw == null ? p : parentRaw.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (object)parentRaw == null ? position : parentRaw.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		// Moves along the object's own axes, in world units.
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

		// A direct child by name (inactive ones too); "a/b" walks down.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.go.name == part) { next = child; break; }
				}
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, whereas Unity
		/// throws a UnityException saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool onEnabled;
		internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if ((object)go != null) EngineHost.Sync(this);
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	// Lifecycle methods are found by name on the most derived type (EngineHost).
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		// Runs at once up to the first yield; stops when the object is deactivated or destroyed.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			EngineHost.coroutines.Add(c);
			EngineHost.Resume(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartNamed(methodName, new object[0]); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartNamed(methodName, new object[] { value }); }

		Coroutine StartNamed(string methodName, object[] args)
		{
			IEnumerator routine;
			if (!EngineHost.Call(this, methodName, args, out routine) || routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine(routine);
		}

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}
}

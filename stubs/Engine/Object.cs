// Stand-in for the Unity engine: Object (null-like when destroyed), Destroy/Instantiate, Debug, Time, Screen, Application, yield instructions, Resources, LayerMask.
using System;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : _name; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else _name = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null) return false;
			return this == o;
		}

		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Takes effect at the end of the frame (or after t seconds): OnDisable, OnDestroy, then the object compares equal to null.
		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { EngineHost.QueueDestroy(obj, t); }
		public static void DestroyObject(Object obj) { EngineHost.QueueDestroy(obj, 0f); }

		// Keeps the object's root through non-additive level loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).go;
			if ((object)go == null) return;
			Transform t = go.transform;
			while ((object)t.parentRaw != null) t = t.parentRaw;
			t.go.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || go.IsPrefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		public static Object Instantiate(Object original) { return EngineHost.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, true, position, rotation); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// Lines go to EngineHost.Log (and EngineHost.Echo).
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { EngineHost.Append(Text(message)); }
		public static void LogWarning(object message) { EngineHost.Append("[warning] " + Text(message)); }
		public static void LogError(object message) { EngineHost.Append("[error] " + Text(message)); }
	}

	// Time moves by a fixed 1/60 s per frame, so runs repeat.
	public static class Time
	{
		/// <summary>
		/// Time.time and realtimeSinceStartup read the same simulated clock here, unlike Unity,
		/// where realtimeSinceStartup is real elapsed time that keeps running when time is scaled
		/// or paused.
		/// </summary>
		public static float time { get { return (float)EngineHost.Now; } }
		public static float deltaTime { get { return EngineHost.Step; } }
		public static float realtimeSinceStartup { get { return (float)EngineHost.Now; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed here whatever the window, unlike Unity, which reports the
		/// current display or window resolution.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public enum RuntimePlatform
	{
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Setting targetFrameRate only stores the value here, unlike Unity, where it changes how
		/// often frames run.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		// $GAME_DATA_DIR (default ./gamedata); the cache is a folder inside it.
		public static string persistentDataPath
		{
			get
			{
				string dir = System.Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "gamedata" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string temporaryCachePath
		{
			get { return Directory.CreateDirectory(Path.Combine(persistentDataPath, "cache")).FullName; }
		}

		// Loads run at the end of the frame (at once when the host asks between frames).
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, false, new AsyncOperation()); }
		public static void LoadLevelAdditive(string levelName) { EngineHost.RequestLoad(levelName, true, new AsyncOperation()); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.RequestLoad(levelName, false, op);
			return op;
		}
	}

	public class YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public int priority { get; set; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Resources
	{
		// A blank placeholder named after the path.
		public static Object Load(string path) { return AssetBundle.Placeholder(path, typeof(Object)); }
	}

	public struct LayerMask
	{
		static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>
		/// Only the built-in layer names are known here, so a layer added in the project settings
		/// gives -1, unlike Unity, which returns its index.
		/// </summary>
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtin, layerName); }
	}
}

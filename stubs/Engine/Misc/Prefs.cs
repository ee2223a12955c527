// Stand-in for the Unity engine: PlayerPrefs kept in $GAME_DATA_DIR/prefs.json, UnityEvent, exceptions, SystemInfo, GUI, AndroidJava* and Unity Ads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
	// Values live in a JSON object (ints as numbers, strings as strings) in $GAME_DATA_DIR/prefs.json
	// (default ./gamedata). Loaded on first use; every Set/Delete and Save write the file through.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		// EngineHost.Reset calls this so the next access reads the file again.
		internal static void Reload() { _values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				string path = FilePath;
				if (File.Exists(path))
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
					{
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						{
							if (p.Value.ValueKind == JsonValueKind.Number) _values[p.Name] = p.Value.GetInt32();
							else if (p.Value.ValueKind == JsonValueKind.String) _values[p.Name] = p.Value.GetString();
						}
					}
				}
				return _values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

		public static void Save()
		{
			try
			{
				File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				throw new PlayerPrefsException("Could not store preference value: " + e.Message);
			}
		}
	}

	public sealed class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string error) : base(error) { }
	}

	public class UnityException : Exception
	{
		public UnityException() : base("A Unity runtime error occurred!") { }
		public UnityException(string message) : base(message) { }
	}

	public sealed class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Android device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
	}

	// Immediate-mode GUI: nothing is drawn and no button is ever pressed.
	public class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	// Java bridge: OpenCVLoader.initDebug() answers true; any other call is reported and answers its default.
	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (className == "org.opencv.android.OpenCVLoader" && methodName == "initDebug" && typeof(ReturnType) == typeof(bool))
			{
				return (ReturnType)(object)true;
			}
			EngineHost.Report("android", className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(ReturnType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public abstract class UnityEventBase
	{
		// Listeners wired in the scene (the inspector's part, done by the host builder).
		protected List<UnityAction> persistent = new List<UnityAction>();

		public int GetPersistentEventCount() { return persistent.Count; }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		// Runtime listeners: Instantiate does not copy them (persistent ones it does).
		[NonSerialized] List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { _listeners.Add(call); }

		// The host wires an inspector listener with this (UnityEventTools.AddPersistentListener in the editor).
		public void AddPersistentListener(UnityAction call) { persistent.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction a in persistent.ToArray()) a();
			foreach (UnityAction a in _listeners.ToArray()) a();
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	// Unity Ads: always supported and ready; showing an ad is reported and ends Finished.
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }

		public static bool IsReady(string zoneId) { return true; }

		public static void Show(string zoneId, ShowOptions options)
		{
			EngineHost.Report("ads", "show " + (zoneId ?? "default"));
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

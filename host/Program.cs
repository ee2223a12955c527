// The start: the engine's host part. It registers the scene builders, starts at mediaPlayer, runs frames
// and reads typed commands, one a line, from standard input, printing the game's log.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	static int Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Play(Console.In);
		return 0;
	}

	// Starts the game at mediaPlayer and runs the commands until quit or their end.
	public static void Play(TextReader commands)
	{
		EngineHost.Echo = line => Console.WriteLine(line);
		Scenes.Register();
		Application.LoadLevel("mediaPlayer");
		EngineHost.Frames(30);
		string line;
		while ((line = commands.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try
			{
				if (!Run(line)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
			}
		}
		EngineHost.Quit();
	}

	static bool Run(string line)
	{
		string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "tap": Press(Find(w[1]), 1, false); break;
			case "hold": Press(Find(w[1]), int.Parse(w[2]), false); break;
			case "swipe": Press(Find(w[1]), int.Parse(w[2]), true); break;
			case "type": Type(Find(w[1]), w.Length > 2 ? w[2] : ""); break;
			case "wait": EngineHost.Frames(int.Parse(w[1])); break;
			case "send": Find(w[1]).SendMessage(w[2]); EngineHost.Frame(); break;
			case "pause": Away(double.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "show": Show(Find(w[1]).transform, ""); break;
			case "scene": Console.WriteLine("scene " + Application.loadedLevelName); break;
			case "prefs": Prefs(); break;
			case "quit": return false;
			default: Console.WriteLine("! unknown command " + w[0]); break;
		}
		return true;
	}

	// The PlayerPrefs file as saved; none yet is no prefs.
	static void Prefs()
	{
		string file = Path.Combine(Application.persistentDataPath, "prefs.json");
		Console.WriteLine(File.Exists(file) ? File.ReadAllText(file) : "{}");
	}

	// A path, or PARENT#N for the parent's N-th child (copies of one prefab share a name).
	static GameObject Find(string path)
	{
		int k = path.LastIndexOf('#');
		GameObject go = k > 0 ? Find(path.Substring(0, k)).transform.GetChild(int.Parse(path.Substring(k + 1))).gameObject : GameObject.Find(path);
		if (go == null) throw new ArgumentException("no active object " + path);
		return go;
	}

	// Where a tap on the object lands: its collider's centre (or its position) seen through the main camera.
	static Vector2 ScreenPoint(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		Vector3 world = col != null ? col.bounds.center : go.transform.position;
		Camera cam = Camera.main;
		return cam != null ? (Vector2)cam.WorldToScreenPoint(world) : Vector2.zero;
	}

	// Presses the pointer on the object for some frames, then releases it. A swipe moves it each frame: up the screen
	// on a list row (UIDragScrollView), so the list scrolls on; elsewhere a little back and forth (a stroke).
	static void Press(GameObject go, int frames, bool move)
	{
		Vector2 at = ScreenPoint(go);
		bool drag = go.GetComponent<UIDragScrollView>() != null;
		EngineHost.PointerDown(at);
		EngineHost.Frame();
		for (int i = 1; i < frames; i++)
		{
			if (move) EngineHost.PointerMove(drag ? new Vector2(at.x, at.y + 20f * i) : new Vector2(at.x + (i % 8 < 4 ? 2f : -2f), at.y));
			EngineHost.Frame();
		}
		EngineHost.PointerUp();
		EngineHost.Frame();
		EngineHost.Frames(2);
	}

	// The player leaves the game for some seconds of real time, then comes back.
	static void Away(double seconds)
	{
		EngineHost.Pause(true);
		System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
		EngineHost.Pause(false);
		EngineHost.Frame();
	}

	// Types into an input field, or sets a slider (0..1) and ends its drag.
	static void Type(GameObject go, string text)
	{
		UIInput input = go.GetComponentInChildren<UIInput>();
		UISlider slider = go.GetComponentInChildren<UISlider>();
		if (input != null) input.value = text;
		else if (slider != null)
		{
			slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
			slider.OnPress(false);
		}
		else throw new ArgumentException("no input or slider under " + go.name);
		EngineHost.Frame();
	}

	// Prints the tree under an object: active flags, label texts, input values, sprite names, hidden widgets, slider values and audio.
	static void Show(Transform t, string indent)
	{
		StringBuilder sb = new StringBuilder(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) sb.Append(" \"" + label.text + "\"");
		UIInput input = t.GetComponent<UIInput>();
		if (input != null) sb.Append(" \"" + input.value + "\"");
		UI2DSprite sprite2d = t.GetComponent<UI2DSprite>();
		if (sprite2d != null && sprite2d.sprite2D != null) SpriteName(sb, sprite2d.sprite2D);
		AudioSource audio = t.GetComponent<AudioSource>();
		if (audio != null) sb.Append(" audio=" + (audio.clip != null ? audio.clip.name : "none") + " vol " + audio.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (audio.isPlaying ? " playing" : " stopped"));
		SpriteRenderer renderer = t.GetComponent<SpriteRenderer>();
		if (renderer != null && renderer.sprite != null) SpriteName(sb, renderer.sprite);
		UIWidget widget = t.GetComponent<UIWidget>();
		if (widget != null && !widget.enabled) sb.Append(" (hidden)");
		UIProgressBar bar = t.GetComponent<UIProgressBar>();
		if (bar != null) sb.Append(" value=" + bar.value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Console.WriteLine(sb.ToString());
		foreach (Transform child in t) Show(child, indent + "  ");
	}

	static void SpriteName(StringBuilder sb, Sprite s) { sb.Append(" sprite=" + s.name); }
}

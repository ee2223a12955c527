// Runs the game as the README's start does: the server stand-in on a free loopback port, then the host fed typed commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// One server for all the tests of a class (each launch with a new data folder registers a user of its own).
public sealed class SharedServer : IDisposable
{
	public readonly Server Server = new Server();
	public void Dispose() { Server.Dispose(); }
}

public sealed class Server : IDisposable
{
	// A new launch's way from the title to the home screen.
	public static readonly string[] ToHome = { "wait 60", "tap titleMain/buttonStart", "wait 120" };

	static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
	static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
	readonly Process process;
	public readonly string Url;

	// Each server has a copy of the data file (so a state file of its own): edit changes it; fail names actions that answer an error.
	public Server(Action<JsonNode> edit = null, string fail = null)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string dll = Built("stubs/GameServer", "GameServer");
		ProcessStartInfo info = Start(dll, "--urls " + Url);
		JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dll), "data.json")));
		edit?.Invoke(data);
		string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "data.json");
		File.WriteAllText(file, data.ToJsonString());
		info.Environment["GAME_SERVER_DATA"] = file;
		if (fail != null) info.Environment["GAME_SERVER_FAIL"] = fail;
		process = Process.Start(info);
		for (int i = 0; i < 100 && !process.StandardOutput.ReadLine().Contains("listening"); i++) { }
		new Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
	}

	static string Built(string project, string name) { return Path.Combine(Root, project, "bin", Config, "net10.0", name + ".dll"); }

	static ProcessStartInfo Start(string dll, string args)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args);
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		info.RedirectStandardError = false;
		info.UseShellExecute = false;
		return info;
	}

	// One launch of the game with a data folder (a new one when null): the commands are typed, the output returned.
	public string Play(string dataDir, params string[] commands)
	{
		ProcessStartInfo info = Start(Built("host", "Host"), "");
		info.Environment["GAME_SERVER_URL"] = Url;
		info.Environment["GAME_DATA_DIR"] = dataDir ?? Directory.CreateTempSubdirectory().FullName;
		using (Process host = Process.Start(info))
		{
			host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	// The tree that `show PATH` printed (the first such show after `from`).
	public static string Shown(string output, string path, string from = "")
	{
		int i = output.IndexOf("> show " + path + "\n", output.IndexOf(from, StringComparison.Ordinal), StringComparison.Ordinal);
		Xunit.Assert.True(i >= 0, "no show " + path + " in:\n" + output);
		i = output.IndexOf('\n', i) + 1;
		int end = output.IndexOf("\n> ", i, StringComparison.Ordinal);
		return end < 0 ? output.Substring(i) : output.Substring(i, end - i);
	}

	// A new data folder, its PlayerPrefs set beforehand (ints and strings), as a device that has played before.
	public static string DataDir(params (string key, object value)[] prefs)
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		JsonObject json = new JsonObject();
		foreach ((string key, object value) in prefs) json[key] = value is int number ? JsonValue.Create(number) : JsonValue.Create((string)value);
		File.WriteAllText(Path.Combine(dir, "prefs.json"), json.ToJsonString());
		return dir;
	}

	// The same launch inside this process, for a test that sets a stand-in first (only one such test may run a game).
	public string PlayHere(string dataDir, params string[] commands)
	{
		System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir ?? Directory.CreateTempSubdirectory().FullName);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Program.Play(new StringReader(string.Join("\n", commands) + "\nquit\n"));
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public void Dispose()
	{
		process.Kill();
		process.WaitForExit();
	}
}

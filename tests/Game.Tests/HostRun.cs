using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;
using System.Text.RegularExpressions;

// One run of the host program (stubs/UnityPlayer) with a clean process state: the host, the game and
// the engine stand-in are loaded into a fresh load context, so their statics start anew. Driven with
// the commands a user types; Run returns what the host printed.
sealed class HostRun : AssemblyLoadContext, IDisposable
{
	readonly string dir;
	readonly Type host;

	public string StartOutput { get; }

	public HostRun(string prefsPath) : base(true)
	{
		dir = AppContext.BaseDirectory;
		host = LoadFromAssemblyPath(Path.Combine(dir, "UnityPlayer.dll")).GetType("UnityPlayer.Host", true);
		StartOutput = (string)Call("Start", prefsPath);
	}

	public string Run(string command) { return (string)Call("Run", command); }

	// Writes a later launch's PlayerPrefs file (the tutorial done, today signed in, this version's
	// help seen), then the values given, an int or a string each: a value given replaces its key's
	// default.
	public static void WritePrefs(string path, params (string key, object value)[] values)
	{
		Dictionary<string, int> ints = new Dictionary<string, int>
		{
			{ "tutorialStep", 1 }, { "LoadSignedDay", int.Parse(DateTime.Today.ToString("yyyyMMdd")) },
		};
		Dictionary<string, string> strings = new Dictionary<string, string> { { "Version_gp", "1.3.0" } };
		foreach ((string key, object value) in values)
		{
			if (value is int i) ints[key] = i;
			else strings[key] = (string)value;
		}
		File.WriteAllText(path, JsonSerializer.Serialize(new { ints, strings }));
	}

	// Deletes the prefs file and the game server's state file the host keeps beside it.
	public static void Delete(string path)
	{
		File.Delete(path);
		File.Delete(Path.ChangeExtension(path, ".server.json"));
	}

	// A run of the prefs file taken into the lobby (UnityEngine.Random started from seed, if given).
	public static HostRun InLobby(string prefsPath, int? seed = null)
	{
		HostRun host = new HostRun(prefsPath);
		if (seed.HasValue) host.Seed(seed.Value);
		host.Lobby();
		return host;
	}

	// The start button on scene_loading and a second for the lobby; returns what show prints.
	public string Lobby()
	{
		Run("click btnStartGame");
		Run("wait 1");
		return Run("show");
	}

	// Shows the screen every tenth of a second until it matches the pattern, a regular expression (or
	// the time is up).
	public string WaitFor(string pattern, float seconds)
	{
		string screen = Run("show");
		for (float t = 0f; t < seconds && !Regex.IsMatch(screen, pattern); t += 0.1f)
		{
			Run("wait 0.1");
			screen = Run("show");
		}
		return screen;
	}

	// A test's own calls (no command does these): the Android side answers the next billing request
	// paid; UnityEngine.Random starts again from seed.
	public void Pay()
	{
		object android = host.GetProperty("Android").GetValue(null);
		android.GetType().GetMethod("PayNext").Invoke(android, null);
	}

	public void Seed(int seed)
	{
		Type engine = LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Hosting.Engine", true);
		engine.GetProperty("RandomSeed").SetValue(null, (int?)seed);
	}

	// The ad service offers an advert (as the program's --ad option does).
	public void OfferAd() { Call("OfferAd"); }

	// The game server runs its events or offers its promoted product (the --events, --sale options).
	public void RunEvents() { Call("RunEvents"); }

	public void OfferSale() { Call("OfferSale"); }

	// A test's own call: the platform's payment (PandoraManager) answers purchases paid.
	public void PayPlatform()
	{
		Type pandora = LoadFromAssemblyName(new AssemblyName("Plugins")).GetType("PandoraManager", true);
		pandora.GetField("paid").SetValue(pandora.GetProperty("instance").GetValue(null), true);
	}

	// The game server stand-in's address in this run.
	public string ServerUrl
	{
		get { return (string)LoadFromAssemblyName(new AssemblyName("Game")).GetType("EpiServer", true).GetField("serverUrl").GetValue(null); }
	}

	public void Dispose()
	{
		Call("Stop");
		Unload();
	}

	object Call(string method, params object[] args)
	{
		return host.GetMethod(method).Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	protected override Assembly Load(AssemblyName name)
	{
		string path = Path.Combine(dir, name.Name + ".dll");
		return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
	}
}

using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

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

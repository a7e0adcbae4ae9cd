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
		dir = HostDirectory();
		host = LoadFromAssemblyPath(Path.Combine(dir, "UnityPlayer.dll")).GetType("UnityPlayer.Host", true);
		StartOutput = (string)Call("Start", prefsPath);
	}

	public string Run(string command) { return (string)Call("Run", command); }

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

	// Beside the tests when the test project references the host, else the host's own build output.
	static string HostDirectory()
	{
		string here = AppContext.BaseDirectory;
		if (File.Exists(Path.Combine(here, "UnityPlayer.dll"))) return here;
		DirectoryInfo d = new DirectoryInfo(here);
		string config = d.Parent.Name, framework = d.Name;
		while (d != null && !File.Exists(Path.Combine(d.FullName, "Game.csproj"))) d = d.Parent;
		string built = Path.Combine(d.FullName, "stubs", "UnityPlayer", "bin", config, framework);
		if (!File.Exists(Path.Combine(built, "UnityPlayer.dll"))) throw new FileNotFoundException("build stubs/UnityPlayer first", built);
		return built;
	}
}

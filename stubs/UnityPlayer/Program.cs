// Stands in for the phone's launcher: starts the Unity player stand-in (Host) and feeds it the
// commands typed on standard input, one a line, printing what each shows.
//   dotnet run --project stubs/UnityPlayer [-- --prefs <file>]
// PlayerPrefs are kept in PlayerPrefs.json beside the program unless --prefs names another file.
using System;
using System.IO;

namespace UnityPlayer
{
	static class Program
	{
		static int Main(string[] args)
		{
			string prefs = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--prefs" && i + 1 < args.Length) prefs = Path.GetFullPath(args[++i]);
				else
				{
					Console.Error.WriteLine("usage: UnityPlayer [--prefs <file>]");
					return 2;
				}
			}
			Console.Write(Host.Start(prefs));
			bool prompt = !Console.IsInputRedirected;
			while (!Host.Finished)
			{
				if (prompt) Console.Write("> ");
				string line = Console.ReadLine();
				if (line == null) break;
				Console.Write(Host.Run(line));
			}
			Host.Stop();
			return 0;
		}
	}
}

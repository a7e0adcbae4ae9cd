// Stands in for the phone's launcher: starts the Unity player stand-in (Host) and feeds it the
// commands typed on standard input, one a line, printing what each shows.
//   dotnet run --project stubs/UnityPlayer [-- --prefs <file>] [--ad] [--events] [--sale]
// PlayerPrefs are kept in PlayerPrefs.json beside the program unless --prefs names another file;
// --ad makes the ad service offer an advert, --events the game server run its events, --sale the
// game server offer its promoted product.
using System;
using System.IO;

namespace UnityPlayer
{
	static class Program
	{
		static int Main(string[] args)
		{
			string prefs = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
			bool ad = false, events = false, sale = false;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--prefs" && i + 1 < args.Length) prefs = Path.GetFullPath(args[++i]);
				else if (args[i] == "--ad") ad = true;
				else if (args[i] == "--events") events = true;
				else if (args[i] == "--sale") sale = true;
				else
				{
					Console.Error.WriteLine("usage: UnityPlayer [--prefs <file>] [--ad] [--events] [--sale]");
					return 2;
				}
			}
			Console.Write(Host.Start(prefs));
			if (ad) Host.OfferAd();
			if (events) Host.RunEvents();
			if (sale) Host.OfferSale();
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

// Starts the game: dotnet run --project example [-- --seed N --prefs FILE --debug]
// or the reusable components' example: dotnet run --project example -- --components
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// --components runs that example and returns at once, ignoring any later arguments; an unknown
	/// argument prints the usage and returns 2.
	/// </summary>
	public static int Main(string[] args)
	{
		int? seed = null;
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UltimateHoldemPoker", "playerprefs.txt");
		bool debug = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--debug") debug = true;
			else if (args[i] == "--components") { Components.Run(); return 0; }
			else { Console.Error.WriteLine("usage: [--seed N] [--prefs FILE] [--debug] | --components"); return 2; }
		}
		// The server's URL is handed to Scenes before Game.Start, because the persistent
		// GameParameters read it when the main menu is first built; the server is disposed when
		// the loop ends.
		using (PortalServer portal = new PortalServer())
		{
			Scenes.portalURL = portal.url;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Game.Start(seed, prefs, debug);
			Console.Write(Game.Render());
			string line;
			// The loop ends when the game asks to quit, input ends, or "quit" is typed. A failed
			// command prints no new screen.
			while (!Host.quitRequested && (line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				if (Game.Execute(line)) Console.Write(Game.Render());
			}
		}
		return 0;
	}
}

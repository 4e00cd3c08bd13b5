// The start program: it plays the host's part for the game's scripts. It loads the boot scene (or the
// scene named on the command line), runs frames, and reads the device's commands on standard input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string prefs = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
		Host.Start(args.Length > 0 ? args[0] : Scenes.Boot, prefs, Console.Out);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
				lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true };
		reader.Start();
		// At a terminal, frames run in real time while the player thinks; with piped commands, only the
		// commands move time on (wait SECONDS), so a run is repeatable.
		bool live = !Console.IsInputRedirected;
		while (!Host.Quit)
		{
			if (lines.TryTake(out string command, live ? (int)(UnityEngine.Time.step * 1000) : Timeout.Infinite))
				Host.Run(command);
			else if (lines.IsCompleted)
				break;
			else
				Host.Frames(1);
		}
		UnityEngine.PlayerPrefs.Save();
		return 0;
	}
}

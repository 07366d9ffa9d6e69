// The start: plays the Unity player's part. Sets the data folder, starts the local servers, registers the scenes,
// loads the first one and runs the frame loop, reading the player's actions from standard input, one per line:
//   tap Type.Method [arg] | touch x y | move x y | release | key Escape | wait N | wait Ns | screen | pause | resume | quit
// Lines starting with # are echoed. Ends at end of input, on quit, or when the game calls Application.Quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine.StandIn;

static class Program
{
	const int SettleFrames = 5;   // frames run after each action so its effects show

	static int Main()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Directory.GetCurrentDirectory(), "data"));
		StandIn.Servers.StartAll();
		Scenes.Register();
		Host.LoadFirstScene();
		Host.RunFrames(SettleFrames);

		string line;
		while (!Host.QuitRequested && (line = Console.In.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			if (line.StartsWith("#")) { Console.WriteLine(line); continue; }
			Console.WriteLine("> " + line);
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (w[0].ToLowerInvariant())
				{
					case "tap": Host.Tap(w.Length > 1 ? w[1] : "", w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : null); break;
					case "touch": Host.Touch(F(w[1]), F(w[2])); break;
					case "move": Host.Move(F(w[1]), F(w[2])); break;
					case "release": Host.Release(); break;
					case "key": Host.Key(w[1]); break;
					case "pause": Host.Pause(true); break;
					case "resume": Host.Pause(false); break;
					case "screen": Console.Write(Host.Screen()); continue;
					case "quit": Host.RunFrames(1); Console.WriteLine("bye"); StandIn.Servers.StopAll(); return 0;
					case "wait":
						string n = w.Length > 1 ? w[1] : "1";
						if (n.EndsWith("s")) Host.RunSeconds(F(n.TrimEnd('s')));
						else Host.RunFrames(int.Parse(n, CultureInfo.InvariantCulture));
						continue;
					default: Console.WriteLine("? unknown command " + w[0]); continue;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				Console.WriteLine("? bad command: " + line);
				continue;
			}
			Host.RunFrames(SettleFrames);
		}
		if (Host.QuitRequested) Console.WriteLine("Application.Quit");
		StandIn.Servers.StopAll();
		return 0;
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}

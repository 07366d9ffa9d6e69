using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start (example/) as a player runs it: a new process that reads the player's input lines.
public static class TheStart
{
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Runs the start with these input lines (a "quit" is added) and returns what it printed.
	public static string Run(string dataFolder, params string[] input) => RunWithResources(dataFolder, null, input);

	public static string RunWithResources(string dataFolder, string resourcesFolder, params string[] input)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = dataFolder,
		};
		start.Environment["GAME_DATA_DIR"] = dataFolder;
		if (resourcesFolder != null) start.Environment["GAME_RESOURCES_DIR"] = resourcesFolder;
		using Process process = Process.Start(start);
		var output = process.StandardOutput.ReadToEndAsync();
		var errors = process.StandardError.ReadToEndAsync();
		foreach (string line in input.Append("quit")) process.StandardInput.WriteLine(line);
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(180_000), "the start did not end");
		Assert.Equal(0, process.ExitCode);
		return output.Result + errors.Result;
	}

	// What each "screen" printed, in order (the lines between "> screen" and the next input).
	public static string[] Screens(string output) => Regex.Split(output, "(?=\n> )").Where(b => b.StartsWith("\n> screen")).ToArray();

	// A new data folder holding a plain profile past the tutorial (the game takes a plain JSON profile and saves it again
	// encrypted): 500 coins, 50 gems, and these PlayerData fields ("\"a\":1,\"b\":2"), which add to or replace those.
	public static string PastTheTutorial(string fields = "")
	{
		JObject profile = JObject.Parse("{\"coins\":500,\"premiumCurrency\":50,\"tutorialDone\":true,\"tutorialStep\":7,\"LastSavedTime\":\"2026-01-01T00:00:00\"}");
		profile.Merge(JObject.Parse("{" + fields.TrimStart(',') + "}"));
		string data = NewDataFolder();
		File.WriteAllText(Path.Combine(data, "heolcr.srm"), profile.ToString(Formatting.None));
		return data;
	}

	// A copy of the shipped Resources folder whose data model (metadata/theClaw.json) is changed by edit, for a run that needs other data.
	public static string CopyOfResources(Func<string, string> edit)
	{
		string resources = CopyOf(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(NewDataFolder(), "Resources"));
		string model = Path.Combine(resources, "metadata", "theClaw.json");
		File.WriteAllText(model, edit(File.ReadAllText(model)));
		return resources;
	}

	// A copy of a folder (a data folder by default, in a new one), so that two runs can go on from the same state.
	public static string CopyOf(string from, string to = null)
	{
		to ??= NewDataFolder();
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		return to;
	}
}

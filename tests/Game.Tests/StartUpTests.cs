using System.IO;
using Xunit;

public class StartUpTests
{
	// The splash waits for initialisation, then MainScene opens and the new player's profile is written, encrypted.
	[Fact]
	public void FirstStart_OpensMainSceneAndWritesTheEncryptedProfile()
	{
		string data = TheStart.NewDataFolder();

		string output = TheStart.Run(data, "wait 3s", "screen");

		Assert.Contains("# scene MainScene (active)", output);
		Assert.DoesNotContain("[exception]", output);
		string profile = File.ReadAllText(Path.Combine(data, "heolcr.srm"));
		Assert.DoesNotContain("coins", profile);
	}

	// A saved profile (here a plain one, which the game saves again encrypted) is the one the next starts show.
	[Fact]
	public void SavedProfile_IsLoadedOnTheNextStarts()
	{
		string data = TheStart.NewDataFolder();
		File.WriteAllText(Path.Combine(data, "heolcr.srm"),
			"{\"coins\":777,\"premiumCurrency\":55,\"tutorialDone\":true,\"tutorialStep\":7,\"LastSavedTime\":\"2026-01-01T00:00:00\"}");

		string first = TheStart.Run(data, "wait 3s", "screen");
		string second = TheStart.Run(data, "wait 3s", "screen");

		Assert.DoesNotContain("\"coins\":777", File.ReadAllText(Path.Combine(data, "heolcr.srm")));
		Assert.Contains("\"777\"", first);
		Assert.Contains("\"777\"", second);
		Assert.Contains("\"55\"", second);
	}

	// Below minimum_free_space_disk the splash shows the free-space popup and waits; closing it goes on to MainScene.
	[Fact]
	public void LowDiskSpace_ShowsTheFreeSpacePopupFirst()
	{
		string resources = TheStart.CopyOfResources(model => model.Replace(
			"{\"key\":\"minimum_free_space_disk\",\"value\":\"100\"", "{\"key\":\"minimum_free_space_disk\",\"value\":\"999999999\""));

		string output = TheStart.RunWithResources(TheStart.NewDataFolder(), resources,
			"wait 3s", "screen", "tap PopupFreeDiskSpaceController.ClosePopup", "wait 3s", "screen");

		string beforeClosing = output.Substring(0, output.IndexOf("> tap"));
		Assert.Contains("The game needs 999999999 MB.", beforeClosing);
		Assert.DoesNotContain("MainScene", beforeClosing);
		Assert.Contains("# scene MainScene (active)", output.Substring(output.IndexOf("> tap")));
	}
}

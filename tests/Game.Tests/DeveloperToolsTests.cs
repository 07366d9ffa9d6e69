using System;
using System.IO;
using Xunit;

// The developer's tools: the data model's download and compare, and the debug handlers.
public class DeveloperToolsTests
{
	// The download asks the data-model checker for this version's file and writes what it gets to the data folder;
	// without a connection (no ad ready, the code's test for it) it skips the download.
	[Fact]
	public void Download_WritesTheCheckersDataModel_AndIsSkippedOffline()
	{
		string online = TheStart.PastTheTutorial(), offline = TheStart.PastTheTutorial();

		TheStart.Run(online, "wait 3s", "tap DownloadDatamodel.Init", "wait 1s");
		Environment.SetEnvironmentVariable("GAME_NO_ADS", "1");
		try { TheStart.Run(offline, "wait 3s", "tap DownloadDatamodel.Init", "wait 1s"); }
		finally { Environment.SetEnvironmentVariable("GAME_NO_ADS", null); }

		Assert.Contains("\"EGG_TUTORIAL\"", File.ReadAllText(Path.Combine(online, "ehlorc.mrs")));
		Assert.False(File.Exists(Path.Combine(offline, "ehlorc.mrs")));
	}

	// The compare lists the ids whose rows differ between the shipped data model and the previous one.
	[Fact]
	public void Compare_ListsTheIdsThatDiffer()
	{
		string output = TheStart.Run(TheStart.PastTheTutorial(), "wait 3s", "tap CompareDatamodel.Start");

		Assert.Contains("[log] 3.-EGG_002 not the same", output);
		Assert.Contains("[log] 9.-TOY_010 not the same", output);
		Assert.Equal(2, output.Split("not the same").Length - 1);
		Assert.DoesNotContain("not found", output);
	}

	// The debug handlers' buttons are hidden for good (HideIfNotInDebugMode); the cheats that every player can type in
	// the passcode popup grant what they name: a toy not owned yet, a hat not owned yet.
	[Fact]
	public void DebugCheats_GrantAToyAndAHat()
	{
		string output = TheStart.Run(TheStart.PastTheTutorial(), "wait 3s", "tap MenuButtonController.OnButtonTap", "tap PasscodeController.ShowPasscodeDialog",
			"tap InputField.set_text IWantToyID:1", "tap PopupPasscodeController.CheckCode", "wait 1s",
			"tap InputField.set_text IWantHatID:003", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen");

		Assert.Contains("[analytics] TOY_1_UNLOCKED", output);
		Assert.Matches("PopupGetHat/popup/hatName \\[Text, LocalizeMe\\] \"[^\"]+\"", output);
		Assert.DoesNotContain("[exception]", output);
	}
}

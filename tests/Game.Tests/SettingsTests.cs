using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class SettingsTests
{
	static string DataWithProfile(string extra = "") => TheStart.PastTheTutorial(extra);

	static string After(string output, string line) => output.Substring(output.IndexOf("> " + line));

	// Settings: music off is kept (PlayerPrefs) and shown by the toggle on the next start; turning it on is kept too.
	[Fact]
	public void MusicOffThenOn_IsKeptAndShownInSettings()
	{
		string data = DataWithProfile();

		string first = TheStart.Run(data, "wait 3s", "tap SettingsController.OpenSettings", "screen", "tap PopupSettings.ChangeMusic false", "screen");
		string second = TheStart.Run(data, "wait 3s", "tap SettingsController.OpenSettings", "screen", "tap PopupSettings.ChangeMusic true");

		Assert.Contains("popup/musicToggle [Toggle] \"on\"", TheStart.Screens(first)[0]);
		Assert.Contains("popup/musicToggle [Toggle] \"off\"", TheStart.Screens(first)[1]);
		Assert.Contains("popup/userId [Text] \"Player ID: ", first);
		Assert.Contains("popup/musicToggle [Toggle] \"off\"", second);
		Assert.Contains("popup/sfxToggle [Toggle] \"on\"", second);
		Assert.Matches("\"musicOn\":\\s*\"True\"", File.ReadAllText(Path.Combine(data, "shared_prefs", "playerprefs.json")));
		Assert.DoesNotContain("[exception]", first + second);
	}

	// Language: picking Spanish re-texts every LocalizeMe on screen, and later texts (a notification) come in Spanish.
	[Fact]
	public void SwitchToSpanish_ChangesTheTextsOnScreen()
	{
		string output = TheStart.Run(DataWithProfile(), "wait 3s", "tap SettingsController.OpenSettings",
			"tap PopupSettings.OpenLanguagePopup", "screen", "tap LanguageComponent#2.SetLang", "wait 10",
			"tap PopupSettings.OpenLanguagePopup", "screen", "pause");

		string before = output.Substring(0, output.IndexOf("> tap LanguageComponent")), after = After(output, "tap LanguageComponent");
		Assert.Contains("popup/langName [Text, LocalizeMe] \"English\"", before);
		Assert.Contains("Language(Clone)/langName [Text, LocalizeMe] \"English\"", before);
		Assert.Contains("popup/langName [Text, LocalizeMe] \"Español\"", after);
		Assert.Contains("Language(Clone)/langName [Text, LocalizeMe] \"Inglés\"", after);
		Assert.Contains("[notification] scheduled RETENTION \"Nuevas tareas diarias\"", after);
		Assert.DoesNotContain("[exception]", output);
	}

	// Back key: closes the open popup first, then asks to quit; confirming ends the start.
	[Fact]
	public void BackKey_ClosesThePopupThenAsksToQuit()
	{
		string output = TheStart.Run(DataWithProfile(), "wait 3s", "tap SettingsController.OpenSettings", "screen",
			"key Escape", "wait 10", "screen", "key Escape", "screen", "tap PopupQuitGameController.QuitGame", "screen");

		int first = output.IndexOf("> key Escape"), second = output.IndexOf("> key Escape", first + 1);
		string firstBack = output.Substring(first, second - first), secondBack = output.Substring(second);
		Assert.Contains("PopupSettings/popup", output.Substring(0, first));
		Assert.DoesNotContain("PopupSettings/popup", firstBack);
		Assert.DoesNotContain("PopupQuitGame/popup", firstBack);
		Assert.Contains("PopupQuitGame/popup", secondBack);
		Assert.EndsWith("Application.Quit", output.TrimEnd());
		Assert.DoesNotContain("[exception]", output);
	}

	// Local notifications: leaving with two eggs hatching and a free slot schedules every kind (an egg reminder for each egg,
	// and the 12h and 24h reminders once); coming back cancels them.
	[Fact]
	public void LeavingTheApp_SchedulesNotifications_ComingBackCancelsThem()
	{
		string hatchAt = DateTime.Now.AddMinutes(30).ToString("s"), secondAt = DateTime.Now.AddMinutes(60).ToString("s");
		string output = TheStart.Run(DataWithProfile(",\"freeSlotsAmount\":3,\"elementsInSlot\":[{\"time\":\"" + hatchAt + "\",\"element\":\"EGG_001\",\"index\":0},"
			+ "{\"time\":\"" + secondAt + "\",\"element\":\"EGG_001\",\"index\":1},null]"), "wait 3s", "pause", "resume");

		string paused = After(output, "pause");
		Assert.Matches("scheduled EGG_TIMER \"[^\"]+\" in 17\\d\\ds", paused);
		Assert.Equal(4, Regex.Matches(paused, "scheduled EGG_TIMER").Count);
		Assert.Contains("scheduled MACHINE_RESET", paused);
		Assert.Contains("scheduled RETENTION \"We miss you!\" in 86400s", paused);
		Assert.Contains("scheduled RETENTION \"New daily tasks\"", paused);
		Assert.Contains("scheduled RETENTION \"A slot is free\" in 60s", paused);
		Assert.Contains("[notification] cancelled ", After(output, "resume"));
		Assert.DoesNotContain("[exception]", output);
	}

	// The harmless mistake: with notifications switched off in settings, leaving the app schedules nothing.
	[Fact]
	public void NotificationsOff_NothingScheduled()
	{
		string output = TheStart.Run(DataWithProfile(), "wait 3s", "tap SettingsController.OpenSettings",
			"tap PopupSettings.ChangeLocalNotification false", "pause", "resume");

		Assert.DoesNotContain("[notification]", output);
		Assert.DoesNotContain("[exception]", output);
	}

	// Badges: a daily spin available at start raises the button's badge and its indicator; opening the spin clears both.
	[Fact]
	public void DailySpinBadge_RaisedAtStart_ClearedByOpeningTheSpin()
	{
		string output = TheStart.Run(DataWithProfile(",\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\"],\"timeToResetDailySpin\":\"2026-01-01T00:00:00\""),
			"wait 3s", "screen", "tap DailySpinButtonController.OnButtonTap", "screen");

		string before = output.Substring(0, output.IndexOf("> tap")), after = After(output, "tap");
		Assert.Contains("/Canvas/Buttons/DailySpin/Notify/Badge [Text] \"!\"", before);
		Assert.Contains("/Grid/DailySpin(Clone) [Text] \"!\"", before);
		Assert.Contains("PopupDailySpin/popup", after);
		Assert.DoesNotContain("DailySpin/Notify/Badge", after);
		Assert.DoesNotContain("/Grid/DailySpin(Clone)", after);
		Assert.DoesNotContain("[exception]", output);
	}

	// Clawbert speaks: closing the tutorial's story popup shows his speech bubble with the localized text.
	[Fact]
	public void ClosingTheTutorialStory_ClawbertSpeaks()
	{
		string output = TheStart.Run(TheStart.NewDataFolder(), "wait 3s", "tap PopupTutorialController.ToggleVisibility", "screen");

		Assert.Contains("FloatingMessage(Clone)/text [Text] \"Look, an egg! Move the lever and press GRAB.\"", After(output, "tap"));
		Assert.DoesNotContain("[exception]", output);
	}
}

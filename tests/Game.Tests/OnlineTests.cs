using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

// Issue 14: cloud save, achievements, Facebook, ads for coins, promo codes, sharing, rate us, cross promotion, analytics.
public class OnlineTests
{
	static readonly string[] OpenPasscode = { "wait 3s", "tap MenuButtonController.OnButtonTap", "tap PasscodeController.ShowPasscodeDialog" };

	// A new data folder holding a plain profile past the tutorial (500 coins, 50 gems), with these extra fields.
	static string Profile(string more = "") => TheStart.PastTheTutorial(more);

	static string[] Screens(string output) => output.Split("# scene MainScene");

	static string[] With(string[] first, params string[] then) => [.. first, .. then];

	// Cloud save: signed out, the device plays another profile; signing in offers the cloud copy, and the chosen copy is the one the next start loads
	// (Local keeps the device's profile).
	[Fact]
	public void CloudSave_SigningInOffersTheCloudCopy_TheChosenOneIsLoadedNext()
	{
		string data = Profile(",\"collectedToys\":[\"TOY_001\",\"TOY_002\"]");
		string signOut = TheStart.Run(data, "wait 3s", "tap MenuButtonController.OnButtonTap", "tap GooglePlayController.OnClick");
		File.WriteAllText(Path.Combine(data, "heolcr.srm"),
			"{\"coins\":111,\"tutorialDone\":true,\"tutorialStep\":7,\"LastSavedTime\":\"2026-01-01T00:00:00\"}");

		string local = TheStart.Run(TheStart.CopyOf(data), "wait 3s", "tap MenuButtonController.OnButtonTap", "tap GooglePlayController.OnClick",
			"tap PopupOnlineSavedData.LocalButton", "wait 1s", "screen");
		string choose = TheStart.Run(data, "wait 3s", "tap MenuButtonController.OnButtonTap", "tap GooglePlayController.OnClick", "screen",
			"tap PopupOnlineSavedData.OnlineButton", "wait 1s", "tap PopupConflictingDataOnSaveConfirmController.Quit");
		string next = TheStart.Run(data, "wait 3s", "screen");

		Assert.Contains("[game services] signed out", signOut);
		Assert.Contains("Application.Quit", signOut);
		Assert.Contains("\"Online data: 2 toys. This device: 0 toys. Which one do you want?\"", choose);
		Assert.Contains("coins [Text] \"111\"", choose);
		Assert.Contains("Application.Quit", choose);
		Assert.Contains("coins [Text] \"111\"", local);
		Assert.DoesNotContain("PopupConflictingDataOnSave/popup ", TheStart.Screens(local)[0]);
		Assert.DoesNotContain("Application.Quit", local);
		Assert.Contains("coins [Text] \"500\"", next);
		Assert.DoesNotContain("[exception]", choose + next);
	}

	// Achievements: a new toy's achievement goes to the game service; a player's first one brings the earlier ones of its kind.
	[Fact]
	public void Achievement_FirstOneIsReportedWithTheEarlierOnes()
	{
		string data = Profile(",\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\",\"TOY_004\"]");

		string output = TheStart.Run(data, With(OpenPasscode, "tap InputField.set_text IWantToyID:5", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen"));

		Assert.Contains("field [InputField] \"Cheater cheater!\"", output);
		Assert.Contains("[analytics] Cheater {Code=IWantToyID:5}", output);
		Assert.Contains("[game services] achievement achievement_toys_001 progress 100%", output);
		Assert.Contains("[game services] achievement achievement_toys_005 progress 100%", output);
		Assert.DoesNotContain("achievement_toys_010", output);
	}

	// The only open slot holds a ready egg (a guaranteed toy, so no coins come from it).
	const string FullSlot = ",\"elementsInSlot\":[{\"time\":\"2020-01-01T00:00:00\",\"element\":\"EGG_001\",\"index\":0,\"appliedBoosts\":[\"GUARANTEEDTOY\"]},null,null]";

	// Hatching the egg of a full row of slots, once ads are ready (5 s after the start and after each ad), shows the static ad button.
	static readonly string[] HatchTheFullSlot = { "wait 6s", "tap ItemController.OnItemTap", "wait 1s", "tap CollectEggController.HidePopup", "wait 1s" };

	// Ads for coins: the flying balloon pays coins_per_ad (20), the static ad button (shown with the slots full) the coins for the toys owned (10).
	[Fact]
	public void Ads_TheBalloonAndTheStaticButtonPayCoins()
	{
		string data = Profile(",\"timeOfLastFlyingAdSeen\":\"2020-01-01T00:00:00\"" + FullSlot);

		string output = TheStart.Run(data, With(["wait 3s", "screen",
			"tap WatchAdBehaviour.OpenConfirmationPopupForFlyingAd", "tap PopupConfirmAdWatchController.OnWatchAdTap", "wait 1s", "screen",
			"tap PopupGetCoinController.HidePopup", "wait 3s", "screen", .. HatchTheFullSlot],
			"tap StaticAdButtonController.OnStaticAdButtonTap", "tap PopupConfirmAdWatchController.OnWatchAdTap", "wait 2s", "screen"));

		string[] screens = Screens(output);
		Assert.Contains("/Canvas/FlyingAds/Right/FlyingAd(Clone)", screens[1]);
		Assert.DoesNotContain("FlyingAd(Clone)", screens[2]);
		Assert.Contains("coins [Text] \"520\"", screens[2]);
		Assert.Contains("/Canvas/Buttons/StaticAd/buttonContainer [Button]", screens[3]);   // the slots full and an ad ready
		Assert.Contains("coins [Text] \"530\"", screens[4]);
		Assert.Equal(2, Regex.Matches(output, @"\[ironsource\] rewarded video shown").Count);
		Assert.Contains("[analytics] FLYNG_AD_WATCHED {}", output);
		Assert.DoesNotContain("[exception]", output);
	}

	// An ad while none is ready (GAME_NO_ADS=1, a device offline): no balloon flies, and with the slots full the static ad
	// button stays hidden, so no ad plays and nothing is paid.
	[Fact]
	public void Ads_NoneReady_NoBalloonAndNoCoins()
	{
		string data = Profile(",\"timeOfLastFlyingAdSeen\":\"2020-01-01T00:00:00\"" + FullSlot);
		string output;
		Environment.SetEnvironmentVariable("GAME_NO_ADS", "1");
		try
		{
			output = TheStart.Run(data, With(["wait 3s", .. HatchTheFullSlot], "tap StaticAdButtonController.OnStaticAdButtonTap",
				"tap PopupConfirmAdWatchController.OnWatchAdTap", "wait 1s", "screen"));
		}
		finally { Environment.SetEnvironmentVariable("GAME_NO_ADS", null); }

		Assert.Contains("[host] the button for StaticAdButtonController.OnStaticAdButtonTap is not on screen", output);
		Assert.DoesNotContain("FlyingAd(Clone)", output);
		Assert.DoesNotContain("rewarded video shown", output);
		Assert.DoesNotContain("PopupGetCoin/popup", output);
		Assert.Contains("coins [Text] \"500\"", output);
	}

	// Promo codes: the server's bundle is granted once, also after the main scene was left and loaded again (again, and
	// after a restart, it says "already claimed"); an unknown code shows the failure and grants nothing.
	[Fact]
	public void PromoCode_GrantedOnce_AnUnknownCodeShowsTheFailure()
	{
		string data = Profile();
		string output = TheStart.Run(data, With(["wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s", "tap WorldSelectMachineController.GoToSelectedWorld", .. OpenPasscode],
			"tap InputField.set_text freegems", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen",
			"tap InputField.set_text freegems", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen",
			"tap InputField.set_text nosuchcode", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen"));

		string[] screens = Screens(output);
		Assert.Contains("field [InputField] \"You got 25 gems!\"", screens[1]);
		Assert.Contains("field [InputField] \"Code already claimed\"", screens[2]);
		Assert.Contains("field [InputField] \"u.u\"", screens[3]);
		Assert.Contains("premiumCurrency [Text] \"75\"", screens[1]);
		Assert.Contains("premiumCurrency [Text] \"75\"", screens[3]);
		Assert.DoesNotContain("[exception]", output);

		string restarted = TheStart.Run(data, With(OpenPasscode,
			"tap InputField.set_text freegems", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen",
			"tap InputField.set_text coinrain", "tap PopupPasscodeController.CheckCode", "wait 1s", "screen"));
		Assert.Contains("field [InputField] \"Code already claimed\"", Screens(restarted)[1]);
		Assert.Contains("premiumCurrency [Text] \"75\"", Screens(restarted)[1]);
		Assert.Contains("field [InputField] \"Coins and a double-reward boost!\"", Screens(restarted)[2]);
	}

	// Share: the new toy's screen goes to the share sheet with the Config share text and the screenshot.
	[Fact]
	public void Share_TheNewToyGoesToTheShareSheet()
	{
		string output = TheStart.Run(Profile(), With(OpenPasscode,
			"tap InputField.set_text IWantToyID:1", "tap PopupPasscodeController.CheckCode", "wait 1s", "tap ShareScreenshotBehaviour.OnShareButtonTap", "wait 10"));

		Assert.Contains("[share] text=\"Look at the toy I just won!\" url=none image=yes", output);
		Assert.DoesNotContain("[exception]", output);
	}

	// Rate us: yes on the fun popup opens the rate-us popup, whose button opens the store page.
	[Fact]
	public void RateUs_OpensTheStorePage()
	{
		string output = TheStart.Run(Profile(), With(OpenPasscode,
			"tap InputField.set_text ShowRateMe", "tap PopupPasscodeController.CheckCode", "wait 1s",
			"tap PopupFunController.OnYesTap", "wait 1s", "screen", "tap RateUsPopupController.RateUs"));

		Assert.Contains("/Canvas/Popups/PopupRateUS/popup", output);
		Assert.Contains("OpenURL https://store.example/android/clawgame", output);
		Assert.DoesNotContain("[exception]", output);
	}

	// Cross promotion: "more games" in the menu lists the games the server promotes; installing one opens its store page.
	[Fact]
	public void CrossPromotion_MoreGamesListsThePromotedGames()
	{
		string output = TheStart.Run(Profile(), "wait 3s", "tap MenuButtonController.OnButtonTap", "tap HideShowGO.ShowCrossPromo", "wait 10", "screen",
			"tap HyperCrossInstallButton#2.InstallGame");

		Assert.Contains("[analytics] Banner Promo Show {}", output);
		Assert.Contains("gameName [Text, HyperCrossGameName] \"Sample Puzzle\"", output);
		Assert.Contains("gameName [Text, HyperCrossGameName] \"Sample Runner\"", output);
		Assert.Contains("OpenURL https://promo.example/store/sample-runner/android", output);

		// A list of fewer games than the banners and the list's items (kept from today's download): those it has are shown.
		JArray games = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Servers", "cross_promotion.json")))["games"];
		foreach (int count in new[] { 1, 2 })
		{
			string data = Profile();
			Directory.CreateDirectory(Path.Combine(data, "shared_prefs"));
			File.WriteAllText(Path.Combine(data, "shared_prefs", "playerprefs.json"), new JObject {
				["HYPER_CROSS_PROMOTION_JSON_STRING"] = new JObject { ["games"] = new JArray(games.Take(count)) }.ToString(),
				["HYPER_CROSS_PROMOTION_LAST_UPDATED"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) }.ToString());

			string few = TheStart.Run(data, "wait 3s", "tap MenuButtonController.OnButtonTap", "tap HideShowGO.ShowCrossPromo", "wait 10", "screen",
				"tap HyperCrossInstallButton#" + count + ".InstallGame");

			Assert.Contains("gameName [Text, HyperCrossGameName] \"" + games[count - 1]["name"] + "\"", few);
			Assert.Contains("OpenURL " + games[count - 1]["androidLink"], few);
			Assert.DoesNotContain("[exception]", few);
		}
	}

	// Analytics: start-up events go to the analytics log, Facebook app events on start and on resume; Facebook login and
	// logout (the menu's buttons, which a new player in the tutorial doesn't have yet) reach the SDK.
	[Fact]
	public void Analytics_EventsAndFacebookAppEventsAreLogged()
	{
		string output = TheStart.Run(TheStart.NewDataFolder(), "wait 3s", "pause", "resume");
		string login = TheStart.Run(Profile(), "wait 3s", "tap MenuButtonController.OnButtonTap", "tap FacebookManager.Login", "tap FacebookManager.Logout");

		Assert.Contains("[analytics] TUTORIAL_0 {}", output);
		Assert.Contains("[analytics] TUTORIAL_START {}", output);
		Assert.Equal(2, Regex.Matches(output, @"\[facebook\] app activated").Count);
		Assert.Contains("[facebook] logged in (public_profile, email, user_friends)", login);
		Assert.Contains("[facebook] logged out", login);
	}
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

public class ClawMachineTests
{
	// A player after the tutorial with 500 coins and these gems; the machine's own reset far away unless given.
	static string WithProfile(string fields, string resetAt = "2099-01-01T00:00:00", int gems = 50)
	{
		return TheStart.PastTheTutorial("\"premiumCurrency\":" + gems + ",\"timeOfMachineReset\":{\"MACHINE_0001\":\"" + resetAt + "\"}," + fields);
	}

	// The machine's saved content: items lying on its floor at these x.
	static string Machine(params (string type, string id, float x)[] items) => "\"itemsInTheMachineByMachine\":{\"MACHINE_0001\":["
		+ string.Join(",", items.Select(i => "{\"itemType\":\"" + i.type + "\",\"dataId\":\"" + i.id + "\",\"positionX\":"
			+ i.x.ToString(CultureInfo.InvariantCulture) + ",\"positionY\":-0.1,\"quaternionW\":1}")) + "]}";

	// The lever held to one side (x < 659 left, else right) for these seconds; the claw starts at x 0.
	static string[] Lever(int x, string seconds) => new[] { "tap StickBehaviour.OnPointerDown", "touch " + x + " 300", "wait " + seconds + "s", "release", "wait 0.4s" };
	static readonly string[] Grab = { "tap GrabButtonBehaviour.OnPointerDown", "wait 4s" };

	static string[] Input(params object[] parts) => parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
	// The screens printed, in order.
	static int Wallet(string screen, string currency) => int.Parse(Regex.Match(screen, "Currencies/" + currency + " \\[Text\\] \"(\\d+)\"").Groups[1].Value);
	static int ItemsInMachine(string screen) => Regex.Matches(screen, "\\(Clone\\) \\[ViewController, AddRigidBodyBehaviour").Count;

	// Claw round: the lever brings the claw over an egg, GRAB wins it into slot 1; a second round wins a coin into the
	// wallet with its popup; the piñata left in the machine is saved and is all the machine holds on the next start.
	[Fact]
	public void TwoRounds_WinAnEggThenACoin_AndTheRestComesBackOnTheNextStart()
	{
		string data = WithProfile(Machine(("Egg", "EGG_001", -1.8f), ("Coin", "COIN_01", 0.6f), ("Pinata", "PINATA_01", 1.8f)));

		string[] first = TheStart.Screens(TheStart.Run(data, Input("wait 3s", Lever(400, "0.8"), Grab, "screen",
			"tap PopupSpeedUpEggHatchingController.HidePopup", Lever(900, "1.1"), Grab, "wait 1s", "screen")));
		string next = TheStart.Run(data, "wait 3s", "screen");

		Assert.Contains("Slots/Slot1/Item(Clone)/eggHolder/Egg_001(Clone)", first[0]);
		Assert.DoesNotContain("/Egg_001(Clone) [ViewController", first[0]);
		Assert.Contains("PopupGetCoin/popup/text [Text]", first[1]);
		Assert.InRange(Wallet(first[1], "coins"), 502, 504);
		Assert.DoesNotContain("/Coin_01(Clone)", first[1]);
		Assert.Contains("/Pinata_01(Clone) [ViewController, AddRigidBodyBehaviour, ShakeOnUseBehaviour, EntityLink] @(1.80, -0.10)", next);
		Assert.Equal(1, ItemsInMachine(next));
		Assert.Contains("Slots/Slot1/Item(Clone)/eggHolder/Egg_001(Clone)", next);
		Assert.DoesNotContain("[exception]", string.Concat(first) + next);
	}

	// No free slot: the egg won is not kept; Clawbert says so and the egg drops back into the machine.
	[Fact]
	public void EggWonWithNoFreeSlot_StaysInTheMachine()
	{
		string data = WithProfile("\"elementsInSlot\":[{\"element\":\"EGG_002\",\"index\":0},null,null]," + Machine(("Egg", "EGG_001", 0f)));

		string output = TheStart.Run(data, Input("wait 3s", Grab, "wait 1s", "screen"));

		Assert.Contains("/text [Text] \"No free slots! Hatch an egg first.\"", output);
		Assert.Contains("/Egg_001(Clone) [ViewController, AddRigidBodyBehaviour, EntityLink] @(0.00, -0.10)", TheStart.Screens(output)[0]);
		Assert.DoesNotContain("Slot1/Item(Clone)/eggHolder/Egg_001", output);
		Assert.DoesNotContain("[exception]", output);
	}

	// Piñata and chicken hat: each tap on the grabbed piñata pays 5 coins or 1 gem; its 5th tap ends it and the claw drops
	// again on GRAB. The hat pays REWARD_01 (3 coins) on a tap, not on a second tap within its 3 s cooldown, again after it.
	[Fact]
	public void PinataPaysPerTapUntilUsedUp_AndTheChickenHatPaysWithACooldown()
	{
		string data = WithProfile("\"currentHat\":\"HAT_001\",\"ownedHats\":[\"HAT_000\",\"HAT_001\"]," + Machine(("Pinata", "PINATA_01", 1.44f)));
		string[] tap = { "touch 816 1420", "release" };   // on the piñata, held under the claw at (1.44, 2.40)

		string output = TheStart.Run(data, Input("wait 3s", Lever(900, "0.6"), Grab, "screen", tap, tap, tap, tap, tap, "wait 1s", "screen",
			"tap GrabButtonBehaviour.OnPointerDown", "wait 0.5s", "screen", "wait 4s", "tap ChichenHatBehaviour.OnMouseDown",
			"tap ChichenHatBehaviour.OnMouseDown", "wait 1s", "screen", "wait 3s", "tap ChichenHatBehaviour.OnMouseDown", "wait 1s", "screen"));
		string[] screens = TheStart.Screens(output);

		Assert.Contains("/Pinata_01(Clone) [ViewController, AddRigidBodyBehaviour, ShakeOnUseBehaviour, EntityLink] @(1.44, 2.40)", screens[0]);
		Assert.Contains("/ArrowIndicator(Clone)", screens[0]);
		Assert.DoesNotContain("Pinata_01(Clone)", screens[1]);
		Assert.DoesNotContain("/ArrowIndicator(Clone)", screens[1]);
		int coins = Wallet(screens[1], "coins");
		Assert.Equal(5, (coins - 500) / 5 + Wallet(screens[1], "premiumCurrency") - 50);
		Assert.Matches("/Claw_Hat_001\\(Clone\\) \\[.*\\] @\\(1.44, [0-2]\\.", screens[2]);
		Assert.Equal(coins + 3, Wallet(screens[3], "coins"));
		Assert.Equal(coins + 6, Wallet(screens[4], "coins"));
		Assert.DoesNotContain("[exception]", output);
	}

	// Reset: the timer refills the machine when it fires; paying 5 gems in the reset popup refills it at once; an ad
	// refills it and puts the popup's ad button on its 2-minute cooldown.
	[Fact]
	public void MachineRefills_ByTheTimer_ByPayingGems_AndByAnAd()
	{
		string saved = Machine(("Egg", "EGG_001", -1.8f), ("Coin", "COIN_01", 0.6f), ("Pinata", "PINATA_01", 1.8f));

		string byTimer = TheStart.Run(WithProfile(saved, DateTime.Now.AddSeconds(3).ToString("s")), "wait 9s", "screen");
		string byPaying = TheStart.Run(WithProfile(saved), "wait 3s", "tap ResetMachineButtonController.OnButtonTap", "screen",
			"tap PopupResetMachineController.ChargeGemsAndResetTheMachine", "wait 4s", "screen",
			"tap ResetMachineButtonController.OnButtonTap", "tap PopupResetMachineController.ResetMachineViewingAd", "wait 4s",
			"tap ResetMachineButtonController.OnButtonTap", "screen");
		string[] paid = TheStart.Screens(byPaying);

		foreach (string refilled in new[] { TheStart.Screens(byTimer)[0], paid[1] })
		{
			Assert.DoesNotContain("/Pinata_01(Clone)", refilled);   // no piñatas before half the machine's toys are owned
			Assert.True(ItemsInMachine(refilled) >= 8);
			Assert.Matches("timerBehaviour/countdownTextTMPro \\[TextMeshPro\\] \"00:5\\d\"", refilled);
		}
		Assert.Contains("PopupResetMachine/popup/currencyButtonAmount [Text] \"5\"", paid[0]);
		Assert.Equal(45, Wallet(paid[1], "premiumCurrency"));
		Assert.Contains("[analytics] MACHINE_RESETED_AD", byPaying);
		Assert.Matches("cooldownBuyWithAdButton/countdownTextTMPro \\[TextMeshPro\\] \"01:5\\d\"", paid[2]);
		Assert.DoesNotContain("[exception]", byTimer + byPaying);
	}

	// A copy of the data in which each of world 1's content rows is changed by this.
	static string WithWorld1Content(Action<JToken> change)
	{
		return TheStart.CopyOfResources(text =>
		{
			JObject model = JObject.Parse(text);
			foreach (JToken row in model["Areas"]["ContentData"].Where(r => (string)r["id"] == "CONTENT_0001")) change(row);
			return model.ToString();
		});
	}

	static readonly string[] ResetWithGems = { "tap ResetMachineButtonController.OnButtonTap", "tap PopupResetMachineController.ChargeGemsAndResetTheMachine", "wait 4s", "screen" };

	// A machine whose content has a single toy tier (all rows at 0 toys here) starts and refills from it.
	[Fact]
	public void MachineWithASingleContentTier_Refills()
	{
		string resources = WithWorld1Content(row => row["amountOfToys"] = 0);

		string output = TheStart.RunWithResources(WithProfile(Machine(("Coin", "COIN_01", 0.6f))), resources, Input("wait 3s", ResetWithGems));

		Assert.True(ItemsInMachine(TheStart.Screens(output)[0]) >= 8);
		Assert.DoesNotContain("[exception]", output);
	}

	// With world 1's puzzle done, hatching the 6th toy moves the machine to its 6-toy tier (only eggs here): the next refill
	// draws from that tier by its own weights.
	[Fact]
	public void TheToyThatReachesTheNextTier_RefillsTheMachineFromThatTier()
	{
		string resources = WithWorld1Content(row => { if ((int)row["amountOfToys"] == 6 && (string)row["entityType"] != "EGG") row["weight"] = 0; });
		string data = WithProfile("\"eggsOpened\":999,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\",\"TOY_004\",\"TOY_005\"],"
			+ "\"piecesIndexesPerPuzzle\":{\"PUZZLE_0001\":[0,1,2,3]},\"elementsInSlot\":[{\"time\":\"2020-01-01T00:00:00\",\"element\":\"EGG_001\",\"index\":0},null,null],"
			+ Machine(("Coin", "COIN_01", 0.6f)));

		string output = TheStart.RunWithResources(data, resources, Input("wait 3s", "tap ItemController.OnItemTap", "wait 1s",
			"tap CollectEggController.HidePopup", "wait 1s", ResetWithGems));

		string refilled = TheStart.Screens(output)[0];
		Assert.Contains("[analytics] TOY_6_UNLOCKED", output);
		Assert.True(ItemsInMachine(refilled) >= 8);
		Assert.Equal(ItemsInMachine(refilled), Regex.Matches(refilled, "/Egg_00[12]\\(Clone\\) \\[ViewController, AddRigidBodyBehaviour").Count);
		Assert.DoesNotContain("[exception]", output);
	}

	// Tutorial: a new player closes the story, moves the lever, grabs the first egg, opens it when it hatches, grabs the
	// second egg, speeds it up with the 10 coins and opens it: the tutorial is done, the menu shows and the machine refills.
	[Fact]
	public void Tutorial_FromLeverToSpeedUp_EndsDoneWithTheMachineRefilled()
	{
		string data = TheStart.NewDataFolder();

		string output = TheStart.Run(data, Input("wait 3s", "screen", "tap PopupTutorialController.ToggleVisibility", "wait 2s",
			"tap StickBehaviour.OnPointerDown", "touch 700 300", "release", "wait 0.5s", Grab, "wait 10s", "tap ItemController.OnItemTap",
			"wait 1s", "tap CollectEggController.HidePopup", "wait 2s", Grab, "tap ItemController.OnItemTap", "wait 1s",
			"tap PopupSpeedUpEggHatchingController.OnOpenWithCoinsTap", "wait 1s", "tap CollectEggController.HidePopup", "wait 3s", "screen"));
		string next = TheStart.Run(data, "wait 3s", "screen");
		string[] screens = TheStart.Screens(output);

		Assert.Contains("PopupTutorial/popup [PopupAnimationsBehaviour]", screens[0]);
		foreach (string step in new[] { "TUTORIAL_LEVER_MOVED", "TUTORIAL_GRAB_BUTTON_PRESSED", "TUTORIAL_FIRST_EGG_HATCH",
			"TUTORIAL_GRAB_BUTTON_SECOND_EGG_PRESSED", "TUTORIAL_SECOND_EGG_HATCH", "TUTORIAL_DONE" })
			Assert.Contains("[analytics] " + step + " ", output);
		Assert.Contains("/Canvas/Buttons/Hats [HatSelectorButtonController]", screens[1]);
		Assert.Equal(0, Wallet(screens[1], "coins"));
		Assert.True(ItemsInMachine(screens[1]) >= 8);
		Assert.DoesNotContain("PopupTutorial/popup", next);
		Assert.True(ItemsInMachine(next) >= 8);
		Assert.DoesNotContain("[exception]", output + next);
	}

	// Harmless mistakes, refused as the code refuses them: GRAB while the machine refills (the claw stays up; the next
	// GRAB drops it); a gem reset with too few gems (the store opens, nothing is charged, the machine keeps its items).
	[Fact]
	public void GrabWhileResetting_AndResetWithTooFewGems_AreRefused()
	{
		string saved = Machine(("Egg", "EGG_001", -1.8f), ("Coin", "COIN_01", 0.6f));

		string[] resetting = TheStart.Screens(TheStart.Run(WithProfile(saved), "wait 3s", "tap ResetMachineButtonController.OnButtonTap",
			"tap PopupResetMachineController.ChargeGemsAndResetTheMachine", "tap GrabButtonBehaviour.OnPointerDown", "wait 0.5s", "screen",
			"wait 2s", "tap GrabButtonBehaviour.OnPointerDown", "wait 0.5s", "screen"));
		string poor = TheStart.Run(WithProfile(saved, gems: 2), "wait 3s", "tap ResetMachineButtonController.OnButtonTap",
			"tap PopupResetMachineController.ChargeGemsAndResetTheMachine", "wait 1s", "screen");

		const string ClawUp = "/Claw_Hat_000(Clone) [ViewController, ClawMovementBehaviour, GrabBehaviour, ReturnClawBehaviour, ClawAnimationsBehaviour, EntityLink] @(0.00, 3.00)";
		Assert.Contains(ClawUp, resetting[0]);
		Assert.DoesNotContain(ClawUp, resetting[1]);
		Assert.Contains("/Claw_Hat_000(Clone)", resetting[1]);
		Assert.Contains("PopupStore/popup [PopupAnimationsBehaviour]", poor);
		Assert.Equal(2, Wallet(TheStart.Screens(poor)[0], "premiumCurrency"));
		Assert.Equal(2, ItemsInMachine(TheStart.Screens(poor)[0]));
		Assert.DoesNotContain("[exception]", string.Concat(resetting) + poor);
	}
}

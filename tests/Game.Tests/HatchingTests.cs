using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class HatchingTests
{
	// A player after the tutorial; eggsOpened past the pain point, so the first egg opened always gives a new toy.
	static string WithProfile(string fields) => TheStart.PastTheTutorial("\"coins\":10,\"premiumCurrency\":0,\"eggsOpened\":10," + fields);

	// The data model with this EggTime row of MACHINE_0001 changed (speed-up cost, fixed hatching time or a range).
	static string WithEggTime(string model, string rarity, int speedUpCost, int seconds, int maxSeconds = 0) => Regex.Replace(model,
		"\\{\"toysUnlockedAmount\":0,\"rarity\":\"" + rarity + "\",\"coinsSpeedUpCost\":\\d+,\"machineId\":\"MACHINE_0001\",\"timeMin\":\\d+,\"timeMax\":\\d+\\}",
		"{\"toysUnlockedAmount\":0,\"rarity\":\"" + rarity + "\",\"coinsSpeedUpCost\":" + speedUpCost + ",\"machineId\":\"MACHINE_0001\",\"timeMin\":" + seconds + ",\"timeMax\":" + Math.Max(seconds, maxSeconds) + "}");

	static string After(string output, string input) => output.Substring(output.LastIndexOf("> " + input));

	static int SecondsLeft(string screen, int slot) => int.Parse(Regex.Match(screen,
		"Slots/Slot" + slot + "/Item\\(Clone\\)/countdownTextTMPro \\[TextMeshPro\\] \"00:(\\d\\d)\"").Groups[1].Value);

	// Hatch: two eggs in two slots count down; the ready one opens on a tap into a toy and frees its slot; the
	// profile is saved, so the next start shows the other egg back in its slot and the first slot empty.
	[Fact]
	public void EggOpensAfterWaiting_AndTheOtherEggComesBackOnTheNextStart()
	{
		string resources = TheStart.CopyOfResources(model => WithEggTime(model, "COMMON", 10, 2));
		string data = WithProfile("\"freeSlotsAmount\":2,\"elementsInSlot\":[{\"element\":\"EGG_001\",\"index\":0},{\"element\":\"EGG_002\",\"index\":1},null]");

		string first = TheStart.RunWithResources(data, resources, "wait 1s", "screen", "wait 3s", "tap ItemController.OnItemTap", "wait 1s", "screen");
		string next = TheStart.RunWithResources(data, resources, "wait 3s", "screen");

		Assert.Contains("Slots/Slot1/Item(Clone)/eggHolder/Egg_001(Clone)", first);
		Assert.Contains("Slots/Slot2/Item(Clone)/eggHolder/Egg_002(Clone)", first);
		string opened = After(first, "screen");
		Assert.Matches("PopupCollectEgg/popup/modalContainer/title \\[Text, LocalizeMe\\] \"\\w", opened);
		Assert.DoesNotContain("Slots/Slot1/Item", opened);
		Assert.DoesNotContain("Slots/Slot1/Item", next);
		Assert.Contains("Slots/Slot2/Item(Clone)/eggHolder/Egg_002(Clone)", next);
		Assert.DoesNotContain("[exception]", first + next);
	}

	// Eggs of two worlds, world 2's COMMON tiers being 0 and 3 here: world 2's egg leaves world 1's tiers as they are (4 toys
	// still hatch on tier 0), and two eggs of the same kind each roll their own time in the row's range.
	[Fact]
	public void EggsOfTwoWorlds_KeepTheirOwnTiers_AndEachEggRollsItsOwnTime()
	{
		string resources = TheStart.CopyOfResources(model => WithEggTime(model, "COMMON", 10, 100, 3000).Replace("{\"toysUnlockedAmount\":5,\"rarity\":\"COMMON\",\"coinsSpeedUpCost\":40,\"machineId\":\"MACHINE_0002\"",
			"{\"toysUnlockedAmount\":3,\"rarity\":\"COMMON\",\"coinsSpeedUpCost\":40,\"machineId\":\"MACHINE_0002\""));
		string data = WithProfile("\"freeSlotsAmount\":3,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\",\"TOY_004\"],\"elementsInSlot\":["
			+ "{\"element\":\"EGG_003\",\"index\":0},{\"element\":\"EGG_001\",\"index\":1},{\"element\":\"EGG_001\",\"index\":2}]");

		string output = TheStart.RunWithResources(data, resources, "wait 3s", "screen");

		string countdown(int slot) => Regex.Match(output, "Slots/Slot" + slot + "/Item\\(Clone\\)/countdownTextTMPro \\[TextMeshPro\\] \"(\\d\\d:\\d\\d)\"").Groups[1].Value;
		Assert.Contains("Slots/Slot3/Item(Clone)/eggHolder/Egg_001(Clone)", output);
		Assert.NotEqual("", countdown(2));
		Assert.NotEqual(countdown(2), countdown(3));
		Assert.DoesNotContain("[exception]", output);
	}

	// An egg whose time is up tells its listeners once that it is ready, not on every read of its status.
	[Fact]
	public void EggWhoseTimeIsUp_AnnouncesReadyOnce()
	{
		var egg = new EggInstance(new Egg { id = "EGG_001" }, new EggTime { timeMin = 10, timeMax = 10 }, new EggData("EGG_001") { whenShouldItFinish = DateTime.Now.AddSeconds(10) });
		int announced = 0;
		egg.OnReadyToOpenEgg += () => announced++;

		egg.eggData.whenShouldItFinish = DateTime.Now.AddSeconds(-1);
		EggStatus first = egg.eggStatus, second = egg.eggStatus;

		Assert.Equal(EggStatus.READY_TO_OPEN, first);
		Assert.Equal(EggStatus.READY_TO_OPEN, second);
		Assert.Equal(1, announced);
	}

	// Speed up: the coin price is the row's cost times the time left, rounded up to 10 (95 -> 100); paying opens the egg.
	[Fact]
	public void SpeedUpWithCoins_PaysTheRoundedPriceAndOpensTheEgg()
	{
		string resources = TheStart.CopyOfResources(model => WithEggTime(model, "RARE", 95, 600));
		string data = WithProfile("\"coins\":150,\"elementsInSlot\":[{\"element\":\"EGG_002\",\"index\":0},null,null]");

		string output = TheStart.RunWithResources(data, resources, "wait 3s", "tap ItemController.OnItemTap", "wait 1s", "screen",
			"tap PopupSpeedUpEggHatchingController.OnOpenWithCoinsTap", "wait 1s", "screen");

		Assert.Contains("PopupSpeedUpEggHatching/popup/priceText [Text] \"100\"", output);
		string opened = After(output, "screen");
		Assert.Contains("/Currencies/coins [Text] \"50\"", opened);
		Assert.Matches("PopupCollectEgg/popup/modalContainer/title \\[Text, LocalizeMe\\] \"\\w", opened);
		Assert.DoesNotContain("Slots/Slot1/Item", opened);
		Assert.DoesNotContain("[exception]", output);
	}

	// Boosts: SPEEDUP paid with a token halves the time left; GUARANTEEDTOY paid with gems gives a new toy (the 4th),
	// and closing the toy popup hands out the free DOUBLEREWARD token that unlocks at 4 toys.
	[Fact]
	public void BoostsPaidWithATokenAndWithGems_ActOnTheEgg()
	{
		string data = WithProfile("\"coins\":500,\"premiumCurrency\":20,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\"],"
			+ "\"unlockables\":[\"SPEEDUP\",\"GUARANTEEDTOY\"],\"inGameCurrency\":{\"boost_speedup\":1},"
			+ "\"elementsInSlot\":[{\"element\":\"EGG_002\",\"index\":0},null,null]");

		string output = TheStart.Run(data, "wait 3s", "tap ItemController.OnItemTap", "screen", "tap BoostController.OnClick", "screen",
			"tap BoostController#3.OnClick", "tap PopupBoostSystemController.BuyBoost", "tap PopupSpeedUpEggHatchingController.OnOpenWithCoinsTap",
			"wait 1s", "tap CollectEggController.HidePopup", "wait 1s", "screen");

		string[] screens = output.Split("> screen").Skip(1).ToArray();
		Assert.InRange(SecondsLeft(screens[1], 1), 0, SecondsLeft(screens[0], 1) / 2 + 1);
		Assert.Contains("SpeedUp/AmountOfFreeBoostsText [Text] \"+\"", screens[1]);
		Assert.Contains("[analytics] BOOST_GUARANTEEDTOY_PURCHASED {gemscost=8}", output);
		Assert.Contains("[analytics] TOY_4_UNLOCKED", output);
		Assert.Contains("/Currencies/premiumCurrency [Text] \"12\"", screens[2]);
		Assert.Contains("PopupUnlockedBoosts/popup/amountOfFreeBoosts [Text] \"1\"", screens[2]);
		Assert.DoesNotContain("[exception]", output);
	}

	// A boost that takes 2 tokens, with 1 in stock: the token is kept and the boost is offered for gems instead.
	[Fact]
	public void BoostWithTooFewTokens_IsOfferedForGems()
	{
		string resources = TheStart.CopyOfResources(model => model.Replace("\"currencyName\":\"boost_speedup\",\"currencyCost\":1", "\"currencyName\":\"boost_speedup\",\"currencyCost\":2"));
		string data = WithProfile("\"premiumCurrency\":20,\"unlockables\":[\"SPEEDUP\"],\"inGameCurrency\":{\"boost_speedup\":1},"
			+ "\"elementsInSlot\":[{\"element\":\"EGG_002\",\"index\":0},null,null]");

		string output = TheStart.RunWithResources(data, resources, "wait 3s", "tap ItemController.OnItemTap", "tap BoostController.OnClick",
			"tap PopupBoostSystemController.BuyBoost", "wait 1s", "screen");

		Assert.Contains("[analytics] BOOST_SPEEDUP_PURCHASED {gemscost=3}", output);
		Assert.Contains("/Currencies/premiumCurrency [Text] \"17\"", After(output, "screen"));
		Assert.Contains("SpeedUp/AmountOfFreeBoostsText [Text] \"1\"", After(output, "screen"));
		Assert.DoesNotContain("[exception]", output);
	}

	// Extra slot: slot 2 costs the machine's slot2GemPrice; after buying it (saved), the next slot asks slot3GemPrice.
	[Fact]
	public void BuyingTheSecondSlot_SpendsGemsAndTheNextSlotCostsMore()
	{
		string data = WithProfile("\"premiumCurrency\":20");

		string output = TheStart.Run(data, "wait 3s", "tap SlotButtonController#2.UnlockSlot", "screen", "tap PopupBuySlot.BuySlot", "wait 1s", "screen");
		string next = TheStart.Run(data, "wait 3s", "tap SlotButtonController#3.UnlockSlot", "screen");

		Assert.Contains("PopupBuySlot/popup/priceButtonText [Text] \"5\"", output);
		Assert.Contains("[analytics] SLOT_02_PURCHASED {gemscost=5}", output);
		Assert.Contains("/Currencies/premiumCurrency [Text] \"15\"", After(output, "screen"));
		Assert.Contains("PopupBuySlot/popup/priceButtonText [Text] \"15\"", next);
		Assert.DoesNotContain("[exception]", output + next);
	}

	// A player reaches a handler only through its button on screen: a boost already applied (its button disabled) and a
	// free refill not earned (its button hidden) are refused, and nothing is spent.
	[Fact]
	public void HiddenOrDisabledButtons_AreRefused()
	{
		string data = WithProfile("\"coins\":500,\"premiumCurrency\":20,\"unlockables\":[\"SPEEDUP\"],\"elementsInSlot\":[{\"element\":\"EGG_002\",\"index\":0},null,null]");

		string output = TheStart.Run(data, "wait 3s", "tap ItemController.OnItemTap", "tap BoostController.OnClick", "tap PopupBoostSystemController.BuyBoost",
			"tap BoostController.OnClick", "tap PopupSpeedUpEggHatchingController.HidePopup", "wait 1s",
			"tap ResetMachineButtonController.OnButtonTap", "tap PopupResetMachineController.ResetMachineForFree", "wait 1s", "screen");

		Assert.Contains("[host] the button for BoostController.OnClick is not interactable", After(output, "tap BoostController.OnClick"));
		Assert.Contains("[host] the button for PopupResetMachineController.ResetMachineForFree is not on screen", output);
		Assert.Contains("PopupResetMachine/popup [", After(output, "screen"));
		Assert.Contains("/Currencies/premiumCurrency [Text] \"17\"", After(output, "screen"));
		Assert.DoesNotContain("[exception]", output);
	}

	// Too little currency to speed up, to buy a slot or to buy a boost: nothing is spent, the egg stays, the store opens.
	[Theory]
	[InlineData("tap ItemController.OnItemTap", "tap PopupSpeedUpEggHatchingController.OnOpenWithCoinsTap")]
	[InlineData("tap SlotButtonController#2.UnlockSlot", "tap PopupBuySlot.BuySlot")]
	[InlineData("tap ItemController.OnItemTap", "tap BoostController#3.OnClick", "tap PopupBoostSystemController.BuyBoost")]
	public void NotEnoughCurrency_OpensTheStoreInstead(params string[] taps)
	{
		string data = WithProfile("\"coins\":5,\"premiumCurrency\":2,\"unlockables\":[\"SPEEDUP\",\"DOUBLEREWARD\",\"GUARANTEEDTOY\"],"
			+ "\"elementsInSlot\":[{\"element\":\"EGG_002\",\"index\":0},null,null]");

		string output = TheStart.Run(data, new[] { "wait 3s" }.Concat(taps).Concat(new[] { "wait 1s", "screen" }).ToArray());

		string screen = After(output, "screen");
		Assert.Contains("/Canvas/Popups/PopupStore/popup [", screen);
		Assert.Contains("/Currencies/coins [Text] \"5\"", screen);
		Assert.Contains("/Currencies/premiumCurrency [Text] \"2\"", screen);
		Assert.Contains("Slots/Slot1/Item(Clone)/eggHolder/Egg_002(Clone)", screen);
		Assert.DoesNotContain("[exception]", output);
	}
}

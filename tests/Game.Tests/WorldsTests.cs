using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The worlds: browse and travel, unlock one by toys or with gems, time-limited worlds (jobs 17–19).
public class WorldsTests
{
	static string WithProfile(string fields) => TheStart.PastTheTutorial(fields);

	// What the n-th "screen" printed (n from 1).
	static string Screen(string output, int n) => TheStart.Screens(output)[n - 1];

	// Swipe to the next world (its collection shows), try a locked one (no Go; the gem offer opens instead), then travel to an open one and play there.
	[Fact]
	public void Travel_BrowsesTheWorldsAndPlaysInAnOpenOne()
	{
		string data = WithProfile("\"premiumCurrency\":0,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\",\"TOY_004\"],"
			+ "\"machineUnlockedPrizeRedeemed\":[\"MACHINE_0001\",\"MACHINE_0002\"]");

		string output = TheStart.Run(data, "wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s",
			"touch 800 1000", "move 300 1000", "release", "wait 1s", "tap PopupCollectionContentController.ToggleVisibility", "screen",
			"tap PopupCollectionContentController.ToggleVisibility", "tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "tap WorldSelectMachineController.GoToSelectedWorld", "wait 1s", "screen",
			"tap PopupWorldLockedController.HidePopup", "tap WorldSelectMachineController.OnLeftButtonPressed", "wait 1s",
			"tap WorldSelectMachineController.GoToSelectedWorld", "wait 4s", "screen");

		Assert.Contains("machineNameText [Text, LocalizeMe] \"Candy Coast\"", Screen(output, 1));
		Assert.Contains("/Canvas/Worlds/Machine_0002(Clone)", Screen(output, 1));
		Assert.Contains("PopupCollectionContent/popup/amountOfItems [Text] \"0/5\"", Screen(output, 1));
		Assert.Contains("GridContent/TOY_022 [CollectionItemController]", Screen(output, 1));
		Assert.DoesNotContain("GridContent/TOY_001", Screen(output, 1));
		Assert.Contains("machineNameText [Text, LocalizeMe] \"Space Station\"", Screen(output, 2));
		Assert.DoesNotContain("WorldSelectUI/goButton", Screen(output, 2));
		Assert.Contains("description [Text] \"Unlock Space Station now with gems?\"", Screen(output, 2));
		Assert.Contains("# scene WorldSelectorScene (active)", Screen(output, 2));
		Assert.Contains("# scene MainScene (active)", Screen(output, 3));
		Assert.Contains("/Egg_003(Clone)", Screen(output, 3));
		Assert.DoesNotContain("/Egg_001(Clone)", Screen(output, 3));
		Assert.DoesNotContain("[exception]", output);
	}

	// The 4th toy opens Candy Coast: a toast and the world button's badge; its Unlock button then pays the prize (5 gems).
	[Fact]
	public void UnlockByToys_ShowsTheToastAndBadgeThenPaysThePrize()
	{
		string data = WithProfile("\"premiumCurrency\":50,\"eggsOpened\":999,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\"],"
			+ "\"piecesIndexesPerPuzzle\":{\"PUZZLE_0001\":[0]},\"elementsInSlot\":[{\"time\":\"2020-01-01T00:00:00\",\"element\":\"EGG_001\",\"index\":0},null,null]");

		string output = TheStart.Run(data, "wait 3s", "tap ItemController.OnItemTap", "wait 1s", "tap CollectEggController.HidePopup", "wait 2s", "screen",
			"tap FloatingNotifyWorldsBehaviour.OnToastPressed", "wait 3s", "screen",
			"tap WorldSelectMachineController.OnUnlockButtonPressed", "wait 4s", "screen");

		Assert.Contains("unlockedText [Text] \"Candy Coast is open!\"", Screen(output, 1));
		Assert.Contains("/Canvas/Buttons/World/Notify/Badge [Text] \"!\"", Screen(output, 1));
		Assert.Contains("unlockButton [Text] \"Unlock\"", Screen(output, 2));
		Assert.Contains("goButton [Text] \"Go\"", Screen(output, 3));
		Assert.Contains("premiumCurrency [Text] \"55\"", Screen(output, 3));
		Assert.DoesNotContain("[exception]", output);
	}

	// Candy Coast's prize as two gem rows (2 and 3 gems): both are paid once, and the first popup shows its own 2.
	[Fact]
	public void UnlockPrizeOfTwoGemRows_PaysEachOnce()
	{
		string resources = TheStart.CopyOfResources(model => model
			.Replace("{\"rewardId\":\"REWARD_UNLOCK_WORLD2\",\"type\":\"GEMS\",\"itemId\":\"GEM_01\",\"weight\":1,\"quantity\":5}",
				"{\"rewardId\":\"REWARD_UNLOCK_WORLD2\",\"type\":\"GEMS\",\"itemId\":\"GEM_01\",\"weight\":1,\"quantity\":2}")
			.Replace("{\"rewardId\":\"REWARD_UNLOCK_WORLD2\",\"type\":\"INGAMECURRENCY\",\"itemId\":\"tickets\",\"weight\":1,\"quantity\":2}",
				"{\"rewardId\":\"REWARD_UNLOCK_WORLD2\",\"type\":\"GEMS\",\"itemId\":\"GEM_01\",\"weight\":1,\"quantity\":3}"));
		string data = WithProfile("\"premiumCurrency\":50,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\",\"TOY_004\"],\"machineUnlockedPrizeRedeemed\":[\"MACHINE_0001\"]");

		string output = TheStart.RunWithResources(data, resources, "wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s",
			"tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "tap WorldSelectMachineController.OnUnlockButtonPressed", "wait 4s", "screen");

		Assert.Contains("PopupGetGem/popup/text [Text] \"2\"", Screen(output, 1));
		Assert.Contains("premiumCurrency [Text] \"55\"", Screen(output, 1));
		Assert.DoesNotContain("[exception]", output);
	}

	// Two toys in a row: the 3rd toy's toast, then the 4th toy's, which came while the first showed, with its own progress
	// (the daily tasks assigned are none that hatching moves, so no task toast comes between; the eggs' new-toy chance is
	// made sure at 2 and 3 toys owned).
	[Fact]
	public void ToastsInARow_EachShowsItsOwnProgress()
	{
		string resources = TheStart.CopyOfResources(model => Regex.Replace(model,
			"(\\{\"eggContentId\":\"EGG_CONTENT_0001\",\"amountOfToys\":[23],\"probability\":)\\d+", "${1}100"));
		string egg = "{\"time\":\"2020-01-01T00:00:00\",\"element\":\"EGG_001\",\"index\":";
		string data = WithProfile("\"eggsOpened\":999,\"collectedToys\":[\"TOY_001\",\"TOY_002\"],\"piecesIndexesPerPuzzle\":{\"PUZZLE_0001\":[0]},"
			+ "\"timeToResetDailyTasks\":\"2099-01-01T00:00:00\",\"dailyTasksAssigned\":{\"TASK_COMPLETED_TASK_3\":{\"id\":\"TASK_COMPLETED_TASK_3\",\"taskType\":\"COMPLETED_TASK\",\"taskAmount\":3}},"
			+ "\"freeSlotsAmount\":2,\"elementsInSlot\":[" + egg + "0}," + egg + "1},null]");

		string output = TheStart.RunWithResources(data, resources, "wait 3s", "tap ItemController.OnItemTap", "wait 1s", "tap CollectEggController.HidePopup", "wait 1s", "screen",
			"tap ItemController.OnItemTap", "wait 1s", "tap CollectEggController.HidePopup", "wait 2s", "screen");

		Assert.Contains("floatingNotifyWorldsBehaviour/amountText [Text] \"3 / 4\"", Screen(output, 1));
		Assert.Contains("floatingNotifyWorldsBehaviour/unlockedText [Text] \"Candy Coast is open!\"", Screen(output, 2));
		Assert.DoesNotContain("[exception]", output);
	}

	// Gems open Candy Coast from its "can be unlocked" sign; the next world, dearer than the gems left, is refused and the store opens instead.
	[Fact]
	public void UnlockWithGems_OpensTheWorldAndRefusesWithoutEnoughGems()
	{
		string data = WithProfile("\"premiumCurrency\":30");

		string output = TheStart.Run(data, "wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s",
			"tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "tap WorldSelectMachineController.GoToSelectedWorld", "wait 1s",
			"tap PopupWorldLockedController.UnlockWorld", "wait 4s", "screen",
			"tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "tap WorldSelectMachineController.GoToSelectedWorld", "wait 1s",
			"tap PopupWorldLockedController.UnlockWorld", "wait 1s", "screen");

		string gems(int n) => Screen(output, n).Split('\n').Single(l => l.Contains("/premiumCurrency "));
		Assert.Contains("[analytics] WORLD_UNLOCKED_WITH_GEMS {machineId=MACHINE_0002", output);
		Assert.Contains("goButton [Text] \"Go\"", Screen(output, 1));
		Assert.Contains("/Canvas/Popups/PopupStore/popup ", Screen(output, 2));
		Assert.Contains("machineNameText [Text, LocalizeMe] \"Space Station\"", Screen(output, 2));
		Assert.Single(Regex.Matches(output, "WORLD_UNLOCKED_WITH_GEMS"));
		Assert.Equal(gems(1), gems(2));
		Assert.DoesNotContain("[exception]", output);
	}

	// While Winter Fair's window is open: sticker and countdown, travel there; once it has closed the player is back in Sunny Farm,
	// and the world selector, with the last two worlds hidden, stops at Space Station and still goes back.
	[Fact]
	public void TimeLimitedWorld_OpenThenClosed()
	{
		string data = WithProfile("\"premiumCurrency\":0");
		string open = TheStart.Run(data, "wait 3s", "screen", "tap TimeLimitedWorldSelectorButtonController.OnTimeLimitedWorldButtonTap", "wait 3s", "screen",
			"tap WorldSelectMachineController.OnUnlockButtonPressed", "wait 4s", "tap WorldSelectMachineController.GoToSelectedWorld", "wait 4s", "screen");

		string resources = TheStart.CopyOfResources(model => model.Replace("\"2030-12-31 23:59:59\"", "\"2026-01-01 00:00:01\""));
		string closed = TheStart.RunWithResources(data, resources, "wait 3s", "screen", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s",
			"tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s",
			"tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "screen", "tap WorldSelectMachineController.OnLeftButtonPressed", "wait 1s", "screen");

		Assert.Contains("stickerContainer/Machine_0004(Clone) [Text, LocalizeMe] \"Winter Fair\"", Screen(open, 1));
		Assert.Matches("/Canvas/Buttons/TimeLimitedWorld/timer/countdownTextTMPro \\[TextMeshPro\\] \"\\d+d", Screen(open, 1));
		Assert.Contains("timeLimitedWorldContainerTitleText [Text, LocalizeMe] \"Time left\"", Screen(open, 2));
		Assert.Contains("/Egg_005(Clone)", Screen(open, 3));
		Assert.Contains("/Egg_001(Clone)", Screen(closed, 1));
		Assert.DoesNotContain("/Egg_005(Clone)", Screen(closed, 1));
		Assert.DoesNotContain("Winter Fair", closed);
		Assert.Contains("machineNameText [Text, LocalizeMe] \"Space Station\"", Screen(closed, 2));
		Assert.Contains("machineNameText [Text, LocalizeMe] \"Candy Coast\"", Screen(closed, 3));
		Assert.DoesNotContain("[exception]", open + closed);
	}

	// A world with no gem price (a negative one in the data model) offers only the "gotcha", not a purchase.
	[Fact]
	public void WorldWithoutGemPrice_OffersNoPurchase()
	{
		string resources = TheStart.CopyOfResources(model => model.Replace("\"gemsUnlockAmount\":25,", "\"gemsUnlockAmount\":-1,"));

		string output = TheStart.RunWithResources(WithProfile("\"premiumCurrency\":0,\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\",\"TOY_004\"]"), resources,
			"wait 3s", "tap WorldSelectorButtonController.OnButtonTap", "wait 3s", "tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s",
			"tap WorldSelectMachineController.OnRightButtonPressed", "wait 1s", "tap WorldSelectMachineController.GoToSelectedWorld", "wait 1s", "screen");

		Assert.Contains("machineNameText [Text, LocalizeMe] \"Space Station\"", Screen(output, 1));
		Assert.Contains("PopupWorldLocked/popup/gotchaButton [Button]", Screen(output, 1));
		Assert.DoesNotContain("PopupWorldLocked/popup/buyWithGemsButton", Screen(output, 1));
		Assert.DoesNotContain("[exception]", output);
	}

	// A world whose window has not started yet is no place to be: the profile goes back to Sunny Farm and no world button shows.
	[Fact]
	public void WorldNotOpenYet_SendsTheProfileBack()
	{
		string resources = TheStart.CopyOfResources(model => model.Replace("\"2026-01-01 00:00:00\"", "\"2099-01-01 00:00:00\"").Replace("\"2030-12-31 23:59:59\"", "\"2099-12-31 23:59:59\""));

		string output = TheStart.RunWithResources(WithProfile("\"premiumCurrency\":0,\"currentMachine\":\"MACHINE_0004\""), resources, "wait 3s", "screen");

		Assert.Contains("/Egg_001(Clone)", output);
		Assert.DoesNotContain("/Egg_005(Clone)", output);
		Assert.DoesNotContain("/Canvas/Buttons/TimeLimitedWorld ", output);
	}
}

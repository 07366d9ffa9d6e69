using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

// The daily rewards: the prize wheel, the chest with its Kiip moment, the daily tasks.
public class DailyRewardsTests
{
	// A player past the tutorial with 3 toys (what the wheel and the chest ask for), 500 coins and 50 gems.
	static string Profile(string more = "")
	{
		return TheStart.PastTheTutorial("\"collectedToys\":[\"TOY_001\",\"TOY_002\",\"TOY_003\"],\"eggsOpenedAllTime\":5,\"grabAttemptsAllTime\":5" + more);
	}

	// Today's tasks until resetAt: eggs grabbed 1 of 2, two tasks done and claimed, so 2 of the 3 for the bonus.
	static string Tasks(string resetAt)
	{
		string T(string id, string type, int amount, string reward, int group) =>
			$"\"{id}\":{{\"id\":\"{id}\",\"taskType\":\"{type}\",\"taskAmount\":{amount},\"rewardId\":\"{reward}\",\"taskGroup\":{group},\"rewardAmount\":1}}";
		return ",\"timeToResetDailyTasks\":\"" + resetAt + "\",\"dailyTasksAssigned\":{" + T("TASK_GRAB_EGG_2", "GRAB_EGG", 2, "REWARD_TASK_SMALL", 1) + ","
			+ T("TASK_OPEN_EGGS_2", "OPEN_EGGS", 2, "REWARD_TASK_SMALL", 2) + "," + T("TASK_CLEAR_MACHINE_1", "CLEAR_MACHINE", 1, "REWARD_TASK_MEDIUM", 3) + ","
			+ T("TASK_COMPLETED_TASK_3", "COMPLETED_TASK", 3, "REWARD_TASK_BONUS", 4) + "},\"dailyTasks\":{\"OPEN_EGGS\":-1,\"UNLOCK_TOYS\":0,\"CLEAR_MACHINE\":-1,"
			+ "\"SPEEDUP_EGG\":0,\"GRAB_EGG\":1,\"GRAB_COINS\":0,\"GRAB_GEMS\":0,\"COMPLETED_TASK\":2,\"RESET_MACHINE\":0},"
			+ "\"dailyTaskDone\":{\"TASK_OPEN_EGGS_2\":true,\"TASK_CLEAR_MACHINE_1\":true}";
	}

	// A copy of the data in which these rewards only ever give the one type (the other rows weigh 0).
	internal static string RewardsOnly(string type, params string[] rewardIds)
	{
		return TheStart.CopyOfResources(text =>
		{
			JObject model = JObject.Parse(text);
			foreach (JToken row in model["Rewards"]["Reward"])
				if (rewardIds.Contains((string)row["rewardId"]) && (string)row["type"] != type) row["weight"] = 0;
			return model.ToString();
		});
	}

	internal static int Shown(string screen, string label) => int.Parse(Regex.Matches(screen, label + " \\[Text\\] \"(\\d+)\"").Last().Groups[1].Value);

	// Daily spin: the free spin pays what it shows and is counted and saved, so for the rest of the day (after a restart too)
	// the wheel offers only the ad spin, which pays as well.
	[Fact]
	public void FreeSpinThenAdSpin_EachPaysOnce_AndTheFreeSpinIsGoneForTheDay()
	{
		string data = Profile(), resources = RewardsOnly("COINS", "REWARD_SPIN_0", "REWARD_SPIN_AD_0");

		string output = TheStart.RunWithResources(data, resources, "wait 3s", "tap DailySpinButtonController.OnButtonTap", "screen",
			"tap PopupDailySpinController.OnSpinButtonTap", "wait 13s", "screen", "tap PopupDailySpinController.OnSpinWithAdButtonTap", "wait 13s", "screen", "tap PopupDailySpinController.OnSpinButtonTap");
		string nextStart = TheStart.RunWithResources(data, resources, "wait 3s", "tap DailySpinButtonController.OnButtonTap", "screen");

		string[] screens = output.Split("> screen");
		Assert.Contains("freeButtonGO [Text] \"Free spin\"", screens[1]);
		int won = Shown(screens[2], "PopupGetCoin/popup/text");
		Assert.Equal(500 + won, Shown(screens[2], "Currencies/coins"));
		Assert.DoesNotContain("Free spin", screens[2]);
		Assert.Contains("adButtonGO [Text] \"Spin with an ad\"", screens[2]);
		Assert.Contains("[ironsource] rewarded video shown", screens[2]);
		Assert.Equal(500 + won + Shown(screens[3], "PopupGetCoin/popup/text"), Shown(screens[3], "Currencies/coins"));
		Assert.EndsWith("[host] the button for PopupDailySpinController.OnSpinButtonTap is not on screen\n> quit\nbye\n", output);
		Assert.DoesNotContain("[exception]", output);
		Assert.DoesNotContain("Free spin", nextStart);
		Assert.Contains("\"Spin with an ad\"", nextStart);
	}

	// Daily chest: the normal chest pays, then waits for its timer (its button gives way to the countdown); the premium one
	// pays through an ad; each opening's Kiip moment pays 5 gems.
	[Fact]
	public void NormalThenPremiumChest_PayWithTheirKiipGems_AndTheNormalOneWaitsForItsTimer()
	{
		string output = TheStart.RunWithResources(Profile(), RewardsOnly("GEMS", "REWARD_CHEST_NORMAL", "REWARD_CHEST_PREMIUM"),
			"wait 3s", "tap PopupDailyChestController.ToggleVisibility", "screen", "tap PopupDailyChestController.NormalButton", "wait 1s",
			"tap PopupDailyChestController.ToggleVisibility", "screen", "tap PopupDailyChestController.NormalButton",
			"tap PopupDailyChestController.PremiumButton", "wait 2s", "screen");

		string[] screens = output.Split("> screen");
		Assert.Contains("normalButton [Text] \"Open\"", screens[1]);
		Assert.DoesNotContain("normalButton [Text]", screens[2]);
		Assert.Matches("normalButtonTimer/countdownTextTMPro \\[TextMeshPro\\] \"0[12]:\\d\\d\"", screens[2]);
		Assert.Contains("premiumButton [Text] \"Open with an ad\"", screens[2]);
		Assert.Contains("[host] the button for PopupDailyChestController.NormalButton is not on screen", screens[2]);
		Assert.Contains("[ironsource] rewarded video shown", screens[2]);
		Assert.Equal(2, Regex.Matches(output, "\\[kiip\\] poptart shown for OpenChest").Count);
		Assert.Equal(50 + 2 + 5 + 5 + 5, Shown(screens[3], "Currencies/premiumCurrency"));
		Assert.DoesNotContain("[exception]", output);
	}

	// Daily tasks: a claw grab finishes the grab task, its reward is claimed, and with three tasks claimed the bonus is paid;
	// the popup counts down to the reset.
	[Fact]
	public void GrabFinishesTheTask_ItsRewardIsClaimed_ThenTheBonusForThree()
	{
		// an egg right under the claw, and more in the machine so that Clawbert has nothing to say
		string eggs = string.Join(",", new[] { 0, -1.8, 1.8, -1 }.Select(x =>
			$"{{\"positionX\":{x},\"positionY\":-0.2,\"quaternionW\":1,\"itemType\":\"Egg\",\"dataId\":\"EGG_001\"}}"));
		string data = Profile(Tasks(DateTime.Now.Date.AddDays(1).ToString("s")) + ",\"itemsInTheMachineByMachine\":{\"MACHINE_0001\":[" + eggs + "]}");

		string output = TheStart.Run(data, "wait 3s", "tap GrabButtonBehaviour.OnPointerDown", "wait 5s", "tap DailyTaskController.PressButton", "screen",
			"tap TaskController.ClaimReward", "screen", "tap PopupDailyTaskController.ClaimAllCompletedTasksButton", "wait 2s", "screen");

		string[] screens = output.Split("> screen");
		Assert.Contains("\"Grab eggs\"", screens[1]);
		Assert.Contains("/claim [Text] \"Claim\"", screens[1]);
		Assert.Equal(3, Regex.Matches(screens[1], "amount \\[Text\\] \"Completed!\"").Count);
		Assert.DoesNotContain("Claim the bonus", screens[1]);
		Assert.DoesNotContain("\"Claim\"", screens[2]);
		Assert.Contains("claimAllTasksButtonGO [Text] \"Claim the bonus\"", screens[2]);
		Assert.Contains("ClaimedRewardsGO [Text] \"Bonus claimed\"", screens[3]);
		Assert.DoesNotContain("Claim the bonus", screens[3]);
		Assert.Matches("PopupDailyTasks/popup/countdownTextTMPro \\[TextMeshPro\\] \"\\d", screens[3]);
		Assert.DoesNotContain("[exception]", output);
	}

	// Midnight: once the saved reset time has passed, the day's spins are cleared (the free spin is back) and new tasks replace
	// the old ones.
	[Fact]
	public void PastResetTime_BringsBackTheFreeSpinAndNewTasks()
	{
		string data = Profile(",\"timeToResetDailySpin\":\"2020-01-01T00:00:00\",\"dailySpinsDoneToday\":3,\"dailySpinsDoneInALifetime\":3"
			+ Tasks("2020-01-01T00:00:00"));

		string output = TheStart.Run(data, "wait 3s", "tap DailySpinButtonController.OnButtonTap", "screen",
			"tap DailySpinButtonController.OnButtonTap", "tap DailyTaskController.PressButton", "screen");

		string[] screens = output.Split("> screen");
		Assert.Contains("freeButtonGO [Text] \"Free spin\"", screens[1]);
		Assert.Equal(3, Regex.Matches(screens[2], "amount \\[Text\\] \"0 / \\d\"").Count);
		Assert.DoesNotContain("Completed!", screens[2]);
	}
}

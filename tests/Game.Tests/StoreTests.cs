using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.StandIn;
using Xunit;

public class StoreTests
{
	// A plain profile after the tutorial (the game saves it again encrypted); extra: more PlayerData fields.
	internal static string NewProfile(int coins, int gems, string extra = "")
	{
		return TheStart.PastTheTutorial("\"coins\":" + coins + ",\"premiumCurrency\":" + gems + extra);
	}

	// limitedOfferTime yesterday noon: the starter pack's window is today, until midnight.
	internal static string InOfferWindow => ",\"limitedOfferTime\":\"" + DateTime.Now.Date.AddDays(-1).AddHours(12).ToString("yyyy-MM-ddTHH:mm:ss") + "\"";

	static string LastScreen(string output) => TheStart.Screens(output)[^1];

	// Store: two coin packs bought with gems, a real-money pack refused (billing answers unpaid), too few gems for the third coin pack refused;
	// the free-gems button leads to the offer wall, whose popup then closes.
	[Fact]
	public void Store_CoinPacksForGems_PremiumPackUnpaid_TooFewGemsRefused()
	{
		string data = NewProfile(500, 50);

		string output = TheStart.Run(data, "wait 3s", "tap StoreButtonController.OnStoreButtonTap",
			"tap StoreItemController.BuyItem", "tap PopupBuyCoins.BuyCoins", "wait 1s", "tap PopupGetCoinController.HidePopup",
			"tap StoreItemController#2.BuyItem", "tap PopupBuyCoins.BuyCoins", "wait 1s", "tap PopupGetCoinController.HidePopup",
			"tap StoreItemController#3.BuyItem", "tap PopupBuyCoins.BuyCoins", "wait 1s",
			"tap StoreItemController#4.BuyItem", "wait 1s", "screen", "tap PopupStoreController.OpenOfferWallPopUp", "wait 1s",
			"tap OfferWallStuff.ShowOfferWall", "tap PopupBaseController.HidePopup", "wait 1s", "screen");

		string screen = TheStart.Screens(output)[0];
		Assert.Contains("Currencies/coins [Text] \"950\"", screen);
		Assert.Contains("Currencies/premiumCurrency [Text] \"30\"", screen);
		Assert.DoesNotContain("PopupBuyCoins/popup", screen);
		Assert.DoesNotContain("store.coins_large_PURCHASED", output);
		Assert.Contains("[billing] purchase store.gems_small: not paid", output);
		Assert.Contains("[ironsource] offer wall shown", output);
		Assert.DoesNotContain("/PopupOfferWallExit/popup", LastScreen(output));
		Assert.DoesNotContain("/PopupStore/popup ", LastScreen(output));
		Assert.DoesNotContain("[exception]", output);
		Assert.Contains("Currencies/coins [Text] \"950\"", TheStart.Run(data, "wait 3s", "screen"));
	}

	// Starter pack: in its window the offer shows its countdown and price; buying it answers unpaid and grants nothing, not
	// even a change to the next coin prize.
	[Fact]
	public void StarterPack_InItsWindow_ShowsCountdownAndPrice_UnpaidGrantsNothing()
	{
		string output = TheStart.RunWithResources(NewProfile(500, 50, InOfferWindow), DailyRewardsTests.RewardsOnly("COINS", "REWARD_CHEST_NORMAL"), "wait 3s",
			"tap LimitedOfferController.OnButtonTap", "screen", "tap PopupBuyLimitedOffer.BuyOffer", "wait 1s", "screen",
			"tap PopupDailyChestController.ToggleVisibility", "tap PopupDailyChestController.NormalButton", "wait 2s", "screen");

		Assert.Matches("LimitedOffer/timerToHideButton/countdownTextTMPro \\[TextMeshPro\\] \"\\d", output);
		Assert.Contains("PopupStarterPack/popup/price [Text] \"$2.99\"", output);
		Assert.Contains("[billing] purchase com.rensavia.clawberta.starterpack: not paid", output);
		Assert.Contains("Currencies/premiumCurrency [Text] \"50\"", TheStart.Screens(output)[1]);
		Assert.Equal(500 + DailyRewardsTests.Shown(LastScreen(output), "PopupGetCoin/popup/text"), DailyRewardsTests.Shown(LastScreen(output), "Currencies/coins"));
		Assert.DoesNotContain("[exception]", output);
	}

	// Starter pack: with more than a day left to the offer's end (limitedOfferTime early today), the button waits for the
	// offer's last day, which starts at the next midnight, less than a day away.
	[Fact]
	public void StarterPack_BeforeItsLastDay_CountsDownToThatDay()
	{
		string fields = ",\"limitedOfferTime\":\"" + DateTime.Now.Date.AddSeconds(30).ToString("yyyy-MM-ddTHH:mm:ss") + "\"";
		string output = TheStart.Run(NewProfile(500, 50, fields), "wait 3s", "screen");

		Assert.Matches("LimitedOffer/timerToActivate/countdownTextTMPro \\[TextMeshPro\\] \"((1?\\d|2[0-3])h|\\d\\d:)", output);
		Assert.DoesNotContain("[exception]", output);
	}

	// Hat selector: the chicken hat bought with coins and equipped (the claw swaps), the top hat bought with gems, the crown's
	// real-money purchase answers unpaid; the top hat then worn from the shelf (also on the next start).
	[Fact]
	public void HatSelector_BuyWithCoinsAndEquip_BuyWithGems_CrownUnpaid()
	{
		string data = NewProfile(500, 12);

		string output = TheStart.Run(data, "wait 3s", "tap HatSelectorButtonController.OnButtonTap",
			"tap HatCollectionItemController#2.OnCollectionItemClick", "tap PopupHatSelectorController.BuySelectedHat",
			"tap PopupConfirmBuyHatController.ConfirmBuyHat", "tap PopupGetHatController.OnEquipTap", "wait 1s", "screen",
			"tap HatCollectionItemController#3.OnCollectionItemClick", "tap PopupHatSelectorController.BuySelectedHat",
			"tap PopupConfirmBuyHatController.ConfirmBuyHat", "wait 1s", "tap PopupGetHatController.ToggleVisibility",
			"tap HatCollectionItemController#4.OnCollectionItemClick", "tap PopupHatSelectorController.BuySelectedHat", "wait 1s", "screen",
			"tap HatCollectionItemController#3.OnCollectionItemClick", "tap PopupHatSelectorController.OnEquipNowTap", "wait 1s", "screen");

		Assert.Contains("/Claw_Hat_001(Clone)", TheStart.Screens(output)[0]);
		string screen = TheStart.Screens(output)[1];
		Assert.Contains("Currencies/coins [Text] \"480\"", screen);
		Assert.Contains("Currencies/premiumCurrency [Text] \"4\"", screen);
		Assert.Contains("HatSelector/hatName [Text, LocalizeMe] \"Golden Crown\"", screen);
		Assert.Contains("[billing] purchase store.hat_crown: not paid", output);
		Assert.Contains("/Claw_Hat_002(Clone)", LastScreen(output));
		Assert.DoesNotContain("[exception]", output);
		Assert.Contains("/Claw_Hat_002(Clone)", TheStart.Run(data, "wait 3s", "screen"));
	}

	// Hat gacha: a spin paid with gems and one with tickets each give a hat not owned yet (no duplicate reward); then "got them all".
	[Fact]
	public void HatGacha_GemAndTicketSpins_GiveTheUnownedHats_ThenGotThemAll()
	{
		string data = NewProfile(500, 50, ",\"ownedHats\":[\"HAT_000\",\"HAT_001\",\"HAT_002\",\"HAT_003\"],\"inGameCurrency\":{\"tickets\":3}");

		string output = TheStart.Run(data, "wait 3s", "tap HatSelectorButtonController.OnButtonTap", "tap PageButtonController.OnTap",
			"tap HatGachaController.SpinForAHatWithGems", "wait 1s", "screen", "tap PopupGetHatController.ToggleVisibility", "wait 1s",
			"tap HatGachaController.SpinForAHatWithTickets", "wait 1s", "screen");

		Assert.Contains("PopupGetHat/popup/hatName [Text, LocalizeMe] \"Pirate Hat\"", output);
		Assert.Contains("PopupGetHat/popup/hatName [Text, LocalizeMe] \"Candy Beanie\"", output);
		string screen = LastScreen(output);
		Assert.Contains("HatGacha/GotEmAllGO [Text, LocalizeMe] \"You got them all!\"", screen);
		Assert.Contains("Currencies/premiumCurrency [Text] \"40\"", screen);
		Assert.DoesNotContain("[exception]", output);
	}

	// Too few gems for a hat or a gacha spin: nothing is charged or given, the store opens instead.
	[Theory]
	[InlineData("tap HatCollectionItemController#3.OnCollectionItemClick", "tap PopupHatSelectorController.BuySelectedHat")]
	[InlineData("tap PageButtonController.OnTap", "tap HatGachaController.SpinForAHatWithGems")]
	public void TooFewGems_OpensTheStore_ChargesNothing(string open, string buy)
	{
		string output = TheStart.Run(NewProfile(500, 5), "wait 3s", "tap HatSelectorButtonController.OnButtonTap", open, buy, "wait 1s", "screen");

		string screen = LastScreen(output);
		Assert.Contains("/PopupStore/popup [", screen);
		Assert.DoesNotContain("/PopupConfirmBuyHat/popup [", screen);
		Assert.DoesNotContain("/PopupGetHat/popup [", screen);
		Assert.Contains("Currencies/premiumCurrency [Text] \"5\"", screen);
	}
}

// Billing switched to paid, which only test code may do, in this process (one boot of the game here): the starter pack and
// a gem pack are each granted once, and the starter pack's offer has then expired.
public class StorePaidTests
{
	[Fact]
	public void PaidPurchases_AreGrantedOnce_ThenTheStarterPackExpires()
	{
		string data = StoreTests.NewProfile(500, 50, StoreTests.InOfferWindow);
		var log = new List<string>();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
		Host.Logged += log.Add;
		StandIn.Servers.StartAll();
		try
		{
			Scenes.Register();
			Host.LoadFirstScene();
			Host.RunSeconds(3);
			BillingStandIn.paid = true;
			Host.Tap("LimitedOfferController.OnButtonTap");
			Host.RunFrames(5);
			Host.Tap("PopupBuyLimitedOffer.BuyOffer");
			Host.RunSeconds(1);
			Host.Tap("StoreButtonController.OnStoreButtonTap");
			Host.RunFrames(5);
			Host.Tap("StoreItemController#4.BuyItem");
			Host.RunSeconds(1);

			PlayerManager player = PlayerManager.Instance;
			Assert.Equal(50 + 50 + 25, player.GetPremiumCurrency());
			Assert.Equal(500 + 3000, player.GetCoins());
			Assert.Equal(3, player.GetInGameCurrencyAmount("tickets"));
			Assert.Null(player.CalculateTimeLimitedOffer());
			Assert.False(GameObject.Find("/Canvas/Popups/PopupStarterPack").transform.Find("popup/limitedOfferButton").gameObject.activeSelf);
			Assert.DoesNotContain(log, line => line.StartsWith("[exception]"));
		}
		finally
		{
			BillingStandIn.paid = false;
			Host.Logged -= log.Add;
			Host.Reset();
			StandIn.Servers.StopAll();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
		}
	}
}

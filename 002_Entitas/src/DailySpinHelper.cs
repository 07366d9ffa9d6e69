/*
 * Decides daily spin eligibility and reward from collected toys, the lifetime and today's spin
 * counts, a configured ad-spin limit and whether an ad is ready. The first spin each day is the
 * normal one, and later ones are ad spins.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DailySpinHelper {
	public static bool IsDailySpinAvailable () {
		int toysCount = PlayerManager.Instance.GetcollectedToys ().Count;
		Config configLimit = Config.GetConfig ("daily_spin_unlock_toy_amount");

		// A missing config entry keeps the spin locked; with a value of "5", five collected toys
		// unlock it.
		return configLimit != null && toysCount >= int.Parse (configLimit.value);
	}

	public static string GetRewardIdByPlayerProgress () {
		// The player's first spin ever uses the spin entry for zero toys rather than the current
		// one.
		if (PlayerManager.Instance.GetDailySpinsDoneInALifetime () == 0) {
			DailySpin firstDailySpin = DailySpin.GetDailySpinByAmountOfToys (0);
			return IsNormalDailySpin () ? firstDailySpin.rewardId : firstDailySpin.adRewardId;
		} else {
			return IsNormalDailySpin () ? DailySpin.GetCurrentDailySpin ().rewardId : DailySpin.GetCurrentDailySpin ().adRewardId;
		}
	}

	public static List<Reward> GetListOfRewardsByPlayerProgress () {
		return Reward.GetRewardsById (GetRewardIdByPlayerProgress ());
	}

	public static bool IsNormalDailySpin () {
		return PlayerManager.Instance.GetDailySpinsDoneToday () <= 0;
	}

	public static bool IsAdDailySpin () {
		int dailyAdSpinsLimit = int.Parse (Config.GetConfig ("daily_spin_ad_spins_limit").value);
		// With a limit of 3, counts 1 to 3 allow an ad spin, so a day holds one normal spin and up
		// to three ad spins.
		bool isDailyAdSpin = PlayerManager.Instance.GetDailySpinsDoneToday () >= 1 && PlayerManager.Instance.GetDailySpinsDoneToday () <= dailyAdSpinsLimit && AdManager.Instance.IsReady ();
		return isDailyAdSpin;
	}

	public static bool AreAllSpinsDoneForToday () {
		int dailyAdSpinsLimit = int.Parse (Config.GetConfig ("daily_spin_ad_spins_limit").value);
		// The day is done once the count passes the limit, or once it reaches the limit while no
		// ad is ready.
		bool wasAllSpinsDoneToday = PlayerManager.Instance.GetDailySpinsDoneToday () > dailyAdSpinsLimit || (!AdManager.Instance.IsReady () && PlayerManager.Instance.GetDailySpinsDoneToday () >= dailyAdSpinsLimit);
		return wasAllSpinsDoneToday;
	}
}

/*
 * Describes which reward ids a daily spin gives once the player owns a given number of toys.
 * Prefetch points a static list at the DAO daily spin data, and lookups choose the entry with the
 * highest toy threshold the player has reached and cache it per toy count. Prefetch must run
 * before the first lookup, since a lookup over the empty list caches null for that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class DailySpin : BaseDAO
{
	public string id;
	public int amountOfToys;
	public string rewardId;
	public string adRewardId;

	public DailySpin()
	{

	}

	public DailySpin(DailySpin copy)
	{
		if (copy == null)
		{
			return;
		}

		this.id = copy.id;
		this.amountOfToys = copy.amountOfToys;
		this.rewardId = copy.rewardId;
		this.adRewardId = copy.adRewardId;
	}

	static List<DailySpin> allDailySpinsData = new List<DailySpin>();
	static Dictionary<int, DailySpin> dailySpinDataPerToyAmount = new Dictionary<int, DailySpin>();

	static void ProcessAllDailySpinData()
	{
		allDailySpinsData = DAO.Instance.data.Rewards.DailySpin;
	}

	/// <summary>
	/// Picks the greatest amountOfToys not above toysOwned. Example: thresholds 0, 5 and 10 with
	/// toysOwned 7 keep 0 and 5, the loop raises the maximum to 5, and the entry at 5 is returned
	/// and cached under 7. When no threshold fits, null is cached and returned.
	/// </summary>
	public static DailySpin GetDailySpinByAmountOfToys(int toysOwned)
	{
		if (dailySpinDataPerToyAmount.ContainsKey(toysOwned))
		{
			return dailySpinDataPerToyAmount[toysOwned];
		}

		List<DailySpin> currenlyAvailableSpins = allDailySpinsData.Where(x => x.amountOfToys <= toysOwned).ToList();

		int maxAmountOfToysFound = 0;

		// For toysOwned of 0 or below the loop is skipped, so only an entry with exactly 0 toys
		// can match.
		if (toysOwned > maxAmountOfToysFound)
		{
			foreach (DailySpin currentSpin in currenlyAvailableSpins)
			{
				if (currentSpin.amountOfToys <= toysOwned && currentSpin.amountOfToys > maxAmountOfToysFound)
				{
					maxAmountOfToysFound = currentSpin.amountOfToys;
				}
			}
		}

		DailySpin bestSpin = currenlyAvailableSpins.Where(y => y.amountOfToys == maxAmountOfToysFound).FirstOrDefault();

		dailySpinDataPerToyAmount.Add(toysOwned, bestSpin);

		return bestSpin;
	}

	/// <summary>
	/// Uses the player's collected toy count as the key, so the result follows the size of the
	/// collection.
	/// </summary>
	public static DailySpin GetCurrentDailySpin()
	{
		return GetDailySpinByAmountOfToys(Singleton<PlayerManager>.Instance.GetcollectedToys().Count);
	}

	public static void Prefetch()
	{
		ProcessAllDailySpinData();
	}
}

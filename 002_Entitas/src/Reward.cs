/*
 * Describes one weighted reward entry within a reward group. The static part groups all DAO
 * rewards by rewardId on first use or on Prefetch, hands out copies of a group, and draws from a
 * group by weight without picking an entry twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;
using Jalvinix.Common;

[Serializable]
public class Reward : BaseDAO
{
	public string rewardId;
	public string type;
	public string itemId;
	public int weight;
	public int quantity;

	public Reward()
	{

	}

	public Reward(Reward copy)
	{
		if (copy == null)
		{
			return;
		}

		this.rewardId = copy.rewardId;
		this.type = copy.type;
		this.itemId = copy.itemId;
		this.weight = copy.weight;
		this.quantity = copy.quantity;
	}

	static Dictionary<string, List<Reward>> rewardsById = new Dictionary<string, List<Reward>>();
	static Dictionary<string, int> rewardsWeightById = new Dictionary<string, int>();

	/// <summary>
	/// Appends without checking earlier runs, so a second run lists each reward twice and doubles
	/// each weight total; GetRewardsById calls it only while the dictionary is empty.
	/// </summary>
	static void ProcessAllRewards()
	{
		foreach (Reward reward in DAO.Instance.data.Rewards.Reward)
		{
			if (rewardsById.ContainsKey(reward.rewardId) == false)
			{
				rewardsById.Add(reward.rewardId, new List<Reward>());
				rewardsWeightById.Add(reward.rewardId, 0);
			}

			rewardsById[reward.rewardId].Add(reward);
			rewardsWeightById[reward.rewardId] += reward.weight;
		}
	}

	/// <summary>
	/// Returns a new list each time, which matters because GetRandomRewardById removes drawn
	/// entries from the list it receives. Unknown keys yield an empty list.
	/// </summary>
	public static List<Reward> GetRewardsById(string key)
	{
		if (rewardsById.Count <= 0)
		{
			ProcessAllRewards();
		}

		if (rewardsById.ContainsKey(key))
		{
			return new List<Reward>(rewardsById[key]);
		}

		return new List<Reward>();
	}

	public static List<Reward> GetRandomRewardById(string key, int amount)
	{
		List<Reward> rewardsByKey = GetRewardsById(key);

		return GetRandomRewardById(rewardsByKey, amount);
	}

	/// <summary>
	/// Draws without replacement: each pass recomputes the weights and their sum from what is left,
	/// then moves the chosen entry from rewardsByKey into the result. Example: weights 5, 3 and 2
	/// with amount 2 draw once from a sum of 10, then from the two that remain. A negative index
	/// adds nothing but still uses up one of amount, so the result can be shorter than amount.
	/// </summary>
	public static List<Reward> GetRandomRewardById(List<Reward> rewardsByKey, int amount)
	{
		List<Reward> rewards = new List<Reward>();

		while (amount > 0)
		{
			List<int> weights = rewardsByKey.Select(x => x.weight).ToList();

			int weightSum = rewardsByKey.Sum(x => x.weight);

			int rewardChoiceIndex = Utils.ReturnRandomElementWithWeight(weights, weightSum);

			if (rewardChoiceIndex >= 0)
			{
				rewards.Add(rewardsByKey[rewardChoiceIndex]);
				rewardsByKey.RemoveAt(rewardChoiceIndex);
			}

			amount--;
		}

		return rewards;
	}

	public static void Prefetch()
	{
		ProcessAllRewards();
	}
}

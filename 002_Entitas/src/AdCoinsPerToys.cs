/*
 * Pairs an amount of toys with a coin reward; the copy constructor copies both fields and leaves
 * defaults when given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class AdCoinsPerToys : BaseDAO
{
    public int amountOfToys;
    public int coinsReward;

	public AdCoinsPerToys()
	{
		
	}

	public AdCoinsPerToys(AdCoinsPerToys copy)
	{
		if (copy == null)
		{
			return;
		}

		this.amountOfToys = copy.amountOfToys;
        this.coinsReward = copy.coinsReward;
	}
}

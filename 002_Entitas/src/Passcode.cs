/*
 * Links a passcode string to what it gives, an amount and a reward id; the copy constructor copies
 * all four fields unless given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Passcode : BaseDAO
{
	public string passcode;
	public string gives;
	public int amount;
	public string rewardId;

	public Passcode()
	{

	}

	public Passcode(Passcode copy)
	{
		if (copy == null)
		{
			return;
		}

		this.passcode = copy.passcode;
		this.gives = copy.gives;
		this.amount = copy.amount;
		this.rewardId = copy.rewardId;
	}
}

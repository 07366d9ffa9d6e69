/*
 * Describes one in-app purchase: what it gives by name, type, amount and prefab, what it charges
 * by type, amount and prefab, plus an item prefab and a buy description. The copy constructor
 * copies all ten fields and leaves defaults when given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class IAP : BaseDAO
{
	public string id;
	public string givenName;
	public string givenType;
	public int givenAmount;
	public string givenPrefab;
	public string chargesType;
	public int chargesAmount;
	public string chargesPrefab;
	public string itemPrefab;
	public string descriptionBuy;

	public IAP()
	{

	}

	public IAP(IAP copy)
	{
		if (copy == null)
		{
			return;
		}

		this.id = copy.id;
		this.givenName = copy.givenName;
		this.givenType = copy.givenType;
		this.givenAmount = copy.givenAmount;
		this.givenPrefab = copy.givenPrefab;
		this.chargesType = copy.chargesType;
		this.chargesAmount = copy.chargesAmount;
		this.chargesPrefab = copy.chargesPrefab;
		this.itemPrefab = copy.itemPrefab;
		this.descriptionBuy = copy.descriptionBuy;
	}
}

/*
 * Describes a currency with its id, text keys, maximum and asset paths. A static list is filled
 * lazily from the DAO minigame data by GetAllInGameCurrencies or Prefetch, and GetCurrencyMaximum
 * reads only that list, so one of them must run first. GetCurrency reads the DAO list directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Currency : BaseDAO
{
	public string id;
	public string titleKey;
	public string descriptionKey;
	public string name;
	public int max;
	public string assetPath;
	public string collectionAssetPath;
	public string atlasName;

	public Currency()
	{

	}

	public Currency(Currency copy)
	{
		if (copy == null)
		{
			return;
		}

		this.id = copy.id;
		this.titleKey = copy.titleKey;
		this.descriptionKey = copy.descriptionKey;
		this.name = copy.name;
		this.max = copy.max;
		this.assetPath = copy.assetPath;
		this.collectionAssetPath = copy.collectionAssetPath;
		this.atlasName = copy.atlasName;
	}

	static List<Currency> allCurrencies = new List<Currency>();

	public static void Prefetch()
	{
		GetAllInGameCurrencies();
	}

	/// <summary>
	/// Loads the list only while it is empty, then returns the ids in DAO order as a new list.
	/// </summary>
	public static List<string> GetAllInGameCurrencies()
	{
		if (allCurrencies.Count == 0)
		{
			allCurrencies = DAO.Instance.data.Minigame.Currency;
		}

		return allCurrencies.Select(x => x.id).ToList();
	}

	/// <summary>
	/// Returns 0 both for an unknown id and for any id asked for before the list was loaded.
	/// </summary>
	public static int GetCurrencyMaximum(string currencyId)
	{
		Currency _currency = allCurrencies.Where(x => x.id == currencyId).FirstOrDefault();

		if (_currency != null)
		{
			return _currency.max;
		}

		return 0;
	}

	/// <summary>
	/// COIN maps to id "coin", GEM to "gem", and every other value falls back to "coin"; the result
	/// is null if the DAO has no entry with that id.
	/// </summary>
	public static Currency GetCurrency(Currencies currency)
	{
		if (currency == Currencies.COIN)
		{
			return DAO.Instance.data.Minigame.Currency.Where(x => x.id == "coin").FirstOrDefault();
		}

		if (currency == Currencies.GEM)
		{
			return DAO.Instance.data.Minigame.Currency.Where(x => x.id == "gem").FirstOrDefault();
		}

		return DAO.Instance.data.Minigame.Currency.Where(x => x.id == "coin").FirstOrDefault();
	}
}

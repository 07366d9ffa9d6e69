/*
 * Describes one language entry with its localization, key, flag path and an available string; the
 * copy constructor copies all four fields unless given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Languages : BaseDAO
{
	public string localization;
	public string localization_key;
	public string flagPath;
	public string available;

	public Languages()
	{

	}

	public Languages(Languages copy)
	{
		if (copy == null)
		{
			return;
		}

		this.localization = copy.localization;
		this.localization_key = copy.localization_key;
		this.flagPath = copy.flagPath;
		this.available = copy.available;
	}
}

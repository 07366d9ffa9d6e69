/*
 * Stores key, value and type strings from the DAO parameters and looks entries up by key through a
 * static cache that lives for the whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public partial class Config : BaseDAO
{
	public string key;
	public string value;
	public string type;

	private static Dictionary<string, Config> cachedConfigs = new Dictionary<string, Config>();

	public Config()
	{

	}

	public Config(Config copy)
	{
		if (copy == null)
		{
			return;
		}

		this.key = copy.key;
		this.value = copy.value;
		this.type = copy.type;
	}

	/// <summary>
	/// Only found entries are cached, so a missing key is searched again on every call and yields
	/// null. With duplicate keys the first in DAO order wins, and a null key throws from the
	/// dictionary lookup.
	/// </summary>
	public static Config GetConfig(string key)
	{
		if (cachedConfigs.ContainsKey(key) == false)
		{
			Config config = DAO.Instance.data.Parameters.Config.Where(x => x.key == key).FirstOrDefault();

			if (config != null)
			{
				cachedConfigs.Add(key, config);
				return config;
			}

			return null;
		}

		return cachedConfigs[key];
	}
}

/*
 * Describes one achievement by name, id, type and amount, and lists every achievement held in the
 * DAO parameters data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Achievement : BaseDAO
{
    public string name;
    public string id;
	public string type;
    public int amount;

	public Achievement()
	{
		
	}

	public Achievement(Achievement copy)
	{
		if (copy == null)
		{
			return;
		}

		this.name = copy.name;
        this.id = copy.id;
		this.type = copy.type;
        this.amount = copy.amount;
	}

	/// <summary>
	/// Builds a fresh list on each call, so callers may add or remove entries without touching the
	/// DAO list, though the Achievement objects themselves are shared.
	/// </summary>
	public static List<Achievement> GetAll()
	{
		List<Achievement> achievements = new List<Achievement>();

		foreach (Achievement achievement in DAO.Instance.data.Parameters.Achievement)
		{
			achievements.Add(achievement);
		}
		
		return achievements;
	}
}

/*
 * Pairs a route name with a uri string; the copy constructor copies both unless given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Route : BaseDAO
{
	public string route;
	public string uri;

	public Route()
	{

	}

	public Route(Route copy)
	{
		if (copy == null)
		{
			return;
		}

		this.route = copy.route;
		this.uri = copy.uri;
	}
}

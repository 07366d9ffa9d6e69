/*
 * Describes one notification with id, type, integer time, title and message; the copy constructor
 * duplicates every field or leaves defaults when given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Notification : BaseDAO
{
	public string id;
	public string type;
	public int time;
	public string title;
	public string message;

	public Notification()
	{

	}

	public Notification(Notification copy)
	{
		if (copy == null)
		{
			return;
		}

		this.id = copy.id;
		this.type = copy.type;
		this.time = copy.time;
		this.title = copy.title;
		this.message = copy.message;
	}
}

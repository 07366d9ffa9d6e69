/*
 * Holds a title, description and icon for a taskType string; the copy constructor copies all four
 * fields unless given null.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class TaskTypeConfig : BaseDAO
{
	public string taskType;
	public string title;
	public string description;
	public string icon;

	public TaskTypeConfig()
	{

	}

	public TaskTypeConfig(TaskTypeConfig copy)
	{
		if (copy == null)
		{
			return;
		}

		this.taskType = copy.taskType;
		this.title = copy.title;
		this.description = copy.description;
		this.icon = copy.icon;
	}
}

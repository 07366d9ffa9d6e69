/*
 * Describes one task: its type, target amount, reward id and amount, and the group it belongs to.
 * Prefetch sorts all DAO tasks into per-group lists, and GetTaskByGroup then picks one task from a
 * group at random with a shared System.Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Task : BaseDAO
{
	public string id;
	public string taskType;
	public int taskAmount;
	public string rewardId;
	public int taskGroup;
	public int rewardAmount;

	public Task()
	{

	}

	public Task(Task copy)
	{
		if (copy == null)
		{
			return;
		}

		this.id = copy.id;
		this.taskType = copy.taskType;
		this.taskAmount = copy.taskAmount;
		this.rewardId = copy.rewardId;
		this.taskGroup = copy.taskGroup;
		this.rewardAmount = copy.rewardAmount;
	}

	static Dictionary<int, List<Task>> tasksPerGroup = new Dictionary<int, List<Task>>();
	static System.Random rnd = new System.Random();

	/// <summary>
	/// Appends without clearing, so running it a second time lists each task twice in its group.
	/// </summary>
	static void TasksPerGroup()
	{
		List<Task> tasks = DAO.Instance.data.Tasks.Task;

		foreach (Task task in tasks)
		{
			if (tasksPerGroup.ContainsKey(task.taskGroup) == false)
			{
				tasksPerGroup.Add(task.taskGroup, new List<Task>());
			}

			tasksPerGroup[task.taskGroup].Add(task);
		}

	}

	public static void Prefetch()
	{
		TasksPerGroup();
	}

	/// <summary>
	/// Shuffles the indexes 0 to count-1 by random sort keys and returns the task at the first one,
	/// so amount only needs to be at least 1; with 0 the taken list is empty and indexing it
	/// throws. Returns null for an unknown group or before Prefetch.
	/// </summary>
	public static Task GetTaskByGroup(int group, int amount = 1)
	{
		if (tasksPerGroup.ContainsKey(group))
			return tasksPerGroup[group][Enumerable.Range(0, tasksPerGroup[group].Count).OrderBy(x => rnd.Next()).Take(amount).ToList()[0]];

		return null;
	}
}

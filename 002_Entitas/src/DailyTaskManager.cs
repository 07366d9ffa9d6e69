/*
 * Looks up task definitions and task-type configs from the loaded data, and builds a set of daily
 * tasks. Task lookups rebuild their dictionary from the data on every call. Type configs are
 * cached the first time each one is found.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DailyTaskManager : Singleton<DailyTaskManager> {

    private Dictionary<string, TaskTypeConfig> taskTypeConfigs = new Dictionary<string, TaskTypeConfig>();
    private Dictionary<string, Task> allTasks = new Dictionary<string, Task>();

    /// <summary>
    /// The dictionary is cleared first so repeated calls do not hit duplicate keys; two data tasks
    /// sharing an id would still make Dictionary.Add throw.
    /// </summary>
    private void Init() {
        allTasks.Clear();
        foreach(var task in DAO.Instance.data.Tasks.Task) {
            allTasks.Add(task.id, task);
        }
    }

    public Task GetTaskById(string taskId) {
        Init();
        if (allTasks.ContainsKey(taskId)) {
            return allTasks[taskId];
        }
        return null;
    }

	public Dictionary<string, Task> GetRandomDailyTasks(int amount = 4) {
        var r = new Dictionary<string, Task>();
		for (var i = 0; i < amount; i++) {
            // Draws one task from each group 1 through amount; if two draws share an id, Add
            // throws.
            var task = new Task(Task.GetTaskByGroup((i + 1), 1));
            r.Add(task.id, task);
        }
        return r;
	}

    public TaskTypeConfig GetTaskTypeConfig(string taskType) {
        if (taskTypeConfigs.ContainsKey(taskType)) {
            return taskTypeConfigs[taskType];
        } else {
            // Misses are not cached, so an unknown type is searched again on every call and
            // returns null.
            var config = DAO.Instance.data.Tasks.TaskTypeConfig.FirstOrDefault(x => x.taskType == taskType);
            if (config != null) {
                taskTypeConfigs.Add(taskType, config);
            }
            return config;
        }
    }
}

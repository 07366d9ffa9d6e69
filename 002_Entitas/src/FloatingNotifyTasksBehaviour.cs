/*
 * Fills a daily-task toast with the task's localized title in upper case and the player's progress
 * toward the target. Once the target is reached, a check mark replaces the icon. A tap refreshes
 * the daily tasks popup and shows it if it is hidden. Both methods share the popup controller
 * cached in pdtc, which is looked up the first time it is needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FloatingNotifyTasksBehaviour : FloatingNotifyBehaviour
{
	[SerializeField]
	private Text taskName;

	[SerializeField]
	private GameObject checkGO;

	private TaskTypeConfig taskTypeConfig;

	private PopupDailyTaskController pdtc;

	public void Init(Task task)
	{
		if (pdtc == null)
		{
			pdtc = Singleton<PopupManager>.Instance.GetPopup("PopupDailyTasks").GetComponent<PopupDailyTaskController>();
		}
		taskTypeConfig = Singleton<DailyTaskManager>.Instance.GetTaskTypeConfig(task.taskType);
		Util.AddUniqueComponent<LocalizeMe>(taskName.gameObject).UpdateLocalizationKey(taskTypeConfig.title);
		taskName.text = taskName.text.ToUpper();
		Dictionary<string, int> dailyTasks = Singleton<PlayerManager>.Instance.GetDailyTasks();
		// The indexer throws if the player's task dictionary has no entry for this task type.
		int taskProgress = dailyTasks[task.taskType];
		SetProgress(taskProgress, task.taskAmount);
		checkGO.SetActive(taskProgress >= task.taskAmount);
		icon.SetActive(!checkGO.activeSelf);
		SetOnToastPressed(GoToDailyTasks);
	}

	public void GoToDailyTasks()
	{
		if (pdtc == null)
		{
			pdtc = Singleton<PopupManager>.Instance.GetPopup("PopupDailyTasks").GetComponent<PopupDailyTaskController>();
		}
		if (pdtc == null)
		{
			return;
		}
		pdtc.RefreshInfo();
		if (!pdtc.IsVisible())
		{
			pdtc.ToggleVisibility();
		}
	}
}

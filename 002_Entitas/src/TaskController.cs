/*
 * Shows one daily task row, with title, description, progress bar and claim button, and lets the
 * player claim its reward. Init binds the task, looks up the config for its type to get the icon
 * and localization keys, and subscribes to PlayerManager's daily-task-completed event. Refresh
 * recomputes the texts and the completed or claimable state. Progress comes from PlayerManager's
 * daily task dictionary, keyed by task type, where -1 marks a finished task. Claiming grants the
 * reward through RewardManager, marks the task claimed and has the daily task popup recheck its
 * own claim button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TaskController : MonoBehaviour
{

	[SerializeField]
	Text title;
	[SerializeField]
	Text description;
	[SerializeField]
	Text amount;
	[SerializeField]
	GameObject taskCompletedGO;
	[SerializeField]
	Animator taskCompletedAnimator;
	[SerializeField]
	BlinkingColorBehaviour blinkingColorBehaviour;
	[SerializeField]
	GameObject claim;
	[SerializeField]
	Slider amountOfTaskCompleted;
	[SerializeField]
	Transform iconTransform;
	[SerializeField]
	GameObject unlockingBarGO;


	PopupDailyTaskController pdtc;
	string descriptionKey;

	int howMany;
	Task task;
	TaskTypeConfig taskConfig;

	public void Init (string description, Task task, PopupDailyTaskController popup)
	{
		this.task = task;
		this.pdtc = popup;
		descriptionKey = description;

		// The first config whose taskType matches supplies the icon and the title and description
		// keys.
		taskConfig = Singleton<DAO>.Instance.data.Tasks.TaskTypeConfig.FirstOrDefault (x => x.taskType == task.taskType);

		Instantiate(Resources.Load(taskConfig.icon) as GameObject, iconTransform, false);

		// Removing the handler before adding it means a second Init on the same row still leaves
		// exactly one subscription.
		Singleton<PlayerManager>.Instance.OnCompletedDailyTask -= TaskCompleted;
		Singleton<PlayerManager>.Instance.OnCompletedDailyTask += TaskCompleted;
		howMany = task.taskAmount;
		SetTexts();
	}

	public void Refresh()
	{
		SetTexts();
		// A claimed task still counts as complete for the badge, but the animation only runs while
		// the task is complete and unclaimed.
		bool complete = Singleton<PlayerManager>.Instance.IsTaskComplete (task.id) || Singleton<PlayerManager>.Instance.IsTaskClaimed(task.id);
		taskCompletedGO.SetActive(complete);
		ActivateTaskCompletedAnimator(complete && !Singleton<PlayerManager>.Instance.IsTaskClaimed(task.id));
		unlockingBarGO.SetActive(!complete);
	}

	private void SetTexts()
	{
		Dictionary<string, int> dailyTasks = Singleton<PlayerManager>.Instance.GetDailyTasks ();
		// The localized texts are format strings whose {0} receives the target amount.
		title.text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText (taskConfig.title), howMany);
		description.text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText (taskConfig.description),howMany);
		// -1 means the task type is finished, so the completed label replaces the counter;
		// otherwise 3 done of 5 shows "3 / 5".
		if (dailyTasks [task.taskType] == -1) {
			amount.text = Singleton<LocalizationManager>.Instance.GetLocalizationText ("taskprefab_completed");
		} else {
			amount.text = dailyTasks [task.taskType] + " / " + howMany.ToString ();
		}
		// Float division, so 3 of 5 gives 0.6 rather than an integer 0.
		amountOfTaskCompleted.value = ((float)dailyTasks [task.taskType] / (float)howMany);
		claim.SetActive (Singleton<PlayerManager>.Instance.IsTaskComplete (task.id));
	}

	public void ClaimReward()
	{
		// Moves PopupGetCoinController.lastCoinsAdAt to 50 seconds before now, as the store
		// entry's BuyItem also does.
		PopupGetCoinController.lastCoinsAdAt = Time.time - 50f;

		// Records DAILYCHECKLIST under LastEggToOpen before the reward is granted.
		PlayerPrefs.SetString ("LastEggToOpen", "DAILYCHECKLIST");
		
		Singleton<RewardManager>.Instance.RewardPlayerRandomAmountOfRewards (task.rewardId, task.rewardAmount, true);
		this.claim.SetActive (false);
		Singleton<PlayerManager>.Instance.MarkTaskAsClaimed (task.id);
		taskCompletedGO.SetActive(true);
		ActivateTaskCompletedAnimator(false);

		// Runs after the task is marked claimed, so the popup sees the new state.
		pdtc.CheckClaimButton();
	}

	/// <summary>
	/// Both components are optional. Turning them off also stops the blinking and resets the
	/// rotation and scale the animator may have left partway through.
	/// </summary>
	private void ActivateTaskCompletedAnimator(bool activate)
	{
		if (taskCompletedAnimator != null) {
			taskCompletedAnimator.enabled = activate;
		}

		if (blinkingColorBehaviour != null)
		{
			blinkingColorBehaviour.enabled = activate;

			// If it's not going to blink anymore...
			if (!activate)
			{
				// stop everything
				blinkingColorBehaviour.StopBlinking();
			}
		}

		// Reset transforms
		if (!activate && taskCompletedAnimator != null)
		{
			taskCompletedAnimator.gameObject.transform.localRotation = Quaternion.identity;
			taskCompletedAnimator.gameObject.transform.localScale = Vector3.one;
		}
	}

	void TaskCompleted(string taskCompleted)
	{
		// Compares the event value with the description key passed to Init, not with the task id.
		if (descriptionKey == taskCompleted && claim != null) {
			claim.SetActive (Singleton<PlayerManager>.Instance.IsTaskComplete (task.id));
		}
	}

	void OnDestroy ()
	{
		// Skips the unsubscribe when no PlayerManager instance exists.
		if (Singleton<PlayerManager>.Instance != null) {
			Singleton<PlayerManager> .Instance.OnCompletedDailyTask -= TaskCompleted;
		}
	}
}

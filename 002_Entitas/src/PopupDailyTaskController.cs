/*
 * Runs the daily task list. After init it subscribes to the countdown, to PlayerManager's reset
 * event and to its task-completion event. It then builds one TaskController row for each assigned
 * task except the complete-all checklist, which appears as the claim button instead. The countdown
 * and the claim button replace each other. A reset tears the rows down and runs Init again.
 */
using System.Collections;
using System.Collections.Generic;
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class PopupDailyTaskController : PopupBaseController
{
    #region Serialized Fields
    [SerializeField] private GameObject taskGO;
    [SerializeField] private GameObject verticalGrid;
    /// <summary>
    /// Not serialized. Init reads it from this same GameObject.
    /// </summary>
    private TimerBehaviour timer;
    [SerializeField] private GameObject timerGO;
    [SerializeField] private GameObject claimAllTasksButtonGO;
    #endregion
    #region Privates
    private List<TaskController> tasks = new List<TaskController>();
    #endregion

    private Task TaskCompletedAllConfig;

    [SerializeField] private GameObject ClaimedRewardsGO;
    [SerializeField] private GameObject NotClaimedRewardsGO;
    [SerializeField] private Text TextTimer;

    private TimerBehaviour claimedTimer;

    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        Init();
    }

    /// <summary>
    /// Init runs again from ChangeDailyTasks. Clearing the list and removing each handler before
    /// adding it keeps one subscription and no stale rows.
    /// </summary>
    private void Init()
    {
        tasks.Clear();
        timer = this.gameObject.GetComponent<TimerBehaviour>();

        timer.OnTimerReachedZero -= ChangeDailyTasks;
        timer.OnTimerReachedZero += ChangeDailyTasks;
        PlayerManager.Instance.OnResetDailyTasks -= ChangeDailyTasks;
        PlayerManager.Instance.OnResetDailyTasks += ChangeDailyTasks;
        PlayerManager.Instance.OnCompletedDailyTask -= CompletedAllTasks;
        PlayerManager.Instance.OnCompletedDailyTask += CompletedAllTasks;

        // The checklist task. Its taskType filters it out of the rows, and its id is matched in
        // the completion event and in claims.
        TaskCompletedAllConfig = PlayerManager.Instance.ReturnCompletedAllTask();

        InstantiateTasks();

        if (PlayerManager.Instance.IsTaskClaimed(TaskCompletedAllConfig.id))
        {
            ShowClaimedReward();
        }

        CheckClaimButton();
    }

    public void CheckClaimButton()
    {
        bool active = PlayerManager.Instance.IsAbleToClaimRewardForAllTasks();
        timerGO.SetActive(!active);
        claimAllTasksButtonGO.SetActive(active);
    }

    /// <summary>
    /// Refreshes every row and restarts the countdown to the next reset.
    /// </summary>
    public void RefreshInfo()
    {
        foreach (var task in tasks)
        {
            task.Refresh();
        }

        timer.StartCountdown(PlayerManager.Instance.GetTimeToResetDailyTask());
        CheckClaimButton();
    }

    private void InstantiateTasks()
    {
        foreach (var task in PlayerManager.Instance.GetDailyTasksAssigned())
        {
            if (task.Value.taskType != TaskCompletedAllConfig.taskType)
            {
                GameObject instantiated = Instantiate(taskGO, verticalGrid.transform, false);
                instantiated.GetComponent<TaskController>().Init(task.Key, task.Value, this);

                tasks.Add(instantiated.GetComponent<TaskController>());
            }
        }

    }

    /// <summary>
    /// Order matters here. Init rebuilds the tasks list that RefreshInfo then iterates, and
    /// removing the rows first avoids duplicates.
    /// </summary>
    private void ChangeDailyTasks()
    {
        PlayerManager.Instance.ResetDailyTasksAtTimer();
        timer.StopTimer();
        Utils.RemoveAllChildren(verticalGrid.transform);
        HideClaimedReward();
        Init();
        RefreshInfo();
    }

    /// <summary>
    /// Pressing A restarts the reset countdown and pressing D stops it.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            timer.StartCountdown(PlayerManager.Instance.GetTimeToResetDailyTask());
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            timer.StopTimer();
        }
    }

    /// <summary>
    /// Ignores every completion except the checklist's own id.
    /// </summary>
    private void CompletedAllTasks(string taskCompleted)
    {
        if (taskCompleted == TaskCompletedAllConfig.id)
        {
            claimAllTasksButtonGO.SetActive(true);
            timerGO.SetActive(false);
        }
    }

    public void ClaimAllCompletedTasksButton()
    {
        // The IsTaskClaimed check means repeated taps grant the reward only once.
        if (!PlayerManager.Instance.IsTaskClaimed(TaskCompletedAllConfig.id))
        {
            Task checklistTask = PlayerManager.Instance.GetTaskFromAssigned(TaskCompletedAllConfig.id);
            RewardManager.Instance.RewardPlayerRandomAmountOfRewards(checklistTask.rewardId, checklistTask.rewardAmount, true);
            PlayerManager.Instance.MarkTaskAsClaimed(TaskCompletedAllConfig.id);

            ShowClaimedReward();
        }
    }

    /// <summary>
    /// Grants the checklist reward and marks it claimed without checking IsTaskClaimed first, so
    /// each call grants it again.
    /// </summary>
    public void ClaimChecklistCheat()
    {
        Task checklistTask = PlayerManager.Instance.GetTaskFromAssigned(TaskCompletedAllConfig.id);
        Debug.Log("CHEAT: " + checklistTask.rewardId + "__" + checklistTask.taskType);
        RewardManager.Instance.RewardPlayerRandomAmountOfRewards(checklistTask.rewardId, checklistTask.rewardAmount, true);
        PlayerManager.Instance.MarkTaskAsClaimed(TaskCompletedAllConfig.id);

        ClaimedRewardsGO.SetActive(true);
    }

    /// <summary>
    /// Both this method and HideClaimedReward point the countdown text at TextTimer.
    /// </summary>
    private void ShowClaimedReward()
    {
        timer.countdownText = TextTimer;

        ClaimedRewardsGO.SetActive(true);
        NotClaimedRewardsGO.SetActive(false);
    }

    private void HideClaimedReward()
    {
        timer.countdownText = TextTimer;

        ClaimedRewardsGO.SetActive(false);
        NotClaimedRewardsGO.SetActive(true);
        claimAllTasksButtonGO.SetActive(false);
        timerGO.SetActive(true);
    }

    /// <summary>
    /// The PlayerManager check guards the case where the singleton is gone before this popup.
    /// </summary>
    private void OnDestroy()
    {
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.OnCompletedDailyTask -= CompletedAllTasks;
            PlayerManager.Instance.OnResetDailyTasks -= ChangeDailyTasks;
        }
        if (this.timer != null)
        {
            timer.OnTimerReachedZero -= ChangeDailyTasks;
        }
    }

    public void debug()
    {
        PlayerManager.Instance.ResetDailyTasks();
        ChangeDailyTasks();
    }

}

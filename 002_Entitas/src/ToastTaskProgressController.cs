/*
 * Shows floating toasts for daily-task progress and for progress toward unlocking worlds. Events
 * from PlayerManager and MachineManager push ids onto two queues, and a coroutine per queue shows
 * one toast at a time. Each coroutine waits while a toast of its kind is active or Clawbert is
 * talking, and for worlds also while any popup is open, then recurses until its queue is empty. A
 * swipe on either toast hides both, and OnDisable stops all coroutines and unsubscribes the
 * manager events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToastTaskProgressController : MonoBehaviour {

    [SerializeField]
    FloatingNotifyTasksBehaviour floatingNotifyTasksBehaviour;
    [SerializeField]
    FloatingNotifyWorldsBehaviour floatingNotifyWorldsBehaviour;

    [SerializeField]
    GameObject debugObjects;

    /// <summary>
    /// Set while a world or task coroutine has dequeued an item, and cleared when either finds its
    /// queue empty; only the world path reads it, to avoid starting a second coroutine.
    /// </summary>
    private bool showingAToast;

    Queue<string> tasksToShow = new Queue<string>();
    Queue<string> machinesProgressToShow = new Queue<string>();

    // Use this for initialization
    IEnumerator Start () {
        while (!InitializationManager.Instance.IsReady()) {
            yield return null;
        }

        PlayerManager.Instance.OnCompletedDailyTask += this._ShowFloatingTasksNotify;
        PlayerManager.Instance.OnDailyTaskIncreased += this._ShowFloatingTasksNotify;
        MachineManager.Instance.OnMachineUnlockProgress += this._ShowFloatingWorldsNotify;

        SwipeDetectorController tasksSwipeDetector = floatingNotifyTasksBehaviour.GetComponent<SwipeDetectorController>();
        SwipeDetectorController worldsSwipeDetector = floatingNotifyWorldsBehaviour.GetComponent<SwipeDetectorController>();

        if (tasksSwipeDetector != null) {
            tasksSwipeDetector.OnSwipeEvent += this.DismissToast;
        }

        if (worldsSwipeDetector != null) {
            worldsSwipeDetector.OnSwipeEvent += this.DismissToast;
        }

        if (this.debugObjects != null) {
            this.debugObjects.SetActive(false);
        }
    }

    /// <summary>
    /// Any swipe direction hides both toasts, which releases the coroutines' wait loops.
    /// </summary>
    private void DismissToast(SwipeDetectorController.Direction direction) {
        floatingNotifyWorldsBehaviour.gameObject.SetActive(false);
        floatingNotifyTasksBehaviour.gameObject.SetActive(false);
    }

    private void _ShowFloatingWorldsNotify(string machineId, int ownedToys, int totalNeededToys) {
        // Before the tutorial is done, and for machines already unlocked, progress is dropped
        // rather than queued.
        if (!PlayerManager.Instance.IsTutorialDone()) {
            return;
        }

        if (PlayerManager.Instance.IsMachineUnlocked(machineId)) {
            return;
        }

        machinesProgressToShow.Enqueue(machineId);

        // The event arguments are used only for the first call; each shown toast takes its id from
        // the queue and recomputes the counts, with owned toys read from the current collection.
        if (!IsToastShowing()) {
            StartCoroutine(ShowFloatingWorldsNotify(machineId, ownedToys, totalNeededToys));
        }
        
    }

    private void _ShowFloatingTasksNotify(string taskId) {
        if (!PlayerManager.Instance.IsTutorialDone()) {
            return;
        }

        tasksToShow.Enqueue(taskId);

        // Starts a coroutine only while no task toast is visible, relying on the one already
        // waiting to reach the new id.
        if (!floatingNotifyTasksBehaviour.gameObject.activeSelf) {
            StartCoroutine(this.ShowFloatingTasksNotify());
        }        
    }
    IEnumerator ShowFloatingWorldsNotify(string machineId, int ownedToys, int totalNeededToys) {

        yield return new WaitForSeconds(0.1f);
        while (floatingNotifyWorldsBehaviour.gameObject.activeSelf || PopupManager.Instance.GetOpenPopupsAmount() > 0 || Util.GetClawbertSpeakObject().isClawbertTalking) {
            yield return null;
        }

        // An empty queue ends the chain and clears showingAToast, so the next world event starts a
        // new coroutine.
        if (this.machinesProgressToShow == null || this.machinesProgressToShow.Count == 0) {
            showingAToast = false;
            yield break;
        }

        showingAToast = true;

        machineId = machinesProgressToShow.Dequeue();
        ownedToys = PlayerManager.Instance.GetcollectedToys().Count;
        totalNeededToys = MachineManager.Instance.GetMachine(machineId).toysToUnlockAmount;

        floatingNotifyWorldsBehaviour.Init(machineId, ownedToys, totalNeededToys);

        floatingNotifyWorldsBehaviour.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.15f);

        // Recursing re-enters the wait loop, which holds until this toast is hidden, then shows
        // the next queued machine.
        yield return ShowFloatingWorldsNotify(machineId, ownedToys, totalNeededToys);


    }

    IEnumerator ShowFloatingTasksNotify() {

        yield return new WaitForSeconds(0.1f);        
        while (floatingNotifyTasksBehaviour.gameObject.activeSelf|| Util.GetClawbertSpeakObject().isClawbertTalking) {
            yield return null;
        }
        
        if (this.tasksToShow == null || this.tasksToShow.Count == 0) {
            showingAToast = false;
            yield break;
        }

        showingAToast = true;
        var taskId = this.tasksToShow.Dequeue();
        var theTask = DailyTaskManager.Instance.GetTaskById(taskId);

        // A task id that DailyTaskManager cannot find is dropped without a toast, and the loop
        // moves on.
        if (theTask != null) {

            floatingNotifyTasksBehaviour.gameObject.SetActive(true);

            floatingNotifyTasksBehaviour.Init(theTask);
        }

        yield return new WaitForSeconds(0.15f);

        yield return this.ShowFloatingTasksNotify();
    }

    private bool IsToastShowing() {
        return showingAToast;
    }

    private void OnDisable() {
        this.StopAllCoroutines();

        if(PlayerManager.Instance != null) {
            PlayerManager.Instance.OnCompletedDailyTask -= this._ShowFloatingTasksNotify;
            PlayerManager.Instance.OnDailyTaskIncreased -= this._ShowFloatingTasksNotify;
        }

        if(MachineManager.Instance != null) {
            MachineManager.Instance.OnMachineUnlockProgress -= this._ShowFloatingWorldsNotify;
        }
    }

    public void DebugShowWorldsToast() {
    }
}

/*
 * Keeps the puzzle-gallery button locked until the player has collected as many toys as the config
 * value puzzles_unlock_amount_of_toys. The state is rechecked on enable and on each new toy
 * unlocked in a machine. Pressing the button opens the gallery on the page of the current puzzle
 * in the current machine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Jalvinix.Common;


public class PuzzleButtonController : MonoBehaviour {

    [SerializeField]
    NotifyController notifyController;
    [SerializeField]
    GameObject enabled;
    [SerializeField]
    GameObject disabled;

    [SerializeField]
    Button button;

    // Locked until Start has loaded the threshold.
    int amountOfToys = int.MaxValue;
    /// <summary>
    /// Set once Start has subscribed. Unity runs OnEnable before the first Start, so before this
    /// flag is set OnEnable must not subscribe, or the handler would be added twice.
    /// </summary>
    bool started;

    IEnumerator Start() {
        while(!InitializationManager.Instance.IsReady()) {
            yield return  null;
        }

        PlayerManager.Instance.OnNewToyUnlockedInMachine += PlayerManager_Instance_OnNewToyUnlockedInMachine;
        started = true;

        // int.Parse throws if the config value is not a whole number, which leaves the threshold
        // at int.MaxValue.
        this.amountOfToys = int.Parse(Config.GetConfig("puzzles_unlock_amount_of_toys").value);

        // Called directly to apply the loaded threshold right away; the machine id is not used.
        PlayerManager_Instance_OnNewToyUnlockedInMachine(string.Empty);
    }

    private void OnEnable() {
        // Start listens first; enabled again, the button listens again to what OnDisable let go.
        if(started) {
            PlayerManager.Instance.OnNewToyUnlockedInMachine += PlayerManager_Instance_OnNewToyUnlockedInMachine;
        }
        CheckPuzzleButtonState();
    }

    private void PlayerManager_Instance_OnNewToyUnlockedInMachine(string machineId) {
        CheckPuzzleButtonState();
    }

    void CheckPuzzleButtonState() {
        if(PlayerManager.Instance.GetcollectedToys().Count >= this.amountOfToys) {
            enabled.SetActive(true);
            disabled.SetActive(false);
            button.enabled = true;
        }else {
            enabled.SetActive(false);
            disabled.SetActive(true);
            button.enabled = false;
        }
    }

    public void OpenPopup() {
        // Same rule as CheckPuzzleButtonState, so a call while the button is locked does nothing.
        if(PlayerManager.Instance.GetcollectedToys().Count < this.amountOfToys) {
            return;
        }
        PopupPuzzleGalleryController popupPuzzleGallery = PopupManager.Instance.GetPopup("PopupPuzzleGallery").GetComponent<PopupPuzzleGalleryController>();

        if(popupPuzzleGallery != null) {
            string machineId = PlayerManager.Instance.GetCurrentMachine();
            Debug.Log(machineId + " ASDas " + PlayerManager.Instance.GetCurrentPuzzleId());
            // Pages start at 1, so a puzzle at index 0 opens page 1.
            int page = PuzzleConfig.GetPuzzleIndexInMachine(machineId, PlayerManager.Instance.GetCurrentPuzzleId()) + 1;

            popupPuzzleGallery.Init(machineId, page);

            popupPuzzleGallery.ShowPopup();
        }

        if(notifyController != null) {
            notifyController.OnClick();
        }

    }

    void OnDisable() {
        if(PlayerManager.Instance != null) {
            PlayerManager.Instance.OnNewToyUnlockedInMachine -= PlayerManager_Instance_OnNewToyUnlockedInMachine;
        }
    }
}

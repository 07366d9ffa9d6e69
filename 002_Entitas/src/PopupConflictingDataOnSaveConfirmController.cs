/*
 * Resolves a save conflict by deleting the player's data and quitting.
 */
using UnityEngine;

public class PopupConflictingDataOnSaveConfirmController : PopupBaseController {
    public void Quit() {
        Singleton<PlayerManager>.Instance.DeletePlayerData();
        Application.Quit();
    }
}

/*
 * Lets the player choose between local progress and a downloaded save. Init stores the Google Play
 * controller and the downloaded PlayerData, and fills the text with both toy counts. The two
 * buttons then either keep the local data or replace the player with the downloaded one, so Init
 * must run before either button is used.
 */
using UnityEngine;

public class PopupOnlineSavedData : PopupBaseController
{
    GooglePlayController gpc;
    string loadedData;
    PlayerData pd;

    [SerializeField]
    UnityEngine.UI.Text text;

    public void Init(GooglePlayController gpc, PlayerData pd)
    {
        this.gpc = gpc;
        this.pd = pd;
        // The localized template gets the downloaded save's toy count as {0} and the current local
        // count as {1}; for example 12 and 30 fill those two slots.
        text.text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText("splash_popupConflictingData_popup_text"),
            pd.collectedToys.Count, Singleton<PlayerManager>.Instance.GetcollectedToys().Count);
    }

    public void LocalButton()
    {
        gpc.ContinueWihtCheckForProgress();
        this.HidePopup();
    }

    public void OnlineButton()
    {
       
        Singleton<PlayerManager>.Instance.SetPlayer(pd, () => {
            PopupManager.Instance.GetPopup("PopupConflictingDataOnSaveConfirm").GetComponent<PopupConflictingDataOnSaveConfirmController>().ShowPopup();
        });

        this.HidePopup();
    }

    void ResetMiniGame()
    {

        var gameController = GameObject.Find("/GameController");
        if (gameController != null) {
            GameController gc = gameController.GetComponent<GameController>();
            if (gc != null) {
                gc.ResetMinigame();
            }
        }

        var gameMimic = GameObject.Find("/GameMimicController");
        if(gameMimic != null) {
            GameMimicController gmc = gameMimic.GetComponent<GameMimicController>();
            if(gmc != null) {
                gmc.ResetMinigame();
            }
        }

    }
}

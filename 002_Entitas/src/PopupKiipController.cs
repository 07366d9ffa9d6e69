/*
 * Shows this popup when a Kiip save-moment finishes successfully, and lets a button open the Kiip
 * poptart.
 */
using UnityEngine;
using UnityEngine.UI;


public class PopupKiipController : PopupBaseController
{
    #region MONOBEHAVIOUR_METHODS
    void Start()
    {
        Kiip.onSaveMomentFinishedEvent += Kiip_onSaveMomentFinishedEvent;
    }

    private void Kiip_onSaveMomentFinishedEvent(bool success)
    {
        if (success)
        {
            ShowPopup();
        }
    }
    #endregion


    #region MAIN_METHODS
    public void OpenPoptart()
    {
        Kiip.showPoptart();
    }
    #endregion
}

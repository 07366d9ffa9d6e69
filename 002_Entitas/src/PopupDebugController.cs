/*
 * A debug popup that hides itself on Start and offers public calls that switch on a success or an
 * error indicator.
 */
using UnityEngine;
using DG.Tweening;
using Entitas;
using Jalvinix;
using UnityEngine.UI;

public class PopupDebugController : PopupBaseController
{
    #region own serialized fields
    [SerializeField] private GameObject debugPrefab;
    [SerializeField] private GameObject grid;
    [SerializeField] private GameObject Success;
    [SerializeField] private GameObject Error;
    #endregion

    void Start()
    {
        HidePopup();
    }

    /// <summary>
    /// Nothing in this class turns the indicators off again.
    /// </summary>
    public void ShowSuccess()
    {
        Success.SetActive(true);
    }

    public void ShowError()
    {
        Error.SetActive(true);
    }

    #region CHEAT BUTTONS
    void GiveAllToys()
    {
    }

    void GiveSomeToys()
    {
    }

    void GiveCurrencies()
    {
    }

    void GiveTickets()
    {
    }

    void ResetPlayer()
    {
    }

    void GiveInGameCurrencies()
    {
    }
    #endregion 
}

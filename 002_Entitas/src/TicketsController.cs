/*
 * Chooses whether to show the ticket group or the button that opens the hat prize machine. Init
 * hides every child of this object and of the tickets-on transform, then activates one of the two.
 * Init runs on every enable, and again once Start has waited, a frame at a time, for
 * initialization to finish.
 */
using Jalvinix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TicketsController : MonoBehaviour
{

    [SerializeField]
    private Transform ticketsOnTransform;

    [SerializeField]
    private Transform TicketGroupTransform;

    [SerializeField]
    private Transform GoSpinGachaMachineButton;
    // Start is called before the first frame update
    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        Jalvinix.Common.Utils.HideAllChildren(ticketsOnTransform);
        Jalvinix.Common.Utils.HideAllChildren(transform);

        int ticketsAmount = PlayerManager.Instance.GetInGameCurrencyAmount("tickets");
        // The spin cost comes from config; with a cost of 5, holding 5 tickets shows the button
        // and holding 4 shows the group.
        if(ticketsAmount >= int.Parse(Config.GetConfig("hat_gacha_spin_amount_tickets").value) )
        {
            GoSpinGachaMachineButton.gameObject.SetActive(true);
        }
        else
        {
            TicketGroupTransform.gameObject.SetActive(true);
        }
    }

    public void GoToHatMachineGacha()
    {
        var popupHatSelectorController = PopupManager.Instance.GetPopup("PopupHatSelector").GetComponent<PopupHatSelectorController>();
        popupHatSelectorController.Init(null);
        popupHatSelectorController.ShowPopup();

        // The popup is set up and shown first, then switched to the machine view.
        popupHatSelectorController.ShowHatMachineGacha();
    }
}

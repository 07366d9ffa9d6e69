/*
 * Shows one child of the ticket group per ticket held, redrawing on enable and on every change to
 * the tickets currency. Start subscribes to the change event and OnDestroy unsubscribes.
 */
using Jalvinix;
using UnityEngine;

public class TicketsShowController : MonoBehaviour
{
    [SerializeField]
    private Transform ticketGroup;
    private void Start()
    {
        PlayerManager.Instance.OnChangeInGameCurrency += OnChangeOfTicketAmount;
    }

    public void Init()
    {
        Jalvinix.Common.Utils.HideAllChildren(ticketGroup);

        int ticketsAmount = PlayerManager.Instance.GetInGameCurrencyAmount("tickets");
        // Children are taken in order, so with 3 tickets and 5 slots the first 3 show and the last
        // 2 stay hidden.
        foreach (Transform ticketTransform in ticketGroup)
        {
            if (ticketsAmount > 0)
            {
                ticketTransform.gameObject.SetActive(true);
            }
            ticketsAmount--;
        }
    }

    private void OnEnable()
    {

        Init();
    }

    private void OnChangeOfTicketAmount(string currencyName, int oldAmount, int newAmount)
    {
        if (currencyName == "tickets")
        {
            Init();
        }
    }

    private void OnDestroy()
    {
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.OnChangeInGameCurrency -= OnChangeOfTicketAmount;
        }
    }
}

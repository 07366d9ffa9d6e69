/*
 * Shows the limited-offer notification button during the final day before the offer ends. Start
 * waits for initialization and asks PlayerManager for the end date: with none the notification is
 * removed, with more than a day left a countdown calls Init when the final day begins, otherwise
 * Init runs at once. Init reads the end date again, shows the notification and starts a second
 * countdown to the end date that removes it. Tapping the button toggles the starter pack popup,
 * which is looked up on first tap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LimitedOfferController : MonoBehaviour
{
    private PopupBuyLimitedOffer pblo;
    [SerializeField]
    private TimerBehaviour timerToActivate;
    [SerializeField]
    private TimerBehaviour timerToHideButton;

    private IEnumerator Start()
    {
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }

        var timer = Singleton<PlayerManager>.Instance.CalculateTimeLimitedOffer();

        // A null or empty result means there is no offer end date, so the notification is removed.
        if (timer == null || !timer.HasValue)
        {
            Singleton<NotificationButtonManager>.Instance.RemoveNotify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER);
        }
        else
        {
            //Wait until ready to show active button
            var endDate = timer.Value;

            // Seconds until the final day begins; e.g. an end date 3 days away gives 259200 -
            // 86400 = 172800, so the activation timer fires 2 days from now.
            var time = (endDate - UnbiasedTime.Instance.Now()).TotalSeconds - TimeSpan.FromDays(1).TotalSeconds;
            if ((endDate - UnbiasedTime.Instance.Now()).TotalSeconds > TimeSpan.FromDays(1).TotalSeconds)
            {
                timerToActivate.StartCountdown(UnbiasedTime.Instance.Now().AddSeconds(time));
                // Unsubscribing first keeps Init attached only once even if it was already added
                // to this timer.
                timerToActivate.OnTimerReachedZero -= Init;
                timerToActivate.OnTimerReachedZero += Init;
            }
            else
            {
                Init();
            }
        }
    }


    public void OnButtonTap()
    {
        if (pblo == null)
        {
            pblo = PopupManager.Instance.GetPopup("PopupStarterPack").GetComponent<PopupBuyLimitedOffer>();
        }
        pblo.ToggleVisibility();
    }

    public void DebugShowSpecialOfferIcon()
    {
    }

    public void DebugHideSpecialOfferIcon()
    {
    }

    public void DebugResetOneTimePurchase()
    {
    }

    private void Init()
    {
        var timer = Singleton<PlayerManager>.Instance.CalculateTimeLimitedOffer();
        if (timer == null || !timer.HasValue)
        {
            Singleton<NotificationButtonManager>.Instance.RemoveNotify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER);
        }
        else
        {
            var endDate = timer.Value;

            // Init reads the end date itself rather than trusting its caller, so if more than a
            // day still remains the notification is removed instead of shown.
            if ((endDate - UnbiasedTime.Instance.Now()).TotalSeconds > TimeSpan.FromDays(1).TotalSeconds)
            {
                Singleton<NotificationButtonManager>.Instance.RemoveNotify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER);
            }
            else
            {
                Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER, false);
                // This countdown ends at the offer's end date, where HideSpecialOfferIcon removes
                // the notification.
                timerToHideButton.StartCountdown(endDate);
                timerToHideButton.OnTimerReachedZero -= HideSpecialOfferIcon;
                timerToHideButton.OnTimerReachedZero += HideSpecialOfferIcon;
            }
        }
    }

    public void HideSpecialOfferIcon()
    {
        Singleton<NotificationButtonManager>.Instance.RemoveNotify(NotificationButtonManager.NotifyButtons.STARTER_PACK_OFFER);
    }

    private void OnDisable()
    {
        // Only the hide handler is detached here; the null check covers a timer that is unassigned
        // or already destroyed.
        if (timerToHideButton != null)
        {
            timerToHideButton.OnTimerReachedZero -= HideSpecialOfferIcon;
        }
    }
}

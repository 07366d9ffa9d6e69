/*
 * Shows or hides a badge for one NotifyButtons value; the badge is this object's child objects.
 * Start waits for initialization and then subscribes to NotificationButtonManager: a matching
 * notification shows the badge, and the ANY_NOTIFICATION button also follows the special event
 * either way. OnEnable and OnClick reapply the manager's stored state, which covers returning from
 * other scenes and clicks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NotifyController : MonoBehaviour
{
    public NotificationButtonManager.NotifyButtons button;

    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        NotificationButtonManager.Instance.OnNotifyButton += Notify;
        if (button == NotificationButtonManager.NotifyButtons.ANY_NOTIFICATION)
        {
            NotificationButtonManager.Instance.OnSpecialNotifyButton -= SpecialNotify;
            // Removing first keeps the handler from being attached twice.
            NotificationButtonManager.Instance.OnSpecialNotifyButton += SpecialNotify;
        }
    }

    private void Notify(NotificationButtonManager.NotifyButtons button)
    {
        // Unity's == treats a destroyed component as null, so an event that arrives late is
        // ignored.
        if (this == null)
        {
            return;
        }

        // This path only shows the badge; hiding comes from OnClick or the special event.
        if (this.button == button)
        {
            ChangeVisiblityContent(true);
        }
    }

    private void SpecialNotify(NotificationButtonManager.NotifyButtons button, bool visibility)
    {
        if (button == NotificationButtonManager.NotifyButtons.ANY_NOTIFICATION)
        {
            ChangeVisiblityContent(visibility);
        }
    }

    void OnEnable()
    {
        // apply current notify visibility to buttons returning from other scenes.
        ChangeVisiblityContent(NotificationButtonManager.Instance.HasBeenNotified(button));
    }

    private void ChangeVisiblityContent(bool visibility)
    {
        foreach (Transform content in this.transform)
        {
            content.gameObject.SetActive(visibility);
        }
    }

    public void OnClick()
    {
        NotificationButtonManager.Instance.RemoveNotify(button);
        ChangeVisiblityContent(NotificationButtonManager.Instance.HasBeenNotified(button));
    }

    private void OnDestroy()
    {
        if (NotificationButtonManager.Instance != null)
        {
            NotificationButtonManager.Instance.OnNotifyButton -= Notify;
            NotificationButtonManager.Instance.OnSpecialNotifyButton -= SpecialNotify;
        }
    }

}

/*
 * Shows a notification button during a date window, one second after Start. The button stays shown
 * until the target machine is unlocked or the notification was tapped on the same day of the
 * month. Tapping stops the checking, opens that machine's world through a
 * WorldSelectorButtonController, and stores the tap day in PlayerPrefs under notificationClicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpecialWorldNotification : MonoBehaviour
{
    public specialDateTime startTime;
    public specialDateTime endTime;
    public string notificationClicked;
    public string machineID;
    public GameObject notificationBTN;

    private System.DateTime dateStart;
    private System.DateTime dateEnd;
    WorldSelectorButtonController buttonController;

    private IEnumerator Start()
    {
        notificationBTN.SetActive(false);
        yield return new WaitForSeconds(1);

        System.DateTime now = UnbiasedTime.Instance.Now();
        // With isEveryYear the window uses the current year, so it recurs annually. Both dates
        // fall at midnight.
        dateStart = new System.DateTime(startTime.isEveryYear ? now.Year : startTime.year, startTime.month, startTime.day);
        dateEnd = new System.DateTime(endTime.isEveryYear ? now.Year : endTime.year, endTime.month, endTime.day);
        bool shouldCheck = false;

        // Both bounds are strict. For example, a window from Dec 20 to Dec 31 is open from just
        // after midnight on Dec 20 until the end of Dec 30.
        if (now > dateStart && now < dateEnd)
        {
            shouldCheck = true;
        }
        Debug.Log(this.name + ":" + shouldCheck);

        while (shouldCheck)
        {
            if (PlayerManager.Instance.IsMachineUnlocked(machineID) ||
                (PlayerPrefs.HasKey(notificationClicked) && PlayerPrefs.GetInt(notificationClicked, -5) == UnbiasedTime.Instance.Now().Day))
            {
                break;
            }
            else
            {
                notificationBTN.SetActive(true);
            }

            // The check repeats every frame until one of the stop conditions holds.
            yield return null;

        }

        yield return null;
    }

    public void OnNotificationTap()
    {

        StopCoroutine(Start());
        // Stopping all coroutines ends the check loop, so the button is not switched back on after
        // the tap.
        StopAllCoroutines();
        notificationBTN.SetActive(false);

        buttonController = GetComponent<WorldSelectorButtonController>();
        if (buttonController == null)
        {
            // The controller is added on demand if the object lacks one.
            buttonController = Util.AddUniqueComponent<WorldSelectorButtonController>(this.gameObject);
        }
        buttonController.GoToSpecificWorld(machineID);

        PlayerPrefs.SetInt(notificationClicked, UnbiasedTime.Instance.Now().Day);

    }
}

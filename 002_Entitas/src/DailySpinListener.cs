/*
 * Raises the daily spin notification when a new daily spin becomes available. Start waits for
 * initialization and checks once whether the reset time has passed. It then starts a coroutine
 * that waits for the tutorial and for the seconds to the next spin before firing
 * OnNewDailySpinAvailable. That event's handler, NewSpinAvailable, resets the popup timer and
 * notifies. A notification also goes out when the number of collected toys reaches a configured
 * unlock amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class DailySpinListener : MonoBehaviour {

	public delegate void NewDailySpinAvailable();

	public event NewDailySpinAvailable OnNewDailySpinAvailable;

	IEnumerator Start(){
		while(!Singleton<InitializationManager>.Instance.IsReady()){
			yield return null;
		}

		// Positive once the unbiased current time is past the stored reset time; for example,
		// 10:00:05 against a reset at 10:00:00 gives 5 seconds.
		if(TimeSpan.FromTicks(UnbiasedTime.Instance.Now().Ticks - Singleton<PlayerManager>.Instance.GetTimeToResetDailySpins().Ticks).TotalSeconds > 0){
			NewSpinAvailable();
		}

		StartCoroutine(CheckDailySpinAvailability());

		OnNewDailySpinAvailable += NewSpinAvailable;
		Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine += CheckDailySpinButtonAvailability;
	}

	void OnDisable() {
		OnNewDailySpinAvailable -= NewSpinAvailable;
	}

	void OnDestroy() {
		if (Singleton<PlayerManager>.Instance != null) {
			Singleton<PlayerManager>.Instance.OnNewToyUnlockedInMachine -= CheckDailySpinButtonAvailability;
		}
	}

	IEnumerator CheckDailySpinAvailability(){

		while(!TutorialHelper.IsTutorialDone()){
			yield return null;
		}

		double totalSecondsToNextSpin = Singleton<PlayerManager>.Instance.GetTotalSecondsToNextDailySpin();

		// A negative value skips the wait, and the event fires at once.
		if(totalSecondsToNextSpin >= 0){
			yield return new WaitForSeconds((float)totalSecondsToNextSpin);
		}

		if(OnNewDailySpinAvailable != null){
			OnNewDailySpinAvailable();
		}
	}

	void NewSpinAvailable(){
		if(DailySpinHelper.IsDailySpinAvailable()) {
			var popupDailySpin = Singleton<PopupManager>.Instance.GetPopup("PopupDailySpin");

			if(popupDailySpin != null && popupDailySpin.GetComponent<PopupDailySpinController>() != null){
				popupDailySpin.GetComponent<PopupDailySpinController>().ResetDailySpinsTimer();
			}

			Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.DAILY_SPIN, true);
		}
	}

	void CheckDailySpinButtonAvailability(string machineId){
        int amoutnOfCollectedToys = Singleton<PlayerManager>.Instance.GetcollectedToys().Count;
        Config config = Config.GetConfig("daily_spin_unlock_toy_amount");

        // Notifies only when the count equals the configured value exactly, so only the unlock
        // that reaches it triggers, not later ones.
        if (config != null && amoutnOfCollectedToys == int.Parse(config.value)){
            Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.DAILY_SPIN, true);
        }
    }
}

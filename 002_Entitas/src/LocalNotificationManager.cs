/*
 * Schedules local notifications while the app is paused and calls NotificationManager's ClearAll
 * and CancelAll on resume. Message definitions are read from the data by type once initialization
 * is done. On pause, notifications are built from the current game state: egg timers, machine
 * reset, retention, daily task reset, free slots and any queued extra messages. All of them go
 * through CreateLocalNotification with a delay in seconds and a badge count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using Jalvinix.Common;

public class LocalNotificationManager : Singleton<LocalNotificationManager> {
	private List<Notification> eggNotifications = new List<Notification>();
	private System.Random rnd = new System.Random ();
	private List<Notification> resetMachineNotification;
	private List<Notification> retentionNotifications = new List<Notification>();
	private List<Notification> freeSlotNotification;
	/// <summary>
	/// Title and message pairs queued by ExtraNotifications and sent on the next pause.
	/// </summary>
	private List<KeyValuePair<string, string>> extraNotifications = new List<KeyValuePair<string, string>>();

	/// <summary>
	/// Starts true, so IsReady reports ready even before Start has loaded the lists.
	/// </summary>
	private bool ready = true;
	public bool IsReady() {
		return ready;
	}

	private IEnumerator Start () {
		while (!InitializationManager.Instance.IsReady ()) {
			yield return null;
		}

		// Each list keeps the notifications of one type, and Start ends with OnResume.
		eggNotifications = DAO.Instance.data.Parameters.Notification.Where (x => x.type == "EGG_TIMER").ToList ();
		resetMachineNotification = DAO.Instance.data.Parameters.Notification.Where (x => x.type == "MACHINE_RESET").ToList ();
		retentionNotifications = DAO.Instance.data.Parameters.Notification.Where (x => x.type == "RETENTION").ToList ();
		freeSlotNotification = DAO.Instance.data.Parameters.Notification.Where (x => x.type == "FREE_SLOT").ToList ();
		ready = true;

		OnResume ();
	}

	public void ExtraNotifications (string title, string notification) {
		var extra = new KeyValuePair<string, string>(title, notification);
		extraNotifications.Add(extra);
	}

	private void SetupEggNotification() {
		//All Eggs on SlotsContainer/Slots
		//we take the time from the every eggs and calculate the time from UnbiasedTime.Instance.Now().

        var slots = PlayerManager.Instance.GetAllSlots();
		// Empty slots are null; only occupied slots are kept.
		var contains = new List<PlayerSlotContains>();
		foreach (PlayerSlotContains s in slots) {
			if (s != null) {
				contains.Add(s);
			}
		}

		if (contains.Count == 0) return;

        // Sorted by ready time so badge numbers rise with each egg and the last egg scheduled is
        // the latest to hatch.
        contains = contains.OrderBy(x => x.time).ToList();

        int indexNotifications = 0;
        if (eggNotifications == null || eggNotifications.Count == 0) {
            return;
        }
		// One random message is shared by all egg-ready notifications.
		Notification eggNotification = eggNotifications[rnd.Next(eggNotifications.Count)];
		var totlaEggTime = new TimeSpan();
		//create event for eggs
		foreach (var contain in contains) {
			if (contain != null) {
                var timeLeft = contain.time - UnbiasedTime.Instance.Now();
				// Eggs already hatched get no notification. For eggs due in 600 s and 7200 s, the
				// first gets delay 600 with badge 1 and the second gets 7200 with badge 2.
				if (timeLeft.TotalSeconds > 0) {
					indexNotifications ++;
					// Ends as the remaining time of the latest egg still hatching.
					totlaEggTime = timeLeft;
					CreateLocalNotification (NotificationManager.NotificationsType.EGG_TIMER, 
						LocalizationManager.Instance.GetLocalizationText(eggNotification.title), 
						LocalizationManager.Instance.GetLocalizationText(eggNotification.message), 
						timeLeft.TotalSeconds, 
						indexNotifications
					);
				}
			}
		}

		// Two follow-up reminders come after the latest egg, offset by Utils' 12 "h" and 24 "h"
		// spans. Each gets its own random message and the final badge count, so in the example
		// above both follow 7200 s and carry badge 2.
		if (indexNotifications > 0) {
			eggNotification = eggNotifications[rnd.Next(eggNotifications.Count)];
			CreateLocalNotification (
				NotificationManager.NotificationsType.EGG_TIMER, 
				LocalizationManager.Instance.GetLocalizationText(eggNotification.title), 
				LocalizationManager.Instance.GetLocalizationText(eggNotification.message), 
				totlaEggTime.Add(Utils.GetTimeSpan(12, "h")).TotalSeconds,
				indexNotifications
			);

			eggNotification = eggNotifications[rnd.Next(eggNotifications.Count)];
			CreateLocalNotification (
				NotificationManager.NotificationsType.EGG_TIMER,
				LocalizationManager.Instance.GetLocalizationText(eggNotification.title), 
				LocalizationManager.Instance.GetLocalizationText(eggNotification.message), 
				totlaEggTime.Add(Utils.GetTimeSpan(24, "h")).TotalSeconds,
				indexNotifications
			);
		}
	}

	private void SetupResetMachineContentNotification() {
		if (resetMachineNotification != null) {
			var resetTimes = PlayerManager.Instance.CalculateAllMachineResets ();
			if (resetTimes.Count == 0) return;

            // Only the first reset time in the list is used.
            var firstResetTime = resetTimes [0];
			if (firstResetTime > UnbiasedTime.Instance.Now ()) {
				// Entries with time 0 give the resetting message and time 1 the available one;
				// First throws if either is absent.
				var timeToReset = firstResetTime - UnbiasedTime.Instance.Now ();

				//Resetting
				var resetNotification = resetMachineNotification.Where(x => x.time == 0).First();
				//Available
				var availableNotification = resetMachineNotification.Where(x => x.time == 1).First();

				// The resetting message fires at the reset, and the available one follows a 12 "h"
				// span later.
				CreateLocalNotification (NotificationManager.NotificationsType.MACHINE_RESET, 
					LocalizationManager.Instance.GetLocalizationText(resetNotification.title), 
					LocalizationManager.Instance.GetLocalizationText(resetNotification.message), 
					timeToReset.TotalSeconds,
					-1
				);

				CreateLocalNotification (NotificationManager.NotificationsType.MACHINE_RESET, 
					LocalizationManager.Instance.GetLocalizationText(availableNotification.title), 
					LocalizationManager.Instance.GetLocalizationText(availableNotification.message), 
					timeToReset.Add(Utils.GetTimeSpan(12, "h")).TotalSeconds,
					-1
				);
			}
		}
	}

	private void SetupRetentionNotification() {
		foreach (var retention in retentionNotifications) {
			// Each retention entry's time is taken as a delay in seconds from now.
			var time = UnbiasedTime.Instance.Now ().AddSeconds (retention.time);
			var totalSeconds = (time - UnbiasedTime.Instance.Now ());

			CreateLocalNotification (NotificationManager.NotificationsType.RETENTION, 
				LocalizationManager.Instance.GetLocalizationText(retention.title), 
				LocalizationManager.Instance.GetLocalizationText(retention.message), 
				totalSeconds.TotalSeconds,
				-1
			);
		}
	}

	private void SetupDailyChecklistNotification() {
        // Takes the first DAILY_TASK entry and schedules it for the daily task reset, sent with
        // the RETENTION type.
        var retention = DAO.Instance.data.Parameters.Notification.FirstOrDefault(x => x.type == "DAILY_TASK");
        var time = PlayerManager.Instance.GetTimeToResetDailyTask();
        var totalSeconds = (time - UnbiasedTime.Instance.Now());

        CreateLocalNotification(NotificationManager.NotificationsType.RETENTION,
            LocalizationManager.Instance.GetLocalizationText(retention.title),
            LocalizationManager.Instance.GetLocalizationText(retention.message),
            totalSeconds.TotalSeconds,
            -1
        );
	}

	private void SetupFreeSlotsNotification() {
		var contains = PlayerManager.Instance.GetAllSlots ();
		bool isThereAnyEmptySlot = false;
		// Only the first GetFreeSlotsAmount slots are checked; any null among them counts as an
		// empty slot.
		for (var i = 0; i < PlayerManager.Instance.GetFreeSlotsAmount (); i++) {
			if (contains [i] == null) {
				isThereAnyEmptySlot = true;
			}
		}

		// Reminders go out only when a slot is empty and some machine still holds an egg. Three
		// are sent, at 60 "s", 16 "h" and 48 "h" spans, each with a random message.
		if (isThereAnyEmptySlot && MachineManager.Instance.IsThereAnyEggOnMachines ()) {
			var fsNotification = freeSlotNotification [rnd.Next (freeSlotNotification.Count)];
			CreateLocalNotification (NotificationManager.NotificationsType.RETENTION, 
                LocalizationManager.Instance.GetLocalizationText(fsNotification.title),
                LocalizationManager.Instance.GetLocalizationText(fsNotification.message),
                Utils.GetTimeSpan(60, "s").TotalSeconds,
				-1
			);

			fsNotification = freeSlotNotification [rnd.Next (freeSlotNotification.Count)];
			CreateLocalNotification (NotificationManager.NotificationsType.RETENTION, 
                LocalizationManager.Instance.GetLocalizationText(fsNotification.title),
				LocalizationManager.Instance.GetLocalizationText(fsNotification.message),
				Utils.GetTimeSpan(16, "h").TotalSeconds,
				-1
			);

			fsNotification = freeSlotNotification [rnd.Next (freeSlotNotification.Count)];
			CreateLocalNotification (NotificationManager.NotificationsType.RETENTION, 
                LocalizationManager.Instance.GetLocalizationText(fsNotification.title),
				LocalizationManager.Instance.GetLocalizationText(fsNotification.message),
				Utils.GetTimeSpan(48, "h").TotalSeconds,
				-1
			);
		}
	}

	private void SetupExtraNotifications() {
		foreach (var extra in extraNotifications) {
			// Extra messages fire 10 seconds after the pause with the default badge, and the queue
			// is then cleared so each is sent once.
			CreateLocalNotification(NotificationManager.NotificationsType.EXTRA_NOTIFICATION, extra.Key, extra.Value, 10);
		}

		extraNotifications.Clear();
	}

	private void CreateLocalNotification(NotificationManager.NotificationsType type, string title, string message, double seconds, int badgeCount = -1) {
        // NotificationManager receives the type as its enum name string.
        NotificationManager.CreateLocalNotification(Enum.GetName(typeof(NotificationManager.NotificationsType), type), title, message, seconds, badgeCount);
    }

	void OnApplicationPause (bool pause) {
		// Skipped until initialization is done, when the localNotification preference is not
		// exactly "True" (the default is "True"), or while an ad is showing. Otherwise CancelAll
		// runs before the pause or resume branch.
		if (InitializationManager.Instance.IsReady () && PlayerPrefs.GetString ("localNotification", "True") == "True" && !AdManager.Instance.isShowingAd) {
			NotificationManager.CancelAll();

			if (pause) {
				OnPause ();
			} else {
				OnResume ();
			}
		}
	}
		
	void OnPause () {
		// The preference is checked again here, this time without regard to case.
		if (PlayerPrefs.GetString ("localNotification", "true").ToLower () == "true") {
			SetupEggNotification();
			SetupResetMachineContentNotification();
			SetupRetentionNotification();
			SetupDailyChecklistNotification();
			SetupFreeSlotsNotification();
			SetupExtraNotifications();
		}
	}

	/// <summary>
	/// Called at startup and on every resume.
	/// </summary>
	void OnResume () {
		NotificationManager.ClearAll ();
		NotificationManager.CancelAll ();
	}
}

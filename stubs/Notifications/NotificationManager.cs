// Stand-in for the device's local-notification service (NotificationManager): keeps the scheduled notifications in memory and logs them.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class NotificationManager
{
	public enum NotificationsType { EGG_TIMER, MACHINE_RESET, RETENTION, EXTRA_NOTIFICATION }

	public sealed class Scheduled
	{
		public DateTime fireTime;
	}

	static readonly List<Scheduled> s_List = new List<Scheduled>();

	public static void CreateLocalNotification(string type, string title, string message, double seconds, int badgeCount = -1)
	{
		s_List.Add(new Scheduled { fireTime = DateTime.Now.AddSeconds(seconds) });
		Debug.Log("[notification] scheduled " + type + " \"" + title + "\" in " + Math.Round(seconds).ToString(CultureInfo.InvariantCulture) + "s");
	}

	// Cancels the notifications not shown yet.
	public static void CancelAll() => Removed("cancelled", s_List.RemoveAll(n => n.fireTime > DateTime.Now));

	// Clears the notifications already shown.
	public static void ClearAll() => Removed("cleared", s_List.RemoveAll(n => n.fireTime <= DateTime.Now));

	static void Removed(string what, int count)
	{
		if (count > 0) Debug.Log("[notification] " + what + " " + count.ToString(CultureInfo.InvariantCulture));
	}
}

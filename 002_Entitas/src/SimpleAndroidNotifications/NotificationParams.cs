/*
 * Plain data holder for one Android notification: callers create an instance and fill in its
 * fields. Sound, vibration and light are on unless cleared, while the other fields start at their
 * type defaults, such as zero Id and zero Delay.
 */
using System;
using UnityEngine;

namespace SimpleAndroidNotifications {
    /// <summary>
    /// Notification params. Type instance and set fields.
    /// </summary>
    public class NotificationParams {
        /// <summary>
        /// Notification id.
        /// </summary>
        public int Id;
        /// <summary>
        /// The amount of time from now the notification should be shown.
        /// </summary>
        public TimeSpan Delay;
        /// <summary>
        /// Notification title.
        /// </summary>
        public string Title;
        /// <summary>
        /// Notification body text.
        /// </summary>
        public string Message;
        /// <summary>
        /// Notification ticker text. Most commonly ticker text duplicates title.
        /// </summary>
        public string Ticker;
        /// <summary>
        /// Notification small icon.
        /// </summary>
        public NotificationIcon SmallIcon;
        /// <summary>
        /// Small icon color.
        /// </summary>
        public Color SmallIconColor;
        /// <summary>
        /// Notification large icon.
        /// </summary>
        public string LargeIcon;
        /// <summary>
        /// True if notifications should use sound.
        /// </summary>
        public bool Sound = true;
        /// <summary>
        /// True if notifications should use vibrartion.
        /// </summary>
        public bool Vibrate = true;
        /// <summary>
        /// True if notifications should use light.
        /// </summary>
        public bool Light = true;
        /// <summary>
        /// Defaults to -1, unlike Id, which starts at 0.
        /// </summary>
        public int NotificationIndex = -1;
    }                           
}

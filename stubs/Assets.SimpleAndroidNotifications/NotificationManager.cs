/*
 * Stand-in for SimpleAndroidNotifications, a device service that can't be had here: scheduled
 * notifications are kept in memory and printed (id, delay, title, text); Cancel and CancelAll
 * remove them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        private static int lastId;
        private static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

        /// <summary>The pending notifications by id, each as "delay|title|text".</summary>
        public static IReadOnlyDictionary<int, string> Scheduled => scheduled;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            int id = ++lastId;
            scheduled[id] = delay.ToString(@"d\.hh\:mm\:ss") + "|" + title + "|" + message;
            Debug.Log("Notification " + id + " in " + delay.ToString(@"d\.hh\:mm\:ss") + ": " + title + " - " + message);
            return id;
        }

        public static void Cancel(int id) => scheduled.Remove(id);

        public static void CancelAll() => scheduled.Clear();
    }
}

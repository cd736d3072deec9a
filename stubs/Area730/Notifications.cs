// Stand-in for the Area730 Android notifications plugin: the device's notification scheduler is not
// here, so scheduling and cancelling keep a list of pending notifications and print what they do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
    public sealed class Notification
    {
        internal int id;
        internal string title, body, group;
        internal TimeSpan delay;
    }

    public sealed class NotificationBuilder
    {
        readonly Notification notification;

        public NotificationBuilder(int id, string title, string body)
        {
            notification = new Notification { id = id, title = title, body = body };
        }

        public NotificationBuilder setTicker(string ticker) { return this; }

        public NotificationBuilder setDelay(TimeSpan delay) { notification.delay = delay; return this; }

        public NotificationBuilder setAutoCancel(bool autoCancel) { return this; }

        public NotificationBuilder setGroup(string group) { notification.group = group; return this; }

        public Notification build() { return notification; }
    }

    public static class AndroidNotifications
    {
        static readonly Dictionary<int, Notification> pending = new Dictionary<int, Notification>();

        public static void scheduleNotification(Notification n)
        {
            pending[n.id] = n;
            Debug.Log("Notification " + n.id + " scheduled in " + n.delay + " (" + n.group + "): " + n.title + " " + n.body);
        }

        public static void cancelNotification(int id)
        {
            if (pending.Remove(id)) Debug.Log("Notification " + id + " cancelled");
        }

        public static void cancelAll()
        {
            if (pending.Count > 0) Debug.Log("Notifications: " + pending.Count + " cancelled");
            pending.Clear();
        }

        /// <summary>Clears shown notifications; none are ever shown here.</summary>
        public static void clearAll() { }
    }
}

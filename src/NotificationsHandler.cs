/*
 * Keeps a table of pending notifications indexed by id. They become scheduled Android
 * notifications only when the app is paused, and all are cleared again when it regains focus.
 * AddNotification just records the title, body, group and finish time. SetupNotifications
 * schedules each recorded entry whose finish time is still ahead, with a delay equal to the time
 * left. ItemSlotsHandler uses slot indexes as ids, and Start uses id 12 for a reminder one day
 * ahead.
 */
using System;
using UnityEngine;
using Area730.Notifications;

[Serializable]
public class NotificationClass {
    public string Title;
    public string Body;

    public string Group;

    public DateTime FinTime;

}

public class NotificationsHandler : MonoBehaviour {

    public static NotificationsHandler Instance;

    /// <summary>
    /// Holds 13 entries. AddNotification ignores an id whose entry is null, and ids outside the
    /// array throw.
    /// </summary>
    public NotificationClass[] Notifications = new NotificationClass[13];

    public bool UseNotifications = true;

    private void Awake() {
        Instance = this;
    }

    void Start() {
        DateTime temp = System.DateTime.Now;
        // 1440 minutes is 24 hours after launch.
        temp = temp.AddMinutes(1440);

        Instance.AddNotification(12, "Your eggs are waiting!", "Play now and claim your new presents!", "Group_PlayAgain", temp);

        // A stored value of 1 turns notifications off; a missing key reads as 0 and leaves them
        // on.
        UseNotifications = PlayerPrefs.GetInt("UseNotifications", 0) != 1;
        if (!UseNotifications) {
            CancelAllNotifications();
        }
    }

    /// <summary>
    /// Besides cancelling scheduled and shown notifications, this gives entries still in the future
    /// an empty title, which SetupNotifications skips.
    /// </summary>
    public void CancelAllNotifications() {
        AndroidNotifications.cancelAll();
        AndroidNotifications.clearAll();

        for (int i = 0; i < Notifications.Length; i++) {
            TimeSpan TimeLeft = DateTime.Now.Subtract(Notifications[i].FinTime);

            int TotalSeconds = (int)TimeLeft.TotalSeconds;

            if (TotalSeconds < 0) {
                Notifications[i].Title = string.Empty;
            }
        }
    }

    public void CancelNotification(int ID) {
        AndroidNotifications.cancelNotification(ID);
    }

    /// <summary>
    /// Splits Seconds into hours, minutes and seconds for the delay; 3725 seconds becomes 1 hour, 2
    /// minutes and 5 seconds. Any earlier notification with the same id is cancelled first. Nothing
    /// happens while notifications are turned off.
    /// </summary>
    public void SetNotification(int ID, string Title, string Body, string Group, int Seconds) {
        if (UseNotifications) {
            CancelNotification(ID);

            int mSeconds = Mathf.Abs(Seconds);
            int mMinutes = 0;
            int mHours = 0;

            while (mSeconds >= 60) {
                mSeconds -= 60;
                mMinutes += 1;
            }
            while (mMinutes >= 60) {
                mMinutes -= 60;
                mHours += 1;
            }

            TimeSpan mTime = new TimeSpan(mHours, mMinutes, mSeconds);

            NotificationBuilder builder = new NotificationBuilder(ID, Title, Body);
            builder.setTicker(Title)
                .setDelay(mTime)
                .setAutoCancel(true)
                .setGroup(Group);

            AndroidNotifications.scheduleNotification(builder.build());
        }
    }

    public void AddNotification(int ID, string Title, string Body, string Group, DateTime FinTime) {
        if (Notifications[ID] != null) {
            Notifications[ID].Title = Title;

            Notifications[ID].Body = Body;

            Notifications[ID].Group = Group;

            Notifications[ID].FinTime = FinTime;
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            SetupNotifications();
        }
    }

    /// <summary>
    /// Now minus FinTime is negative while the finish is still ahead, so only those entries are
    /// scheduled, with the absolute value as the delay. Entries already in the past are skipped.
    /// </summary>
    public void SetupNotifications() {
        for (int i = 0; i < Notifications.Length; i++) {
            if (Notifications[i].Title.Length > 0) {
                TimeSpan TimeLeft = DateTime.Now.Subtract(Notifications[i].FinTime);
                int Seconds = (int)Mathf.Abs((float)TimeLeft.TotalSeconds);

                int TotalSeconds = (int)TimeLeft.TotalSeconds;

                if (TotalSeconds < 0) {
                    Instance.SetNotification(i, Notifications[i].Title, Notifications[i].Body, Notifications[i].Group, Seconds);
                }
            }
        }
    }

    private void OnApplicationFocus(bool hasFocus) {
        if (hasFocus) {
            AndroidNotifications.cancelAll();
            AndroidNotifications.clearAll();
        }
    }

    private void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            SetupNotifications();
        }
    }
}

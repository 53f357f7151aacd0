// Stand-in for the device's local-notification service (CallNotificationManager): keeps what is
// scheduled in a list that can be read (Scheduled); nothing is shown.
using System;
using System.Collections.Generic;

public static class CallNotificationManager
{
    public enum NotificationType { Daily }

    public class Notification
    {
        public NotificationType Type;
        public string Title;
        public string Text;
        public DateTime FireTime;
    }

    /// <summary>The notifications waiting to be shown, in the order they were scheduled.</summary>
    public static readonly List<Notification> Scheduled = new List<Notification>();

    /// <summary>Schedules a notification to show delay after from (a daily reminder unless told otherwise).</summary>
    public static void ScheduleNotification(string title, string text, TimeSpan delay, DateTime from, NotificationType type = NotificationType.Daily)
    {
        Scheduled.Add(new Notification { Type = type, Title = title, Text = text, FireTime = from + delay });
    }

    /// <summary>Cancels every pending notification of that type.</summary>
    public static void DeleteNotification(NotificationType type)
    {
        Scheduled.RemoveAll(n => n.Type == type);
    }
}

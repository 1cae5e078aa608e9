// Stand-in for the Unity engine's iOS local notifications (UnityEngine.iOS): scheduled
// notifications are kept in a list that can be read back and cancelled.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.iOS
{
    public enum CalendarUnit { Era, Year, Month, Day, Hour, Minute, Second }

    public class LocalNotification
    {
        public DateTime fireDate;
        public CalendarUnit repeatInterval;
        public string alertBody;
        public bool hasAction;
        public int applicationIconBadgeNumber;
        public IDictionary userInfo;
    }

    public static class NotificationServices
    {
        static readonly List<LocalNotification> scheduled = new List<LocalNotification>();
        public static LocalNotification[] localNotifications { get { return scheduled.ToArray(); } }
        public static int localNotificationCount { get { return scheduled.Count; } }
        public static void ScheduleLocalNotification(LocalNotification n) { scheduled.Add(n); }
        public static void CancelLocalNotification(LocalNotification n) { scheduled.Remove(n); }
    }
}

// Stand-in for the Android Native plugin's AndroidNotificationManager (Stan's Assets): local
// notifications are not posted, only recorded (id, title, text, delay) with ids counted up from 1.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager
{
    public class LocalNotification
    {
        public int id;
        public string title;
        public string message;
        public int seconds;
    }

    static AndroidNotificationManager instance;

    // Every notification scheduled, in order.
    public readonly List<LocalNotification> scheduled = new List<LocalNotification>();
    int lastId;

    public static AndroidNotificationManager Instance
    {
        get
        {
            if (instance == null) instance = new AndroidNotificationManager();
            return instance;
        }
    }

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        lastId++;
        scheduled.Add(new LocalNotification { id = lastId, title = title, message = message, seconds = seconds });
        Debug.Log("Android notification " + lastId + " in " + seconds + " s: " + title + ": " + message);
        return lastId;
    }
}

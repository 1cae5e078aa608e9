using UnityEngine;
using System.Collections.Generic;

public static class iOSNotification 
{
	public static string GetNotificationInfo(string notifName, string info)
	{
		#if UNITY_IPHONE

		int oldNotifsCount = UnityEngine.iOS.NotificationServices.localNotificationCount;
		if (oldNotifsCount == 0)
			return null;

		UnityEngine.iOS.LocalNotification [] arrNotifs = UnityEngine.iOS.NotificationServices.localNotifications;
		foreach(UnityEngine.iOS.LocalNotification oldNotif in arrNotifs)
		{
			if(oldNotif.userInfo != null)
			{
				var valNotifName = oldNotif.userInfo.Contains("sdKey") ? oldNotif.userInfo["sdKey"] as string : string.Empty;

				if (valNotifName == notifName) 
				{
					return oldNotif.userInfo.Contains(info) ? oldNotif.userInfo[info] as string : string.Empty;
				}
			}
		}

		#endif
		return null;
	}

	#region Clear

	public static void ClearNotification(string notifName)
	{
		#if UNITY_IPHONE

		if (UnityEngine.iOS.NotificationServices.localNotificationCount == 0)
			return;

		foreach (UnityEngine.iOS.LocalNotification notif in UnityEngine.iOS.NotificationServices.localNotifications) 
		{
			if(notif.userInfo != null)
			{
				var key = notif.userInfo.Contains("sdKey") ? notif.userInfo["sdKey"] as string : null;

				if (key == notifName) 
				{
					UnityEngine.iOS.NotificationServices.CancelLocalNotification(notif);
				}
			}
		}

		#endif
	}

	#endregion


	#region Register

	public static void RegisterLocalNotification(string notifName, int amount, string message, SDNotification notificationType, params KeyValuePair<string,string>[] info)
	{
		

		#if UNITY_IPHONE

		ClearNotification(notifName);

		var notif = new UnityEngine.iOS.LocalNotification();

		int badgeChange = 0;
		if (notificationType == SDNotification.EveryHour) 
		{
			notif.fireDate = System.DateTime.Now.AddSeconds(amount);
			notif.repeatInterval = UnityEngine.iOS.CalendarUnit.Hour;
		}
		notif.alertBody = message;
		notif.hasAction = false;
		notif.applicationIconBadgeNumber = badgeChange;

		var dic = new System.Collections.Generic.Dictionary<object, object> ();
		dic.Add ("sdKey", notifName);

		if (info != null && info.Length > 0) 
		{
			foreach (KeyValuePair<string,string> kvp in info) 
			{
				dic.Add(kvp.Key, kvp.Value);
			}
		}


		notif.userInfo = dic;

		UnityEngine.iOS.NotificationServices.ScheduleLocalNotification (notif);
		#endif
	}

	#endregion
}

using System;
using UnityEngine.iOS;

namespace Tack
{
	/// <summary>
	/// Schedules local reminders on the device, each a title and message some minutes from now.
	/// </summary>
	public static class LocalPushWrapper
	{
		public class Notification
		{
			public string title;
			public string message;
			public int minutes;
		}

		public static Notification create()
		{
			return new Notification();
		}

		public static void setNotification(Notification n)
		{
			var local = new LocalNotification();
			local.alertAction = n.title;
			local.alertBody = n.message;
			local.fireDate = DateTime.Now.AddMinutes(n.minutes);
			NotificationServices.ScheduleLocalNotification(local);
		}

		public static void clear()
		{
			NotificationServices.CancelAllLocalNotifications();
			NotificationServices.ClearLocalNotifications();
		}
	}
}

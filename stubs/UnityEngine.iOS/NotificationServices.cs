// Stand-in for Unity's UnityEngine.iOS.NotificationServices: keeps and prints the schedule of
// local reminders.
using System.Collections.Generic;

namespace UnityEngine.iOS
{
	public static class NotificationServices
	{
		private static List<LocalNotification> _scheduled = new List<LocalNotification>();

		static NotificationServices()
		{
			Player.onReset += () => _scheduled.Clear();
		}

		public static LocalNotification[] scheduledLocalNotifications { get { return _scheduled.ToArray(); } }

		public static void ScheduleLocalNotification(LocalNotification n)
		{
			_scheduled.Add(n);
			Player.print("[Reminder] " + n.fireDate.ToString("yyyy-MM-dd HH:mm") + " " + n.alertAction + ": " + n.alertBody);
		}

		public static void CancelAllLocalNotifications()
		{
			_scheduled.Clear();
		}

		/// <summary>
		/// Does nothing in this stub; Unity's discards the local notifications already received,
		/// which this stub never records.
		/// </summary>
		public static void ClearLocalNotifications()
		{
		}
	}
}

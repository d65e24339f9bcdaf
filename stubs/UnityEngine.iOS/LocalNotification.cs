// Stand-in for Unity's UnityEngine.iOS.LocalNotification: one reminder the device will show.
using System;

namespace UnityEngine.iOS
{
	public sealed class LocalNotification
	{
		public string alertAction { get; set; }
		public string alertBody { get; set; }
		public DateTime fireDate { get; set; }
	}
}

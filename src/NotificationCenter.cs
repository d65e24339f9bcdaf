using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name-based broadcast between scripts: each observer gets a SendMessage of the notification's
/// name, with the Notification as its argument; observers that no longer exist are skipped.
/// </summary>
public class NotificationCenter
{
	public class Notification
	{
		public Component sender;
		public string name;
		public Hashtable data;

		public Notification(Component sender, string name, Hashtable data)
		{
			this.sender = sender;
			this.name = name;
			this.data = data;
		}
	}

	private static NotificationCenter defaultCenter = new NotificationCenter();

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter {
		get { return defaultCenter; }
	}

	public void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name)) {
			observers[name] = new List<Component>();
		}
		// Adding the same observer twice still delivers once.
		if (!observers[name].Contains(observer)) {
			observers[name].Add(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(sender, name, null);
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		if (!observers.ContainsKey(name)) {
			return;
		}
		var notification = new Notification(sender, name, data);
		var list = observers[name];
		// Destroyed observers compare equal to null and are dropped.
		list.RemoveAll(o => o == null);
		foreach (var observer in list.ToArray()) {
			if (observer != null) {
				observer.SendMessage(name, notification, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

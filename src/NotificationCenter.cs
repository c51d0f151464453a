/**
 * @file NotificationCenter.cs
 * @brief NotificationCenter - delivers named notifications to their observers
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class NotificationCenter
 * @brief Observers register for a name; a post sends one Notification to each through SendMessage,
 * so a handler may take no parameter or the Notification, and may be a coroutine.
 */
public class NotificationCenter {
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter() {
		if (defaultCenter == null)
			defaultCenter = new NotificationCenter();
		return defaultCenter;
	}

	// An observer added twice for one name still gets each post once.
	public void AddObserver(Component observer, string name) {
		if (!notifications.ContainsKey(name))
			notifications[name] = new List<Component>();
		if (!notifications[name].Contains(observer))
			notifications[name].Add(observer);
	}

	public void PostNotification(Component aSender, string aName) {
		PostNotification(aSender, aName, null);
	}

	// Destroyed observers are dropped instead of called.
	public void PostNotification(Component aSender, string aName, object aData) {
		List<Component> observers;
		if (!notifications.TryGetValue(aName, out observers))
			return;
		Notification notification = new Notification(aSender, aName, aData);
		foreach (Component observer in observers.ToArray()) {
			if (!observer)
				observers.Remove(observer);
			else
				observer.SendMessage(aName, notification);
		}
	}
}

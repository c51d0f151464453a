/**
 * @file Notification.cs
 * @brief Notification - an observer notification
 */
using UnityEngine;
using System;

/**
 * @class Notification
 * @brief Class Notification represents the components of a notification
 */
[Serializable]
public class Notification {
    public object sender;   /**< sender is the sender of the notification */ 
    public string name;  /**< name is the name of notification */
    public object data;  /**< data is the notification data */

    /**
     * Constructor with 2 args
     */
	public Notification(object aSender, string aName) {
		this.sender = aSender;
		this.name = aName;
        // With two arguments data stays null, so receivers testing data see null.
        this.data = null;
	}

    /**
     * Constructor with 3 args
     */
	public Notification(object aSender, string aName, object aData) {
		this.sender = aSender;
		this.name = aName;
        this.data = aData;
	}    
}

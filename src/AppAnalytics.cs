/*
 * Static wrapper that forwards events to Flurry on Android, converts parameters to string pairs,
 * and can echo each event to the Unity console.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class AppAnalytics : MonoBehaviour {
	[System.NonSerialized]
	public static bool logToScreen;
	
	static AppAnalytics()	{}
	
	public static  void init()
	{
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
	}
	
	public static  void logEvent(string eventName)
	{
		logEvent(eventName, null, false);
	}
	
	public static  void logEvent(string eventName, bool isTimed)
	{
		logEvent(eventName, null, isTimed);
	}
	
	public static  void logEvent(string eventName, Hashtable parameters)
	{
		logEvent(eventName, parameters, false);
	}
	
	/// <summary>
	/// Every overload ends here. Keys and values are coerced to strings through Boo's runtime, and
	/// a null value stays a null entry. Without parameters, Flurry's plain overload is used and the
	/// echo prints only the event name.
	/// </summary>
	public static  void logEvent(string eventName, Hashtable parameters, bool isTimed)
	{
		Dictionary<string, string> d = null;
		if(parameters != null)
		{
			d = new Dictionary<string, string>();
			foreach(object k in parameters.Keys)
			{
				if(parameters[k] == null)
				{
					d[((string)RuntimeServices.Coerce(k, typeof(string)))] = null;
				}
				else
				{
					d[((string)RuntimeServices.Coerce(k, typeof(string)))] = ((string)RuntimeServices.Coerce(parameters[k], typeof(string)));
				}
			}
			FlurryAndroid.logEvent(eventName, d, isTimed);
		}
		else
		{
			FlurryAndroid.logEvent(eventName, isTimed);
		}
		if(logToScreen)
		{
			logToConsole(eventName, d);
		}
	}
	
	public static  void endTimedEvent(string eventName)
	{
		FlurryAndroid.endTimedEvent(eventName);
	}
	
	private static  void logToConsole(string eventName, Dictionary<string, string> dict)
	{
		// Builds a rich-text line: the name in blue, then each key in maroon and its value in red,
		// with ", " after every pair including the last.
		StringBuilder sb = new StringBuilder("<color=blue>" + eventName + "</color>");
		if(dict != null)
		{
			sb.Append(" {");
			foreach(string k in dict.Keys)
			{
				sb.Append("<color=maroon>");
				sb.Append(k);
				sb.Append("</color>: <color=red>");
				sb.Append(dict[k]);
				sb.Append("</color>, ");
			}
			sb.Append("}");
		}
		Debug.Log(sb.ToString());
	}
}

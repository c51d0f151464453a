// Stand-in for the FlurryAndroid analytics plug-in: it sends nothing and keeps each call, in order,
// where a test or the player can read it.
using System.Collections.Generic;

public class FlurryAndroid
{
	public class Call
	{
		public string method, eventName;
		public Dictionary<string, string> parameters;
		public bool timed;
	}

	public static List<Call> calls = new List<Call>();

	public static void onStartSession(string apiKey, bool enableLogging, bool testMode)
	{
		calls.Add(new Call { method = "onStartSession" });
	}
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		calls.Add(new Call { method = "logEvent", eventName = eventName, parameters = parameters, timed = isTimed });
	}
	public static void logEvent(string eventName, bool isTimed)
	{
		calls.Add(new Call { method = "logEvent", eventName = eventName, timed = isTimed });
	}
	public static void endTimedEvent(string eventName)
	{
		calls.Add(new Call { method = "endTimedEvent", eventName = eventName });
	}
}

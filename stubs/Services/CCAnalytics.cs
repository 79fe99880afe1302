// Stand-in for the analytics service that the game's events are sent to. It only logs each call
// through Debug.Log; nothing is sent anywhere and nothing is kept.
using UnityEngine;
using System.Collections.Generic;

public class CCAnalytics {

	static CCAnalytics instance = new CCAnalytics();

	public static CCAnalytics Instance {
		get { return instance; }
	}

	public void logEvent(string eventName) {
		Debug.Log("Analytics: " + eventName);
	}

	public void logEventWithParams(string eventName, Dictionary<string, string> parameters) {
		string text = "";
		foreach (KeyValuePair<string, string> p in parameters) {
			text += " " + p.Key + "=" + p.Value;
		}
		Debug.Log("Analytics: " + eventName + text);
	}

	public void logTimedEventStart(string eventName) {
		Debug.Log("Analytics: start " + eventName);
	}

	public void logTimedEventEnd(string eventName) {
		Debug.Log("Analytics: end " + eventName);
	}
}

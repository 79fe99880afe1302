using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCAnalytics {
	public static CCAnalytics Instance { get { throw new System.NotImplementedException (); } }
	public void logEvent(string eventName) {
		throw new System.NotImplementedException ();
	}
	public void logEventWithParams(string eventName, Dictionary<string, string> parameters) {
		throw new System.NotImplementedException ();
	}
	public void logTimedEventStart(string eventName) {
		throw new System.NotImplementedException ();
	}
	public void logTimedEventEnd(string eventName) {
		throw new System.NotImplementedException ();
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Signals the runTask waiting on it. Data holds a result under a string key, e.g. a meter's value
/// under the meter's name.
/// </summary>
public class RoutineEvent {

	public Hashtable Data = new Hashtable();

	// Cleared by Routine.runTask before the task starts.
	internal bool triggered;

	public void trigger() {
		triggered = true;
	}

	public void resetData() {
		Data.Clear();
	}
}

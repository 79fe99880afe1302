using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoutineEvent {
	public void trigger() {
		throw new System.NotImplementedException ();
	}
	public Hashtable Data;
	public void resetData() {
		throw new System.NotImplementedException ();
	}
}

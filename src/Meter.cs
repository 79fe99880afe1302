using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Meter : MonoBehaviour {
	public RoutineEvent eventMinigameDone;
	public bool shallMoveBar;
	public IEnumerator taskStartMeter() {
		throw new System.NotImplementedException ();
	}
	public void cancelMeter() {
		throw new System.NotImplementedException ();
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Routine {
	public Routine(MonoBehaviour owner) {
		throw new System.NotImplementedException ();
	}
	public IEnumerator Flow;
	public Routine SubRoutine { get { throw new System.NotImplementedException (); } }
	public void startRoutine() {
		throw new System.NotImplementedException ();
	}
	public void cancelRoutine() {
		throw new System.NotImplementedException ();
	}
	public Coroutine runTask(IEnumerator task) {
		throw new System.NotImplementedException ();
	}
	public Coroutine runTask(IEnumerator task, RoutineEvent finishedEvent) {
		throw new System.NotImplementedException ();
	}
	public Coroutine runTask(Routine routine) {
		throw new System.NotImplementedException ();
	}
	public Coroutine runFlow(IEnumerator flow) {
		throw new System.NotImplementedException ();
	}
}

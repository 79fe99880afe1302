using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fielder : MonoBehaviour {
	public static bool caughtBall;
	public static bool FielderCollided;
	public static bool isThrowing;
	public static Fielder focusedFielder;
	public RoutineEvent eventThrow;
	public IEnumerator animThrow() {
		throw new System.NotImplementedException ();
	}
	public void goChase(Vector3 target) {
		throw new System.NotImplementedException ();
	}
	public void reset() {
		throw new System.NotImplementedException ();
	}
}

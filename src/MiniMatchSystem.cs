using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniMatchSystem : MonoBehaviour {
	public static MiniMatchSystem instance;
	public IEnumerator runBetweenWicketRoutine(Routine r, int runs) {
		throw new System.NotImplementedException ();
	}
	public IEnumerator wicketRoutine(Routine r) {
		throw new System.NotImplementedException ();
	}
	public void batsmanIdle() {
		throw new System.NotImplementedException ();
	}
	public void ballEnd() {
		throw new System.NotImplementedException ();
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCObjective {
	public void checkDone() {
		throw new System.NotImplementedException ();
	}
}

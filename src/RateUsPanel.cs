using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RateUsPanel : MonoBehaviour {
	public void checkForDisplay(GameObject continueButton) {
		throw new System.NotImplementedException ();
	}
}

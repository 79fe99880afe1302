using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollableList : MonoBehaviour {
	public void createFixtures(ArrayList matches, int mode) {
		throw new System.NotImplementedException ();
	}
}

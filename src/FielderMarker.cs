using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FielderMarker : MonoBehaviour {
	public static FielderMarker getInstance() {
		throw new System.NotImplementedException ();
	}
	public void focusStart() {
		throw new System.NotImplementedException ();
	}
	public void focusRelease() {
		throw new System.NotImplementedException ();
	}
	public void populateMarker() {
		throw new System.NotImplementedException ();
	}
	public void removeMarkers() {
		throw new System.NotImplementedException ();
	}
}

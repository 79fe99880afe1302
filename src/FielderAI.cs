using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FielderAI : MonoBehaviour {
	public static FielderAI Instance { get { throw new System.NotImplementedException (); } }
	public bool fielderDirectionDone;
	public float lowestTime;
	public bool overBoundary;
	public void reset() {
		throw new System.NotImplementedException ();
	}
	public void resetDirectly() {
		throw new System.NotImplementedException ();
	}
	public void callUponFielders() {
		throw new System.NotImplementedException ();
	}
	public void cancelFielders() {
		throw new System.NotImplementedException ();
	}
}

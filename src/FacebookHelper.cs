using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookHelper {
	public void PostInFB() {
		throw new System.NotImplementedException ();
	}
	public void AppRequestFB() {
		throw new System.NotImplementedException ();
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCAd {
	public static CCAd Instance { get { throw new System.NotImplementedException (); } }
	public void showBigAd() {
		throw new System.NotImplementedException ();
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunRatesDisplay : MonoBehaviour {
	public static RunRatesDisplay Instance { get { throw new System.NotImplementedException (); } }
	public void updateRunRates() {
		throw new System.NotImplementedException ();
	}
}

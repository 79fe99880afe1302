using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCSdk {
	public static CCSdk Instance { get { throw new System.NotImplementedException (); } }
	public FacebookHelper fb;
}

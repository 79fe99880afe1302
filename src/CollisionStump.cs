using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollisionStump : MonoBehaviour {
	public static bool collidedStumps;
	public static CollisionStump Instance { get { throw new System.NotImplementedException (); } }
	public void breakStumps() {
		throw new System.NotImplementedException ();
	}
}
